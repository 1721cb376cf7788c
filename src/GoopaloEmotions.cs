/*
 * Switches the hero's head sprite between facial expressions, with a separate helmet head used
 * while GoopaloController.isIronManActive is true. Awake copies the inspector-assigned sprites and
 * emotion time into static fields, so other code can call the static setters without a reference;
 * the most recent Awake decides which sprites they use. SetFace must not be called before an Awake
 * has run. Awake then rewrites the sprite names in those shared SpriteData objects to match the
 * player's current skin. CurrentFace records the last face applied.
 */
using UnityEngine;

public class GoopaloEmotions : MonoBehaviour
{
    /// <summary>
    /// Pairs a sprite collection with the name of a sprite inside it. Because this is a class, each
    /// static field refers to the same object as its serialized field, so renaming through the
    /// static field changes both.
    /// </summary>
    [System.Serializable]
    private class SpriteData
    {
        public string Name;
        public tk2dSpriteCollectionData CollectionData;
    }

    /// <summary>
    /// The setters store the Helmet values when helmet mode is active and the plain values
    /// otherwise.
    /// </summary>
    public enum GoopaloFace
    {
        Normal,
        Fury,
        Scary,
        Axphyxia,
        HelmetNormal,
        HelmetFury,
        HelmetScary
    }

    [SerializeField]
    private tk2dSprite GoopaloHeadSprite;
    [SerializeField]
    private SpriteData GoopaloNormalFace;
    [SerializeField]
    private SpriteData GoopaloScaryFace;
    [SerializeField]
    private SpriteData GoopaloFuryFace;
    [SerializeField]
    private SpriteData GoopaloAsphyxiaFace;

    [SerializeField, Space]
    private tk2dSprite IronManHeadSprite;
    [SerializeField]
    private SpriteData IronManNormalFace;
    [SerializeField]
    private SpriteData IronManScaryFace;
    [SerializeField]
    private SpriteData IronManFuryFace;

    [SerializeField, Space]
    private float EmotionTime;
    
    /// <summary>
    /// Filled only by Awake and read by every static setter.
    /// </summary>
    private static float s_EmotionTime;
    private static float s_EmotionTimer;
    private static tk2dSprite s_HeadSprite;
    private static SpriteData s_NormalFace;
    private static SpriteData s_ScaryFace;
    private static SpriteData s_FuryFace;
    private static SpriteData s_AsphyxiaFace;

    private static tk2dSprite s_IronHeadSprite;
    private static SpriteData s_IronNormalFace;
    private static SpriteData s_IronScaryFace;
    private static SpriteData s_IronFuryFace;

    private static GoopaloFace _currentFace;
    public static GoopaloFace CurrentFace
    {
        get { return _currentFace; }
    }

    private void Awake()
    {
        s_EmotionTime = EmotionTime;
        s_HeadSprite = GoopaloHeadSprite;
        s_NormalFace = GoopaloNormalFace;
        s_ScaryFace = GoopaloScaryFace;
        s_FuryFace = GoopaloFuryFace;
        s_AsphyxiaFace = GoopaloAsphyxiaFace;

        s_IronHeadSprite = IronManHeadSprite;
        s_IronNormalFace = IronManNormalFace;
        s_IronScaryFace = IronManScaryFace;
        s_IronFuryFace = IronManFuryFace;
        SetSpriteBySkin();
    }

