/*
 * Shows a sequence of narrative dialog windows at the start or end of a level and when a boss
 * appears or is defeated, pausing the UI while they are open and optionally playing a fullscreen
 * video before or after. Each Check method loads a pool of entries from NarrativeData, resets
 * _counter, builds the first window and pauses. Each window's next action calls ShowNorative,
 * which advances the counter and either builds the next entry or finishes the sequence.
 * OnNarrativeEnded unpauses, clears the opened window and fires the one-shot OnNarrativeEnd
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class NarrativeController : MonoBehaviour
{
    NotificationWindowController _notificationController;

    /// <summary>
    /// In the "CityWorld" scene, windows are parented under the object tagged "UiMiddleCenter"; in
    /// every other scene this yields null.
    /// </summary>
    private UnityEngine.Transform SetParentByScene
    {
        get
        {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "CityWorld")
            {
                return GameObject.FindWithTag("UiMiddleCenter").transform;
            }

            return null;
        }
    }

    /// <summary>
    /// Gives full scale in "CityWorld" and three quarters elsewhere; the last SetWindow call in the
    /// builder chain applies it over the earlier Vector3.one.
    /// </summary>
    private UnityEngine.Vector3 SetWindowScaleByScene
    {
        get
        {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "CityWorld")
            {
                return Vector3.one;
            }

            return Vector3.one * 0.75f;
        }
    }

    /// <summary>
    /// Prefers the GameController's notification controller and falls back to the MenuController's,
    /// so the object needs one of those components with a controller set.
    /// </summary>
    private void Awake()
    {
        GameController gameCon = GetComponent<GameController>();
        if (gameCon != null)
        {
            _notificationController = GetComponent<GameController>().notificationController;
        }

        if (_notificationController == null)
        {
            _notificationController = GetComponent<MenuController>().notificationController;
        }
    }
    /// <summary>
    /// Index of the shown entry in _currentNarrativePool; each new sequence resets it to 0.
    /// </summary>
    int _counter;
    /// <summary>
    /// One pool is shared by all sequence kinds, and each Check method replaces it.
    /// </summary>
    List<NarrativeWindowParametrs> _currentNarrativePool;

    /// <summary>
    /// Invoked once when a sequence ends and then set to null, so a caller must assign it again
    /// before every sequence.
    /// </summary>
    public Action OnNarrativeEnd;
    public bool isBossNarrative;
    /// <summary>
    /// Set when ShowNorative has already played the after-video, so OnNarrativeEnded does not play
    /// it a second time.
    /// </summary>
    bool isBossNarrativePreesedNext;


    /// <summary>
    /// The Check methods pass OnNarrativeEnded as OnSkip and ShowNorative as OnNext; both are
    /// handed to the created window.
    /// </summary>
    public void BuildNarrativeWindow(NarrativeWindowParametrs param, Action OnSkip, Action OnNext)
    {
        NotificationWindow window = null;
        if (param.SpeakerParameters!=null)
        {
            // Missing speaker parameters are only logged, and the window is still built.
            NarrativeData.SetSpiker(param, param.SpeakerParameters);
        }
        else
        {
            Debug.LogError("For Narrative window Id = " + param.Id + "SpikerParameters didn`t setted");

        }

        window = _notificationController.CreateNotificationWindow(OnSkip, OnNext, null).SetParent(SetParentByScene)
                                                                                       .SetWindow(new Vector3(0, 0, -3), Vector3.one)
                                                                                       .SetOkButton(new Vector3(4, -6.5f, -0.001f), new Vector3(2.1f, 1.6f, 1f), new Vector3(6, 1.6f, 1), new Color32(103, 193, 85, 255), "CircleButtonFondLongGray", "MainMenuCollection")
                                                                                       .SetCloseButton(new Vector3(-6.2f, -6.5f, 0.01f), Vector3.zero)
                                                                                       .SetCloseButtonCollider(Vector3.right * 1.65f, new Vector3(3.5f, 0.8f, 1f))
                                                                                       .SetCloseButtonText(PlayerData.Instance.GetLocalization("337"), Vector3.zero, Vector3.one * 0.9f, new Color32(122, 122, 122, 255), TextAnchor.MiddleLeft)
                                                                                       .SetWindow(new Vector3(0, 0, -3), SetWindowScaleByScene);

        // SetText must run before SetBackGround and SetTellerName, because it writes the
        // text-based WindowBackGroundPixelSize into param, and both of those read it.
        SetText(window, param);
        SetBackGround(window, param);
        SetBackGroundFon(window, param);
        SetTeller(window, param);
        SetTellerName(window, param);
        // Reads _counter and _currentNarrativePool, so the pool must be assigned before any window
        // is built.
        SetOkButtonText(window);

        if (param.WithSprite)
        {
            window.SetImage(param.SpritePosition, param.SpriteScale, Color.white, param.SpriteName, param.SpriteCollection);
        }
        else
        {
            // With no sprite requested, a fallback image from MainMenuCollection is placed at the
            // origin.
            window.SetImage(Vector3.zero, "goopalo_02", "MainMenuCollection");
        }

        if(!string.IsNullOrEmpty(param.TellerSpriteClip))
        {
            window.SetTellerAnim(param.TellerSpriteClip);
        }

        window.ShowWindow(true);
    }

    private void SetBackGround(NotificationWindow window, NarrativeWindowParametrs data)
    {
        Vector2 windowBackGroundPixelSize;
        // A zero size counts as unset and falls back to 1700 by 768; the Vector3 converts to
        // Vector2 by dropping z.
        if (data.WindowBackGroundPixelSize == Vector2.zero)
        {
            windowBackGroundPixelSize = new Vector3(1700, 768);
        }
        else
        {
            windowBackGroundPixelSize = data.WindowBackGroundPixelSize;
        }
        window.SetTiledBackGround(windowBackGroundPixelSize, data.WindowBackGroundPosition);
    }

    private void SetBackGroundFon(NotificationWindow window, NarrativeWindowParametrs data)
    {
        Vector3 darkBackGroundScale;
        string darkBackGroundSpriteName;
        Color32 darkBackGroundColor = new Color32(255, 255, 255, 255);
        // A zero scale counts as unset and becomes 2,2,1; the empty-string checks below default
        // the sprite to "DarkBackGround" in "NewUICollection".
        if (data.BackGroundScale == Vector3.zero)
        {
            darkBackGroundScale = new Vector3(2, 2, 1);
        }
        else
        {
           darkBackGroundScale = data.BackGroundScale;
        }
        string collection;
        if (string.IsNullOrEmpty(data.BackGroundSpriteCollection))
        {
            collection =  "NewUICollection";
        }
        else
        {
            collection = data.BackGroundSpriteCollection;
        }

        if (string.IsNullOrEmpty(data.BackGroundSpriteName))
        {
            darkBackGroundSpriteName = "DarkBackGround";
        }
        else
        {
            darkBackGroundSpriteName = data.BackGroundSpriteName;
            darkBackGroundColor = Color.white;
        }
        
        window.SetDarkFon(data.BackGroundPosition,darkBackGroundScale,darkBackGroundColor , darkBackGroundSpriteName, collection);
    }

    private void SetTeller(NotificationWindow window, NarrativeWindowParametrs data)
    {
        // Fallbacks used when the entry leaves fields unset: a missing sprite name is logged and
        // keeps this built-in sprite, and a zero scale is logged and keeps Vector3.one.
        string tellerSpriteName = "Чёрнорот (Побитый)";
        string tellerSpriteCollection = "SpikersCollection";
        Vector3 tellerScale = Vector3.one;
        if (string.IsNullOrEmpty(data.TellerSpriteName))
        {
            Debug.LogError("For Narrative window Id =" + data.Id + "Sprite didn`t setted");
        }
        else
        {
            tellerSpriteName = data.TellerSpriteName;
        }

        if (!string.IsNullOrEmpty(data.TellerSpriteCollection))
        {
            tellerSpriteCollection = data.TellerSpriteCollection;
        }

        if (data.TellerScale == Vector3.zero)
        {
            Debug.LogError("For Narrative window Id =" + data.Id + "SpriteScale is ZERO!");
        }
        else
        {
            tellerScale = data.TellerScale;
        }
        window.SetTeller(data.TellerPosition, tellerScale, Color.white, tellerSpriteName, tellerSpriteCollection);
    }

    private void SetTellerName(NotificationWindow window, NarrativeWindowParametrs data)
    {
        Vector3 nameScale;
        // Fully transparent black is the unset value, and it maps to an opaque brown (158,103,65).
        Color32 nameColor = new Color32(0, 0, 0, 0);
        TextAnchor anchor;

        if (data.TellerNameScale == Vector3.zero)
        {
            nameScale = Vector3.one * 1.1f;
        }
        else
        {
            nameScale = data.TellerNameScale;
        }

        if (data.TellerNameColor.Equals(nameColor))
        {
            nameColor = new Color32(158, 103, 65, 255);
        }
        else
        {
            nameColor = data.TellerNameColor;
        }

        // UpperLeft is TextAnchor's default value, so it is treated as unset and becomes
        // MiddleCenter; an entry therefore cannot choose UpperLeft.
        if (data.TellerNameTextAnchor == TextAnchor.UpperLeft)
        {
            anchor = TextAnchor.MiddleCenter;
        }
        else
        {
            anchor = data.TellerNameTextAnchor;
        }

        // Converts the background pixel height to units at 100 pixels per unit and halves it to
        // reach the top edge; a height of 300 gives 1.5.
        var yPos = data.WindowBackGroundPixelSize.y / 100 / 2;
        // Overwrites the entry's stored y, and z becomes 0, so the name always sits on the top
        // edge of the background.
        data.TellerNamePosition = new Vector3(data.TellerNamePosition.x, yPos);
        window.SetTitle(data.TellerName, data.TellerNamePosition, nameScale, nameColor, anchor);
    }

    private void SetText(NotificationWindow window, NarrativeWindowParametrs data)
    {
        // Placeholder shown when the entry has no text; the error is logged but the window is
        // still built.
        string text = "Text is null or empty";
        Vector3 scale = Vector3.one * 0.9f;

        if (string.IsNullOrEmpty(data.Text))
        {
            Debug.LogError("For Narrative window Id =" + data.Id + "Text didn`t setted");
        }
        else
        {
            text = data.Text;
        }

        if (data.TextScale == Vector3.zero)
        {
            scale = Vector3.one * 0.9f;
        }
        else
        {
            scale = data.TextScale;
        }

        window.SetText(text, data.TextPosition, scale, new Color32(216, 131, 11, 255), true, 1500, 0f, TextAnchor.MiddleCenter);
        // Estimates the line count by dividing the top of the text's mesh bounds by 0.23 units per
        // line, then truncating.
        Bounds tempBounds = window.Text.GetEstimatedMeshBoundsForString(text);
        var strCnt = (int)( tempBounds.max.y / 0.23f);
        float yPos = 0f;
        // The first line adds 200 pixels and each further line adds 50; for max.y of 0.7 there are
        // 3 lines, giving 200+50+50 = 300. With no lines the height is 0.
        for (int i = 0; i < strCnt; i++)
        {
            if(i==0)
            {
                yPos += 200;
            }
            else
            {
                yPos += 50;
            }
        }
        // Stored in the entry itself, where SetBackGround and SetTellerName read it within the
        // same build.
        data.WindowBackGroundPixelSize = new Vector2(1700f,yPos);
    }

    private void SetOkButtonText(NotificationWindow window)
    {
        string lockalizeTextString;
        // Every window except the last gets label "336", and the last gets "352"; with 3 entries,
        // counters 0 and 1 get "336" and counter 2 gets "352".
        if (_counter < _currentNarrativePool.Count - 1)
        {
            lockalizeTextString = PlayerData.Instance.GetLocalization("336");
        }
        else
        {
            lockalizeTextString = PlayerData.Instance.GetLocalization("352");
        }
        window.SetOKText(lockalizeTextString, Vector3.zero, Vector3.one * 1.1f, false, TextAnchor.MiddleCenter);
    }

    /// <summary>
    /// Starts the level 3 pool with a skip action that does nothing and without pausing the UI.
    /// </summary>
    public void TestWindow()
    {
        _currentNarrativePool = NarrativeData.GetNorativeForLvl(3);
        _counter = 0;


        BuildNarrativeWindow(_currentNarrativePool[_counter], () => { return; }, ShowNorative);
    }

    /// <summary>
    /// Next handler for every window: advances to the following entry, or after the last one plays
    /// the after-video if configured and ends the sequence.
    /// </summary>
    private void ShowNorative()
    {
        _counter++;
        if (_counter < _currentNarrativePool.Count)
        {
            BuildNarrativeWindow(_currentNarrativePool[_counter], OnNarrativeEnded, ShowNorative);
        }
        else
        {
            if (NarrativeData.PLayVideo && !NarrativeData.PlayBeforeNarrative)
            {
                PlayClip(NarrativeData.VideoPath);
            }
            isBossNarrativePreesedNext = true;
            OnNarrativeEnded();
        }
    }
    /// <summary>
    /// Returns false when NarrativeData has no pool for the level; otherwise plays any
    /// before-video, shows the first entry, pauses, and returns true.
    /// </summary>
    public bool CheckNarrativeForLvl(int lvl)
    {
        _currentNarrativePool = null;
        _currentNarrativePool = NarrativeData.GetNorativeForLvl(lvl);
        if (_currentNarrativePool != null)
        {
            if (NarrativeData.PLayVideo && NarrativeData.PlayBeforeNarrative)
            {
                PlayClip(NarrativeData.VideoPath);
            }
            _counter = 0;
            BuildNarrativeWindow(_currentNarrativePool[_counter], OnNarrativeEnded, ShowNorative);
            UIManager.Instance.Pause();
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Works like CheckNarrativeForLvl with the end-of-level pool, and also clears UIManager's
    /// CurrentOpenedWindow.
    /// </summary>
    public bool CheckLvlEndNarrative(int lvl)
    {
        _currentNarrativePool = null;
        _currentNarrativePool = NarrativeData.GetNarrativeForEndLvl(lvl);
        if (_currentNarrativePool != null)
        {
            if (NarrativeData.PLayVideo && NarrativeData.PlayBeforeNarrative)
            {
                PlayClip(NarrativeData.VideoPath);
            }
            _counter = 0;
            BuildNarrativeWindow(_currentNarrativePool[_counter], OnNarrativeEnded, ShowNorative);
            UIManager.Instance.Pause();
            UIManager.Instance.CurrentOpenedWindow = null;
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Sets isBossNarrative before checking the pool, so it stays true even when the boss has no
    /// narrative; nothing here resets it.
    /// </summary>
    public void ChecktShowNarrativeForBoss(Boss boss)
    {
        isBossNarrative = true;
        _currentNarrativePool = null;
        _currentNarrativePool = NarrativeData.GetShowBossNarrative(boss);
        if (_currentNarrativePool != null)
        {
            if (NarrativeData.PLayVideo && NarrativeData.PlayBeforeNarrative)
            {
                PlayClip(NarrativeData.VideoPath);
            }
            _counter = 0;
            BuildNarrativeWindow(_currentNarrativePool[_counter], OnNarrativeEnded, ShowNorative);
            UIManager.Instance.Pause();
        }
    }

    /// <summary>
    /// Unlike the other sequences, the defeat sequence plays no video before it starts.
    /// </summary>
    public bool CheckDefeatNarrativeForBoss(Boss boss)
    {
        _currentNarrativePool = null;
        _currentNarrativePool = NarrativeData.GetDefeatBossNarrative(boss);
        if (_currentNarrativePool != null)
        {
            _counter = 0;
            BuildNarrativeWindow(_currentNarrativePool[_counter], OnNarrativeEnded, ShowNorative);
            UIManager.Instance.Pause();
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Reached through the skip action or through ShowNorative after the last entry; the
    /// after-video plays here only on the skip path.
    /// </summary>
    private void OnNarrativeEnded()
    {
        if (NarrativeData.PLayVideo && !NarrativeData.PlayBeforeNarrative && !isBossNarrativePreesedNext)
        {
            PlayClip(NarrativeData.VideoPath);
        }
        isBossNarrativePreesedNext = false;
        UIManager.Instance.UnPause();
        UIManager.Instance.CurrentOpenedWindow = null;
        
        if (OnNarrativeEnd != null)
        {
            OnNarrativeEnd();
            // Cleared after the call, so a handler that assigns a new OnNarrativeEnd from inside
            // the callback has it wiped.
            OnNarrativeEnd = null;
        }
    }
    
    void PlayClip(string path)
    {
        // Appends ".mp4" to the path; only "cutscene_01" can be cancelled by input, and every
        // other clip plays with its controls hidden.
        Handheld.PlayFullScreenMovie(path + ".mp4", Color.black, path == "cutscene_01" ? FullScreenMovieControlMode.CancelOnInput : FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFill);
    }
}
