/*
 * Carries the settings for one narrative window. These are an id, an optional sprite, the
 * placement of the backdrop and the window background, the speaker, the teller's sprite and name,
 * and the body and button texts. It has no logic; it is a value holder filled property by
 * property.
 */
using UnityEngine;
using UnityEngine.UI;

public class NarrativeWindowParametrs
{
    /// <summary>
    /// This is the only field; it starts as new Color32(), with all channels zero, so it is
    /// transparent black until it is set.
    /// </summary>
    public Color32 TellerNameColor = new Color32();

    public int Id { get; set; }

    /// <summary>
    /// This is only a flag here; the sprite properties are stored whether it is set or not.
    /// </summary>
    public bool WithSprite { get; set; }
    public string SpriteName { get; set; }
    public string SpriteCollection { get; set; }
    public Vector3 SpritePosition { get; set; }
    public Vector3 SpriteScale { get; set; }

    public Vector3 BackGroundPosition { get; set; }
    public Vector3 BackGroundScale { get; set; }
    public string BackGroundSpriteName { get; set; }
    public string BackGroundSpriteCollection { get; set; }

    public Vector3 WindowBackGroundPosition { get; set; }
    public Vector2 WindowBackGroundPixelSize { get; set; }

    public SpeakerParameters SpeakerParameters { get; set; }

    public Vector3 TellerPosition { get; set; }
    public Vector3 TellerScale { get; set; }
    public string TellerSpriteName { get; set; }
    public string TellerSpriteCollection { get; set; }
    public string TellerSpriteClip { get; set; }

    public Vector3 TellerNamePosition { get; set; }
    public Vector3 TellerNameScale { get; set; }
    public TextAnchor TellerNameTextAnchor { get; set; }
    public string TellerName { get; set; }

    public string Text { get; set; }
    public string ButtonText { get; set; }
    public Vector3 TextPosition { get; set; }
    public Vector3 TextScale { get; set; }
}