    /// <summary>
    /// Only the sprite names change; CollectionData stays as assigned in the inspector. The first
    /// group of skins uses the base names and Sceleton uses prefixed names. Any other skin keeps
    /// whatever names the fields already hold.
    /// </summary>
    private void SetSpriteBySkin()
    {
        switch (PlayerData.Instance.GoopSkin)
        {
            case GoopaloSkin.normal:
            case GoopaloSkin.vysh:
            case GoopaloSkin.gycyl:
            case GoopaloSkin.china:
            case GoopaloSkin.cowboy:
            case GoopaloSkin.godzila:
            case GoopaloSkin.kingkong:
                s_NormalFace.Name = "head";
                s_ScaryFace.Name = "head_scary";
                s_FuryFace.Name = "head_Fury_red";
                s_AsphyxiaFace.Name = "head_scary";
                s_IronNormalFace.Name = "normal_hemlet";
                s_IronScaryFace.Name = "normal_hemlet_scary";
                s_IronFuryFace.Name = "normal_hemlet_fury";
                break;
            case GoopaloSkin.Sceleton:
                s_NormalFace.Name = "Sceleton_head";
                s_ScaryFace.Name = "Sceleton_head_Scary";
                s_FuryFace.Name = "Sceleton_head_Fury";
                s_AsphyxiaFace.Name = "Sceleton_head_Scary";
                s_IronNormalFace.Name = "Sceleton_normal_hemlet";
                s_IronFuryFace.Name = "Sceleton_normal_hemlet_fury";
                s_IronScaryFace.Name = "Sceleton_normal_hemlet_scary";
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The helmet distinction in the argument is ignored. Fury and HelmetFury both call
    /// SetFuryFace, which chooses the helmet or plain head from isIronManActive at call time. For
    /// example, SetFace(HelmetNormal) with the helmet off stores Normal.
    /// </summary>
    public static void SetFace(GoopaloFace goopaloFace)
    {
        switch (goopaloFace)
        {
            case GoopaloFace.Normal:
            case GoopaloFace.HelmetNormal:
                SetNormalFace();
                break;
            case GoopaloFace.Fury:
            case GoopaloFace.HelmetFury:
                SetFuryFace();
                break;
            case GoopaloFace.Scary:
            case GoopaloFace.HelmetScary:
                SetScaryFace();
                break;
            // Asphyxia has no helmet variant.
            case GoopaloFace.Axphyxia:
                SetAsphyxiaFace();
                break;
            default:
                break;
        }
    }

    public static void SetNormalFace()
    {
        // Only the active head is changed; the other head keeps its previous sprite.
        if (GoopaloController.isIronManActive)
        {
            s_IronHeadSprite.SetSprite(s_IronNormalFace.CollectionData, s_IronNormalFace.Name);
            _currentFace = GoopaloFace.HelmetNormal;
        }
        else
        {
            s_HeadSprite.SetSprite(s_NormalFace.CollectionData, s_NormalFace.Name);
            _currentFace = GoopaloFace.Normal;
        }
    }

    public static void SetScaryFace()
    {
        if (GoopaloController.isIronManActive)
        {
            s_IronHeadSprite.SetSprite(s_IronScaryFace.CollectionData, s_IronScaryFace.Name);
            _currentFace = GoopaloFace.HelmetScary;
        }
        else
        {
            s_HeadSprite.SetSprite(s_ScaryFace.CollectionData, s_ScaryFace.Name);
            _currentFace = GoopaloFace.Scary;
        }
        // Of the setters, only the scary face resets the emotion timer to EmotionTime.
        s_EmotionTimer = s_EmotionTime;
    }

    public static void SetFuryFace()
    {
        if (GoopaloController.isIronManActive)
        {
            s_IronHeadSprite.SetSprite(s_IronFuryFace.CollectionData, s_IronFuryFace.Name);
            _currentFace = GoopaloFace.HelmetFury;
        }
        else
        {
            s_HeadSprite.SetSprite(s_FuryFace.CollectionData, s_FuryFace.Name);
            _currentFace = GoopaloFace.Fury;
        }
    }

    /// <summary>
    /// Always changes the plain head and records Axphyxia, even while helmet mode is active.
    /// </summary>
    public static void SetAsphyxiaFace()
    {
        s_HeadSprite.SetSprite(s_AsphyxiaFace.CollectionData, s_AsphyxiaFace.Name);
        _currentFace = GoopaloFace.Axphyxia;
    }
}
