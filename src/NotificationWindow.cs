/*
 * Builds and configures a modal notification popup through a fluent API. Nearly every setter
 * changes one group of tk2d sprites or text meshes and returns the window, so calls can be
 * chained. A caller places the background, image, texts and buttons, then calls ShowWindow, which
 * hands the display over to the NotificationWindowController in controller. The Close and Ok
 * button handlers also forward to that controller after a click sound. Many shorter overloads
 * forward to a fuller one, filling unspecified values from the component's current state or from
 * fixed defaults. Sorting-order and layer helpers stack the popup's parts, and Share pays coins
 * through either a Facebook share or a screenshot share.
 */
using UnityEngine;
using System.Collections;
using System;

public class NotificationWindow : MonoBehaviour, IShowAnim
{
    /// <summary>
    /// Exposes the main body text mesh so callers can read or adjust it directly, outside the
    /// chained setters.
    /// </summary>
    public tk2dTextMesh Text
    {
        get { return _text; }
    }
    /// <summary>
    /// Set from code rather than the Inspector. ShowWindow, Close and Ok all call into it, so it
    /// must be assigned before any of them runs, or a NullReferenceException follows.
    /// </summary>
    [HideInInspector]
    public NotificationWindowController controller;

    #region Inspector
    /// <summary>
    /// Inspector references to the popup's parts. Each setter below writes to one or more of them,
    /// so the matching reference must be wired in the prefab before that setter is used.
    /// </summary>
    [SerializeField]
    private tk2dSprite _background;

    [SerializeField]
    private tk2dSprite _darkFon;

    [SerializeField]
    private tk2dButton _close;

    [SerializeField]
    private tk2dButton _okButton;

    [SerializeField]
    private tk2dTextMesh _okButtonText;

    [SerializeField]
    private tk2dTextMesh _title;

    [SerializeField]
    private tk2dSprite _image;

    [SerializeField]
    private tk2dTextMesh _text;
    
    /// <summary>
    /// Root object of the Facebook share button; MakeShareButtonActive and HideShareButton switch
    /// it on and off.
    /// </summary>
    [SerializeField]
    GameObject facebookShare;

    /// <summary>
    /// Shown only inside ShareScreen, for the frame in which the screenshot is taken, and hidden
    /// again afterwards.
    /// </summary>
    [SerializeField]
    GameObject gameTitleText;

    [SerializeField]
    tk2dTextMesh _text2;

    [SerializeField]
    tk2dTextMesh _text3;

    [SerializeField]
    tk2dTextMesh _price;

    [SerializeField]
    tk2dSprite _coin;

    /// <summary>
    /// Played by ShowAnim through the _showAnim alias.
    /// </summary>
    [SerializeField]
    private Animation _screenAnim;

    [SerializeField]
    private tk2dSprite _teller;

    [SerializeField]
    private tk2dTextMesh _closeButtonText;

    [SerializeField]
    private tk2dUISpriteAnimator _tellerAnim;

    /// <summary>
    /// Backing plate used in two places: SetNameHolder parents the title to it, and ShowApperInfo
    /// places it behind the second text.
    /// </summary>
    [SerializeField]
    private tk2dSprite _nameBackGround;

    /// <summary>
    /// Together with _backgroundTiled it forms the resizable background that SetTiledBackGround
    /// turns on under their shared parent.
    /// </summary>
    [SerializeField]
    private tk2dSlicedSprite _backgroundFrame;

    [SerializeField]
    private tk2dTiledSprite _backgroundTiled;

    [SerializeField]
    private tk2dSprite _shine;

    /// <summary>
    /// Three icon-and-count pairs that SetAcornCoinAndLottery lays out in a single row.
    /// </summary>
    [SerializeField]
    tk2dSprite _mainCoin;

    [SerializeField]
    tk2dSprite _acorn;

    [SerializeField]
    tk2dSprite _lottery;

    [SerializeField]
    tk2dTextMesh _maincoinTxt;

    [SerializeField]
    tk2dTextMesh _acornTxt;

    [SerializeField]
    tk2dTextMesh _lotteryTxt;
    


    #endregion[Inspector fields]


    /// <summary>
    /// Alias for the Inspector animation, so ShowAnim plays whatever default clip _screenAnim has.
    /// </summary>
    private Animation _showAnim
    {
        get { return _screenAnim; }
    }

    /// <summary>
    /// Implements IShowAnim. Animation.Play with no clip name plays the component's default clip.
    /// </summary>
    public void ShowAnim()
    {
        _showAnim.Play();
    }

    /// <summary>
    /// Button handler: plays the click sound first, then lets the controller close the window.
    /// </summary>
    public void Close()
    {
        SoundManager.PlaySFX("ButtonClick");
        controller.Close();
    }

    /// <summary>
    /// Same pattern as Close, but forwards to the controller's Ok handling.
    /// </summary>
    public void Ok()
    {
        SoundManager.PlaySFX("ButtonClick");
        controller.Ok();
    }

    /// <summary>
    /// Default popup in one call. It sets the BoosterPopupBackground at scale 1.9 by 1.1, the given
    /// image at (0, 0.51), the OK button at (0, -2.6), the title and body text, and the window at z
    /// -7, then shows it if asked. ShowWindow comes last, so the controller displays a window that
    /// is already filled in.
    /// </summary>
    public NotificationWindow SetAllDefault(string title, string text, string spriteName, Vector3 spriteScale, bool showWindowNow = true)
    {
        SetBackground().SetImage(spriteScale, spriteName).SetOkButton().SetTitleAndText(title, text).SetWindow().ShowWindow(showWindowNow);
        return this;
    }
    
    /// <summary>
    /// Uses the transform.parent setter, which keeps the world position. Later local-position
    /// setters then work relative to the new parent.
    /// </summary>
    public NotificationWindow SetParent(Transform parent)
    {
        transform.parent = parent;
        return this;
    }

    /// <summary>
    /// Leaves only the dimming backdrop visible. Background, image, title and body text are hidden,
    /// while the OK and close buttons and the other parts keep their current state.
    /// </summary>
    public NotificationWindow SetOnlydarkFon()
    {
        _background.gameObject.SetActive(false);
        _image.gameObject.SetActive(false);
        _title.gameObject.SetActive(false);
        _text.gameObject.SetActive(false);
        SetDarkFon(true);
        return this;
    }

    public NotificationWindow SetDarkFon(bool state)
    {
        _darkFon.gameObject.SetActive(state);
        return this;
    }
    /// <summary>
    /// Sets a world position, not a local one, so the backdrop lands at z 0.17 wherever the window
    /// itself sits.
    /// </summary>
    public NotificationWindow SetDarkFonZPos()
    {
        _darkFon.gameObject.transform.position = new Vector3(0, 0, 0.17f);
        return this;
    }
    /// <summary>
    /// Reskins the backdrop. The collection is looked up by resource name on every call, then the
    /// sprite is picked by name inside it and tinted.
    /// </summary>
    public NotificationWindow SetDarkFon(Vector3 position, Vector3 spriteScale, Color32 color, string spriteName, string spriteCollection)
    {
        _darkFon.transform.localPosition = position;
        _darkFon.scale = spriteScale;
        tk2dSpriteCollectionData color_dayData = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>(spriteCollection);
        _darkFon.SetSprite(color_dayData, spriteName);
        _darkFon.color = color;
        return this;
    }
    
    /// <summary>
    /// Chooses the path Share takes: true runs the screenshot route, false the plain Facebook
    /// share.
    /// </summary>
    public void SetAchiveBool(bool achivBool)
    {
        achiv = achivBool;
    }

    /// <summary>
    /// Stores the coin reward that the plain share path pays out, and shows the share button.
    /// </summary>
    public NotificationWindow MakeShareButtonActive(int amount)
    {
        this.amount = amount;
        facebookShare.SetActive(true);
        return this;
    }
    public NotificationWindow HideShareButton()
    {
        facebookShare.SetActive(false);
        return this;
    }
    /// <summary>
    /// Coins granted on a successful share; it stays 0 unless MakeShareButtonActive sets it.
    /// </summary>
    public int amount = 0;
    /// <summary>
    /// Set to true once a share has paid out; nothing in this class resets it.
    /// </summary>
    public bool shareBool = false;
    public bool achiv = false;
    /// <summary>
    /// Share button handler. With achiv set it starts the screenshot coroutine. Otherwise it starts
    /// a Facebook share, and the callback pays amount only when the result is not cancelled, then
    /// sets shareBool and hides the button.
    /// </summary>
    public void Share()
    {
        if (achiv)

        {
            StartCoroutine(ShareScreen());
        }
        else
        {
            FacebookManager.Instance.Share(shareResult =>
            {

                if (!shareResult.Cancelled)
                {
                    PlayerData.Instance.AddCoins(amount);
                    shareBool = true;
                    Debug.Log(WinScreen.Instance.share);
                    HideShareButton();
                }
            });
        }
    }
    
    /// <summary>
    /// Screenshot share sequence. The OK and share buttons are hidden and the game title shown, so
    /// the capture holds the title but no buttons. After ShareBtnPress, WaitForEndOfFrame lets the
    /// frame finish rendering before the title is hidden and the OK button restored.
    /// </summary>
    IEnumerator ShareScreen()
    {
        HideOkButton();
        HideShareButton();
        gameTitleText.SetActive(true);
        ScreenShoot shot = GameObject.FindObjectOfType<ScreenShoot>();
        shot.ShareBtnPress();
        yield return new WaitForEndOfFrame();
        gameTitleText.SetActive(false);
        // Sets amount to 300 and reactivates the share button. The button is switched off again at
        // the end, so the lasting effect of this call is the 300-coin amount paid below.
        MakeShareButtonActive(300);
        SetOkButtonActive();
        FacebookManager.Instance.SharePictur();
        // Pays the coins in the same frame as the SharePictur call, without waiting for any share
        // result.
        PlayerData.Instance.AddCoins(amount);
        shareBool = true;
        Debug.Log(WinScreen.Instance?.share);
        facebookShare.SetActive(false);
    }

    /// <summary>
    /// Puts the OK button sprite one order below its label, price and coin. For example, layer 10
    /// gives the sprite 9 and the other three 10, so the text draws on top of the button.
    /// </summary>
    public NotificationWindow SetButtonLayer(int layer)
    {
        _okButton.GetComponent<tk2dSprite>().SortingOrder = layer-1;
        _okButtonText.SortingOrder = layer;
        _price.SortingOrder = layer;
        _coin.GetComponent<tk2dSprite>().SortingOrder = layer;
        return this;
    }

    /// <summary>
    /// Picks the episode artwork from PlayerData.PassedChapter. Values 0 to 7 map to epizod1 to
    /// epizod8, so 3 shows epizod4. Chapters 3 and 5 sit higher at y 0.55; all others sit at y
    /// 0.31.
    /// </summary>
    public NotificationWindow SetEpizodeImage()
    {

        // Default placement and a 0.6 scale. These remain when PassedChapter is outside 0 to 7,
        // and in that case the image keeps whatever sprite it already had.
        _image.gameObject.transform.localPosition = new Vector3(0f, 0.31f, 0);
        _image.scale = new Vector3(0.6f, 0.6f, 0.6f);
        _image.color = Color.white;

        tk2dSpriteCollectionData collection = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("LevelSelectCollectionPart3");
        if (PlayerData.Instance.PassedChapter == 0)
        {
            _image.gameObject.transform.localPosition = new Vector3(0f, 0.31f, 0);
            _image.SetSprite(collection, ("epizod1"));
        } else if (PlayerData.Instance.PassedChapter == 1)
        {
            _image.gameObject.transform.localPosition = new Vector3(0f, 0.31f, 0);
            _image.SetSprite(collection, ("epizod2"));
        } else if (PlayerData.Instance.PassedChapter == 2)
        {
            _image.gameObject.transform.localPosition = new Vector3(0f, 0.31f, 0);
            _image.SetSprite(collection, ("epizod3"));
        } else if (PlayerData.Instance.PassedChapter == 3)
        {
            _image.gameObject.transform.localPosition = new Vector3(0f, 0.55f, 0);
            _image.SetSprite(collection, ("epizod4"));
        } else if (PlayerData.Instance.PassedChapter == 4)
        {
            _image.gameObject.transform.localPosition = new Vector3(0f, 0.31f, 0);
            _image.SetSprite(collection, ("epizod5"));
        } else if (PlayerData.Instance.PassedChapter == 5)
        {
            _image.gameObject.transform.localPosition = new Vector3(0f, 0.55f, 0);
            _image.SetSprite(collection, ("epizod6"));
        }
        else if (PlayerData.Instance.PassedChapter == 6)
        {
            _image.gameObject.transform.localPosition = new Vector3(0f, 0.31f, 0);
            _image.SetSprite(collection, ("epizod7"));
        }
        else if (PlayerData.Instance.PassedChapter == 7)
        {
            _image.gameObject.transform.localPosition = new Vector3(0f, 0.31f, 0);
            _image.SetSprite(collection, ("epizod8"));
        }

        // Shown in every case, including chapter values with no matching branch.
        _image.gameObject.SetActive(true);
        
        return this;
    }

    /// <summary>
    /// Unlike the other SetDarkFon overloads, this one changes only the draw order.
    /// </summary>
    public NotificationWindow SetDarkFon(int layer)
    {
        _darkFon.SortingOrder = layer;
        return this;
    }

    /// <summary>
    /// With show false nothing happens, which lets chained builders such as SetAllDefault hold the
    /// display back.
    /// </summary>
    public NotificationWindow ShowWindow(bool show = true)
    {
        if (show)
        {
            controller.ShowWindow();
        }
        return this;
    }

    /// <summary>
    /// Returns at once; the display happens in a coroutine after the delay. WaitForSeconds counts
    /// scaled game time, so a time scale of 0 holds the display back. The coroutine belongs to this
    /// MonoBehaviour and stops if the object is deactivated or destroyed first.
    /// </summary>
    public NotificationWindow ShowWindow(float delayBeforeShow, bool show = true)
    {
        StartCoroutine(WaitSeconds(delayBeforeShow, () =>
        {
            ShowWindow(show);
        }));
        return this;
    }

    /// <summary>
    /// Generic delay helper. A null action is skipped, so waiting alone does no harm.
    /// </summary>
    IEnumerator WaitSeconds(float seconds, Action onDoneAction)
    {
        yield return new WaitForSeconds(seconds);
        if (onDoneAction != null)
        {
            onDoneAction();
        }
    }

    /// <summary>
    /// Moves the window but keeps its current local scale.
    /// </summary>
    public NotificationWindow SetWindow(Vector3 position)
    {
        return SetWindow(position, transform.localScale);
    }

    public NotificationWindow SetWindow(Vector3 position, Vector3 scale)
    {
        transform.localPosition = position;
        transform.localScale = scale;
        return this;
    }
    /// <summary>
    /// Default placement: x and y are reset to the parent's origin and z is set to -7.
    /// </summary>
    public NotificationWindow SetWindow()
    {
        gameObject.transform.localPosition = new Vector3(0, 0, -7);
        return this;
    }

    /// <summary>
    /// Sets only the content and the body text's anchor; the position, scale and colour of both
    /// texts stay as they are.
    /// </summary>
    public NotificationWindow SetTitleAndText(string titleParam, string textParam, TextAnchor textAnchor = TextAnchor.MiddleCenter)
    {
        _title.text = titleParam;
        _text.text = textParam;
        _text.anchor = textAnchor;
        return this;
    }
    /// <summary>
    /// Each shorter SetTitle overload forwards to the full one, filling every missing argument from
    /// the title's current state. Only the values passed in change.
    /// </summary>
    public NotificationWindow SetTitle(string text, TextAnchor textAnchor = TextAnchor.MiddleCenter)
    {
        return SetTitle(text, _title.transform.localPosition, _title.scale, _title.color, _title.formatting, _title.wordWrapWidth, textAnchor);
    }
    public NotificationWindow SetTitle(string text, Vector3 position, Vector3 scale, TextAnchor textAnchor = TextAnchor.MiddleCenter)
    {
        return SetTitle(text, position, scale, _title.color, _title.formatting, _title.wordWrapWidth, textAnchor);
    }
    public NotificationWindow SetTitle(string text, Vector3 position, Vector3 scale, bool formating, int worldWrap, TextAnchor textAnchor = TextAnchor.MiddleCenter)
    {
        return SetTitle(text, position, scale, _title.color, formating, worldWrap, textAnchor);
    }
    public NotificationWindow SetTitle(string text, Vector3 position, Vector3 scale, Color color, TextAnchor textAnchor = TextAnchor.MiddleCenter)
    {
        return SetTitle(text, position, scale, color, _title.formatting, _title.wordWrapWidth, textAnchor);
    }
    /// <summary>
    /// Writes every title setting; formating and worldWrap go to the mesh's formatting flag and
    /// word-wrap width.
    /// </summary>
    public NotificationWindow SetTitle(string text, Vector3 position, Vector3 scale, Color color, bool formating, int worldWrap, TextAnchor textAnchor = TextAnchor.MiddleCenter)
    {
        _title.text = text;
        _title.transform.localPosition = position;
        _title.scale = scale;
        _title.color = color;
        _title.formatting = formating;
        _title.wordWrapWidth = worldWrap;
        _title.anchor = textAnchor;
        return this;
    }
    /// <summary>
    /// Defaults: formatting on, word wrap 1100, centred.
    /// </summary>
    public NotificationWindow SetSecondText(string text, Vector3 position, Vector3 scale, Color32 color)
    {
        return SetSecondText(text, position, scale, color, true, 1100, TextAnchor.MiddleCenter);
    }
    public NotificationWindow SetSecondText(string text, Vector3 position, Vector3 scale, Color32 color, bool formating, int worldWrap, TextAnchor textAnchor = TextAnchor.MiddleCenter)
    {
        // Switches the second text on; in this class only this method and ShowApperInfo do so.
        _text2.gameObject.SetActive(true);
        _text2.text = text;
        _text2.transform.localPosition = position;
        _text2.scale = scale;
        _text2.color = color;
        _text2.formatting = formating;
        _text2.wordWrapWidth = worldWrap;
        _text2.anchor = textAnchor;
        return this;
    }

    public NotificationWindow SetThirdText(string text, Vector3 position, Vector3 scale, Color32 color)
    {
        return SetThirdText(text, position, scale, color, true, 1100, TextAnchor.MiddleCenter);
    }
    /// <summary>
    /// Same layout as SetSecondText but for the third text mesh, which only this method turns on.
    /// </summary>
    public NotificationWindow SetThirdText(string text, Vector3 position, Vector3 scale, Color32 color, bool formating, int worldWrap, TextAnchor textAnchor = TextAnchor.MiddleCenter)
    {
        _text3.gameObject.SetActive(true);
        _text3.text = text;
        _text3.transform.localPosition = position;
        _text3.scale = scale;
        _text3.color = color;
        _text3.formatting = formating;
        _text3.wordWrapWidth = worldWrap;
        _text3.anchor = textAnchor;
        return this;
    }

    /// <summary>
    /// Lays the coin, acorn and lottery counts out left to right in world space, each piece 0.7
    /// units right of the one before. With coinPosition (1, 0, 0): coin text at 1, coin at 1.7,
    /// acorn text at 2.4, acorn at 3.1, lottery text at 3.8 and lottery icon at 4.5, all at the
    /// same y and z.
    /// </summary>
    public NotificationWindow SetAcornCoinAndLottery(string coinCount, string acornCount, string lotteryCount,Vector3 coinPosition, Color color)
    {
        _acorn.gameObject.SetActive(true);
        _mainCoin.gameObject.SetActive(true);
        _lottery.gameObject.SetActive(true);
        _acornTxt.gameObject.SetActive(true);
        _maincoinTxt.gameObject.SetActive(true);
        _lotteryTxt.gameObject.SetActive(true);
        // One colour for all three counts; the icons keep their own tint.
        _acornTxt.color = color;
        _maincoinTxt.color = color;
        _lotteryTxt.color = color;
        _maincoinTxt.transform.position = coinPosition;
        // Each offset is taken from the piece placed just before it, so the order of these
        // assignments fixes the row.
        _mainCoin.transform.position = coinPosition + new Vector3(0.7f,0,0);
        _acornTxt.transform.position = _mainCoin.transform.position + new Vector3(0.7f, 0, 0);
        _acorn.transform.position = _acornTxt.transform.position + new Vector3(0.7f, 0, 0);
        _lotteryTxt.transform.position = _acorn.transform.position + new Vector3(0.7f, 0, 0);
        _lottery.transform.position = _lotteryTxt.transform.position + new Vector3(0.7f, 0, 0);
        _maincoinTxt.text = coinCount;
        _acornTxt.text = acornCount;
        _lotteryTxt.text = lotteryCount;
        return this;

    }
    /// <summary>
    /// Shorter SetText overloads fill missing arguments from the body text's current settings, so
    /// unspecified values carry over.
    /// </summary>
    public NotificationWindow SetText(string text, Vector3 position, Vector3 scale, TextAnchor textAnchor = TextAnchor.MiddleCenter)
    {
        return SetText(text, position, scale, _text.color, _text.formatting, _text.wordWrapWidth, _text.LineSpacing, textAnchor);
    }
    public NotificationWindow SetText(string text, Vector3 position, Vector3 scale, Color32 color, TextAnchor textAnchor = TextAnchor.MiddleCenter)
    {
        return SetText(text, position, scale, color, _text.formatting, _text.wordWrapWidth, _text.LineSpacing, textAnchor);
    }
    public NotificationWindow SetText(string text, Vector3 position, Vector3 scale, bool formating, int worldWrap, TextAnchor textAnchor = TextAnchor.MiddleCenter)
    {
        return SetText(text, position, scale, _text.color, formating, worldWrap, _text.LineSpacing, textAnchor);
    }
    public NotificationWindow SetText(string text, Vector3 position, Vector3 scale, bool formating, int worldWrap, float lineSpacing, TextAnchor textAnchor = TextAnchor.MiddleCenter)
    {
        return SetText(text, position, scale, _text.color, formating, worldWrap, lineSpacing, textAnchor);
    }
    /// <summary>
    /// Full setter for the body text, including line spacing, which the shorter overloads otherwise
    /// copy from the current value.
    /// </summary>
    public NotificationWindow SetText(string text, Vector3 position, Vector3 scale, Color32 color, bool formating, int worldWrap, float lineSpacing, TextAnchor textAnchor = TextAnchor.MiddleCenter)
    {
        _text.text = text;
        _text.transform.localPosition = position;
        _text.scale = scale;
        _text.formatting = formating;
        _text.wordWrapWidth = worldWrap;
        _text.anchor = textAnchor;
        _text.color = color;
        _text.LineSpacing = lineSpacing;
        return this;
    }
    public NotificationWindow SetOKText(string text, bool changeparent = false, TextAnchor textAnchor = TextAnchor.MiddleCenter)
    {
        return SetOKText(text, _okButtonText.transform.localPosition, _okButtonText.scale, _okButtonText.color, changeparent, textAnchor);
    }
    public NotificationWindow SetOKText(string text, Vector3 position, Vector3 scale, bool changeparent = false, TextAnchor textAnchor = TextAnchor.MiddleCenter)
    {
        return SetOKText(text, position, scale, _okButtonText.color, changeparent, textAnchor);
    }
    public NotificationWindow SetOKText(string text, Vector3 position, bool changeparent = false, TextAnchor textAnchor = TextAnchor.MiddleCenter)
    {
        return SetOKText(text, position, _okButtonText.scale, _okButtonText.color, changeparent, textAnchor);
    }
    public NotificationWindow SetOKText(string text, Vector3 position, Color color, bool changeparent = false, TextAnchor textAnchor = TextAnchor.MiddleCenter)
    {
        return SetOKText(text, position, _okButtonText.scale, color, changeparent, textAnchor);
    }
    /// <summary>
    /// With changeparent, the label moves up to its parent's parent. It keeps its world position
    /// but no longer follows the button, and the localPosition below is then relative to that new
    /// parent. Each call with true climbs one more level.
    /// </summary>
    public NotificationWindow SetOKText(string text, Vector3 okTextPosition, Vector3 textScale, Color color, bool changeparent = false, TextAnchor textAnchor = TextAnchor.MiddleCenter)
    {
        if (changeparent)
        {
            _okButtonText.transform.parent = _okButtonText.transform.parent.parent;
        }
        _okButtonText.text = text;
        _okButtonText.anchor = textAnchor;
        _okButtonText.scale = textScale;
        _okButtonText.color = color;
        _okButtonText.transform.localPosition = okTextPosition;
        return this;
    }
    /// <summary>
    /// Shows the coin at its current local position.
    /// </summary>
    public NotificationWindow SetCoinSprite()
    {
        return SetCoinSprite(_coin.transform.localPosition);
    }
    public NotificationWindow SetCoinSprite(Vector3 position)
    {
        _coin.transform.localPosition = position;
        _coin.gameObject.SetActive(true);
        return this;
    }
    /// <summary>
    /// changeparent works as in SetOKText: the coin is lifted one level up the hierarchy before the
    /// position is applied.
    /// </summary>
    public NotificationWindow SetCoinSprite(Vector3 position, Vector3 scale, bool changeparent = false)
    {
        if (changeparent)
        {
            _coin.transform.parent = _coin.transform.parent.parent;
        }
        _coin.scale = scale;
        _coin.transform.localPosition = position;
        _coin.gameObject.SetActive(true);
        return this;
    }
    /// <summary>
    /// Price overloads default to a left anchor and forward the current position, scale and colour,
    /// ending in the full setter.
    /// </summary>
    public NotificationWindow SetPrice(string price, TextAnchor textAnchor = TextAnchor.MiddleLeft, bool changeparent = false)
    {
        return SetPrice(price, _price.transform.localPosition, textAnchor, changeparent);
    }
    public NotificationWindow SetPrice(string price, Vector3 position, TextAnchor textAnchor = TextAnchor.MiddleLeft, bool changeparent = false)
    {
        return SetPrice(price, position, _price.scale, textAnchor, changeparent);
    }
    public NotificationWindow SetPrice(string price, Vector3 position, Vector3 scale, TextAnchor textAnchor = TextAnchor.MiddleLeft, bool changeparent = false)
    {
        return SetPrice(price, position, scale, _price.color, textAnchor, changeparent);
    }
    public NotificationWindow SetPrice(string price, Vector3 position, Vector3 scale, Color color, TextAnchor textAnchor = TextAnchor.MiddleLeft, bool changeparent = false)
    {
        // Reparenting happens before the position is set, so the position is read as local to the
        // new parent.
        if (changeparent)
        {
            _price.transform.parent = _price.transform.parent.parent;
        }
        _price.transform.localPosition = position;
        _price.scale = scale;
        _price.color = color;
        _price.anchor = textAnchor;
        _price.gameObject.SetActive(true);
        _price.text = price;
        return this;
    }

    public NotificationWindow SetTextPosition(Vector3 position)
    {
        _text.transform.localPosition = position;
        return this;
    }
    /// <summary>
    /// The collection is resolved by resource name on each call, and the sprite name must exist in
    /// it.
    /// </summary>
    public NotificationWindow SetBackground(Vector3 position, Vector3 spriteScale, Color spriteColor, string spriteName, string spriteCollection)
    {
        _background.gameObject.transform.localPosition = position;
        _background.scale = spriteScale;
        _background.color = spriteColor;
        tk2dSpriteCollectionData collectionData = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>(spriteCollection);
        _background.SetSprite(collectionData, spriteName);
        return this;
    }
    public NotificationWindow SetBackgroundLayer(int layer)
    {
        _background.SortingOrder = layer;
        return this;
    }

    public NotificationWindow SetImageLayer(int layer)
    {
        _image.SortingOrder = layer;
        return this;
    }

    /// <summary>
    /// Puts every core part on one sorting order, with SetLayersToChild covering the direct
    /// children of the OK and close buttons. Parts not listed here, and deeper descendants of the
    /// buttons, keep their order.
    /// </summary>
    public NotificationWindow SetAllElementsLayer(int layer)
    {
        _background.SortingOrder = layer;
        _okButton.GetComponent<tk2dSprite>().SortingOrder = layer;
        _darkFon.SortingOrder = layer;
        _close.GetComponent<tk2dSprite>().SortingOrder = layer;
        _title.SortingOrder = layer;
        _image.SortingOrder = layer;
        _text.SortingOrder = layer;
        SetLayersToChild(layer, _okButton.gameObject.transform);
        SetLayersToChild(layer, _close.gameObject.transform);

        return this;
    }
    /// <summary>
    /// Visits direct children only. A child without a tk2dSprite is taken to be a tk2dTextMesh.
    /// </summary>
    void SetLayersToChild(int layer, Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            if (parent.GetChild(i).GetComponent<tk2dSprite>() != null)
            {
                parent.GetChild(i).GetComponent<tk2dSprite>().SortingOrder = layer;
            }
            else
            {
                parent.GetChild(i).GetComponent<tk2dTextMesh>().SortingOrder = layer;
            }
        }
    }

    /// <summary>
    /// The short background overloads forward to the full one with a white tint. The parameterless
    /// one uses BoosterPopupBackground from BoostersV2Collection at the origin, scaled 1.9 by 1.1.
    /// </summary>
    public NotificationWindow SetBackground(Vector3 position, Vector3 spriteScale, string spriteName, string spriteCollection)
    {
        return SetBackground(position, spriteScale, Color.white, spriteName, spriteCollection);
    }

    public NotificationWindow SetBackground(Vector3 position, Vector3 spriteScale)
    {
        return SetBackground(position, spriteScale, Color.white, "BoosterPopupBackground", "BoostersV2Collection");
    }

    public NotificationWindow SetBackground()
    {
        return SetBackground(Vector3.zero, new Vector3(1.9f, 1.1f, 1f), Color.white, "BoosterPopupBackground", "BoostersV2Collection");
    }

    /// <summary>
    /// Swaps the single background sprite for the sliced frame and tiled fill, which share a
    /// parent. Both get the same pixel dimensions so the fill matches the frame, and the 2D
    /// position goes to the parent with z 0.
    /// </summary>
    public NotificationWindow SetTiledBackGround(Vector2 pixelSize, Vector2 position)
    {
        _background.gameObject.SetActive(false);
        _backgroundFrame.transform.parent.gameObject.SetActive(true);

        _backgroundFrame.dimensions = _backgroundTiled.dimensions = pixelSize;
        _backgroundFrame.transform.parent.localPosition = position;
        return this;
    }

    /// <summary>
    /// Converts the layer name with LayerMask.NameToLayer and applies it to the window and, through
    /// SetChildLayer, to every descendant at every depth. Anything that filters by layer then
    /// treats the whole popup alike.
    /// </summary>
    public NotificationWindow SetLayer(string layer)
    {
        gameObject.layer = LayerMask.NameToLayer(layer);
        for (int i = 0; i < transform.childCount; ++i)
        {
            SetChildLayer(transform.GetChild(i).gameObject, layer);
        }

        return this;
    }

    /// <summary>
    /// Depth-first recursion over the hierarchy; each object gets the layer before its children do.
    /// </summary>
    void SetChildLayer(GameObject go, string layer)
    {
        go.layer = LayerMask.NameToLayer(layer);
        for (int i = 0; i < go.transform.childCount; ++i)
        {
            SetChildLayer(go.transform.GetChild(i).gameObject, layer);
        }
    }

    public NotificationWindow SetImage(Vector3 position, Vector3 spriteScale, Color spriteColor, string spriteName, string collectionName)
    {
        _image.gameObject.transform.localPosition = position;
        _image.scale = spriteScale;
        _image.color = spriteColor;
        tk2dSpriteCollectionData collectionData = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>(collectionName);
        _image.SetSprite(collectionData, spriteName);
        _image.gameObject.SetActive(true);
        return this;
    }

    /// <summary>
    /// Default image at (0, 0.51), slightly in front at z -0.001, white, taken from
    /// MainMenuCollection unless another collection is given.
    /// </summary>
    public NotificationWindow SetImage(Vector3 spriteScale, string spriteName = "goopalo_02", string collection = "MainMenuCollection")
    {
        _image.gameObject.transform.localPosition = new Vector3(0, 0.51f, -0.001f);
        _image.scale = spriteScale;
        _image.color = Color.white;
        tk2dSpriteCollectionData collectionData = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>(collection);
        _image.SetSprite(collectionData, spriteName);
        _image.gameObject.SetActive(true);
        return this;
    }
    /// <summary>
    /// Needs a tk2dSpriteAnimator on the image object. Call this before SetImageAnim when the clip
    /// comes from another library, because Play looks the clip name up in the animator's current
    /// library.
    /// </summary>
    public NotificationWindow SetImageAnimLib(string AnimLibName)
    {
        tk2dSpriteAnimation AnimationLibrary;
        tk2dSpriteAnimator animator;
        
        AnimationLibrary = tk2dSystem.LoadResourceByName<tk2dSpriteAnimation>(AnimLibName);
        animator = _image.GetComponent<tk2dSpriteAnimator>();
        animator.Library = AnimationLibrary;
        return this;
    }

    public NotificationWindow SetImageAnim(string AnimClipName)
    {
        tk2dSpriteAnimator animator;

        animator = _image.GetComponent<tk2dSpriteAnimator>();
        animator.Play(AnimClipName);
        return this;
    }
    /// <summary>
    /// Full close-button setter; the sprite is loaded from the named collection, and the button is
    /// switched on.
    /// </summary>
    public NotificationWindow SetCloseButton(Vector3 position, Vector3 buttonScale, Color spriteColor,string spriteName = "CircleButtonFond", string spriteCollection = "MainMenuCollection")
    {
        tk2dSprite spriteCloseButton = _close.gameObject.GetComponent<tk2dSprite>();
        _close.transform.localPosition = position;
        spriteCloseButton.scale = buttonScale;
        spriteCloseButton.SetSprite(tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>(spriteCollection), spriteName);
        spriteCloseButton.color = spriteColor;
        _close.gameObject.SetActive(true);

        return this;
    }

    /// <summary>
    /// The BoxCollider's center and size, in the button's local space, set the clickable area
    /// independently of the sprite's scale.
    /// </summary>
    public NotificationWindow SetCloseButtonCollider(Vector3 position, Vector3 Scale)
    {
        BoxCollider _collider = _close.GetComponent<BoxCollider>();
        _collider.center = position;
        _collider.size = Scale;
        return this;
    }
    public NotificationWindow SetCloseButton(Vector3 position, Vector3 buttonScale)
    {
        return SetCloseButton(position, buttonScale, Color.white ,"CircleButtonFond", "MainMenuCollection");
    }
    /// <summary>
    /// Default close button at (6.1, 3.4) with scale 1.5. SetSprite by name searches only the
    /// sprite's current collection, and the tint is left as it was.
    /// </summary>
    public NotificationWindow SetCloseButton()
    {
        tk2dSprite spriteCloseButton = _close.gameObject.GetComponent<tk2dSprite>();
        _close.transform.localPosition = new Vector3(6.1f, 3.4f, -0.001f);
        spriteCloseButton.scale = new Vector3(1.5f, 1.5f, 1f);
        spriteCloseButton.SetSprite("CircleButtonFond");
        _close.gameObject.SetActive(true);
        return this;
    }

    /// <summary>
    /// Uses a world position, so the shine can be put over a button anywhere in the scene; the
    /// scale is copied component by component.
    /// </summary>
    public NotificationWindow SetShineToButton(Vector3 position, Vector3 shineScale, int layer)
    {
        _shine.transform.position = position;
        _shine.scale = new Vector3(shineScale.x, shineScale.y, shineScale.z);
        _shine.SortingOrder = layer;
        _shine.gameObject.SetActive(true);
        return this;
    }

    public NotificationWindow SetCloseButtonText(string text, Vector3 position, Vector3 Scale, Color color, TextAnchor anchor = TextAnchor.MiddleCenter)
    {
        _closeButtonText.text = text;
        _closeButtonText.transform.localPosition = position;
        _closeButtonText.scale = Scale;
        _closeButtonText.color = color;
        _closeButtonText.anchor = anchor;
        return this;
    }

    /// <summary>
    /// Only toggles visibility; the previous sprite and placement stay.
    /// </summary>
    public NotificationWindow SetCloseButton(bool status)
    {
        _close.gameObject.SetActive(status);
        return this;
    }
    /// <summary>
    /// The third vector is assigned to the BoxCollider's size, not its centre, and the shorter
    /// overloads pass 3 by 1 by 1. The local variable holds the OK button's sprite.
    /// </summary>
    public NotificationWindow SetOkButton(Vector3 position, Vector3 buttonScale, Vector3 colliderPosition, Color buttonColor, string spriteName = "CircleButtonFondLong", string spriteCollection = "New_PauseMenuCollection")
    {
        tk2dSprite spriteCloseButton = _okButton.gameObject.GetComponent<tk2dSprite>();
        BoxCollider _collider = _okButton.GetComponent<BoxCollider>();
        _collider.size = colliderPosition;
        _okButton.transform.localPosition = position;
        spriteCloseButton.scale = buttonScale;
        spriteCloseButton.color = buttonColor;
        spriteCloseButton.SetSprite(tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>(spriteCollection), spriteName);
        _okButton.gameObject.SetActive(true);
        return this;
    }
    public NotificationWindow SetOkButton(Vector3 position, Vector3 spriteScale, Color buttonColor)
    {
        return SetOkButton(position, spriteScale, new Vector3(3f, 1f, 1f), buttonColor, "CircleButtonFondLong", "New_PauseMenuCollection");
    }

    public NotificationWindow SetOkButton(Vector3 position, Vector3 spriteScale)
    {
        return SetOkButton(position, spriteScale, new Vector3(3f, 1f, 1f), Color.white, "CircleButtonFondLong", "New_PauseMenuCollection");
    }
    public NotificationWindow SetOkButton(Vector3 position)
    {
        return SetOkButton(position, Vector3.one, new Vector3(3f, 1f, 1f), Color.white, "CircleButtonFondLong", "New_PauseMenuCollection");
    }
    /// <summary>
    /// Default OK button: centred at y -2.6, slightly in front at z -0.001, at normal scale.
    /// </summary>
    public NotificationWindow SetOkButton()
    {
        return this.SetOkButton(new Vector3(0, -2.6f, -0.001f), Vector3.one, new Vector3(3f, 1f, 1f), Color.white, "CircleButtonFondLong", "New_PauseMenuCollection");
    }
    public NotificationWindow SetOkButton(Color buttonColor, string spriteName = "CircleButtonFondLong", string spriteCollection = "New_PauseMenuCollection")
    {
        return this.SetOkButton(new Vector3(0, -2.6f, -0.001f), Vector3.one, new Vector3(3f, 1f, 1f), buttonColor, spriteName, spriteCollection);
    }

    public NotificationWindow SetOkButtonActive()
    {
        _okButton.gameObject.SetActive(true);
        return this;
    }

    public NotificationWindow HideOkButton()
    {
        _okButton.gameObject.SetActive(false);
        return this;
    }

    public NotificationWindow HideImage()
    {
        _image.gameObject.SetActive(false);
        return this;
    }

    public NotificationWindow HideTitle()   
    {
        _title.gameObject.SetActive(false);
        return this;
    }

    public NotificationWindow SetTeller(Vector3 position, Vector3 spriteScale, Color spriteColor, string spriteName, string collectionName)
    {
        _teller.gameObject.transform.localPosition = position;
        _teller.scale = spriteScale;
        _teller.color = spriteColor;
        tk2dSpriteCollectionData collectionData = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>(collectionName);
        _teller.SetSprite(collectionData, spriteName);
        _teller.gameObject.SetActive(true);
        return this;
    }

    public NotificationWindow SetTellerAnim(string clipName)
    {
        _tellerAnim.Play(clipName);
        return this;
    }
    
    /// <summary>
    /// titleText is a composite format string with data as its {0} argument: "Level {0}" and "5"
    /// give "Level 5". String.Format throws a FormatException if the braces in titleText are
    /// malformed.
    /// </summary>
    public NotificationWindow SetDataToTitle(string titleText, string data)
    {
        _title.text = String.Format(titleText, data);
        return this;
    }

    /// <summary>
    /// Moves the title under the name plate and centres it there, so the plate's placement decides
    /// where the name appears: x -9 on the left, x 9 on the right, both at y 5.6. The title stays
    /// reparented after this call.
    /// </summary>
    public NotificationWindow SetNameHolder(bool leftPosition, string name, Vector3 namescale,TextAnchor ancor = TextAnchor.MiddleCenter, int WorldWrap = 1024)
    {
        _nameBackGround.gameObject.SetActive(true);
        _title.transform.parent = _nameBackGround.transform;
        _title.transform.localPosition = Vector3.zero;
        if (leftPosition)
        { 
        _nameBackGround.transform.localPosition = new Vector3(-9f, 5.6f, 0f);
        }
        else
        {
            _nameBackGround.transform.localPosition = new Vector3(9f, 5.6f, 0f);
        }
        _title.text = name;
        _title.scale = namescale;
        _title.anchor = ancor;
        _title.wordWrapWidth = WorldWrap;
        return this;
    }

    /// <summary>
    /// Turns the popup into an info overlay: the main parts are hidden and the second text is shown
    /// on the name plate. Parts stack from PushUpToLayerDarkFon upward; with that value as L, the
    /// backdrop is at L, the plate and shine at L+1 and the text at L+2. A pushed-up button gets
    /// its sprite at L+2 and its label at L+3, so it draws above the backdrop.
    /// </summary>
    public NotificationWindow ShowApperInfo(string infoText, Vector3 infoTextPosition, Vector3 InfoTextBackGroundPosition, Vector3 InfoTextBackGroundSpriteScale, Vector3 buttonShineScale, int PushUpToLayerDarkFon,  int WorldWrap = 800, bool PushUpOkButton = false, bool PushUpCancelButton = false)
    {
        _background.gameObject.SetActive(false);
        _title.gameObject.SetActive(false);
        _text.gameObject.SetActive(false);
        _image.gameObject.SetActive(false);
        _text2.gameObject.SetActive(true);
        _text2.text = infoText;
        _text2.transform.localPosition = infoTextPosition;
        _text2.wordWrapWidth = WorldWrap;
        _nameBackGround.gameObject.SetActive(true);
        _nameBackGround.transform.localPosition = InfoTextBackGroundPosition;
        _nameBackGround.scale = InfoTextBackGroundSpriteScale;
        // Adds a new collider on every call, spanning 40 by 40 units and centred 0.01 in front of
        // the backdrop.
        BoxCollider darkFonCollider = _darkFon.gameObject.AddComponent<BoxCollider>();
        darkFonCollider.center = Vector3.zero + Vector3.back * 0.01f;
        darkFonCollider.size = new Vector3(40, 40, 0.1f);
        // The backdrop moves to z -0.2 and the pushed-up buttons to z -0.3 below, so their depth
        // agrees with their sorting orders.
        _darkFon.transform.localPosition = new Vector3(_darkFon.transform.localPosition.x, _darkFon.transform.localPosition.y, -0.2f);
        _darkFon.SortingOrder = PushUpToLayerDarkFon;
        _nameBackGround.SortingOrder = PushUpToLayerDarkFon + 1;
        _text2.SortingOrder = PushUpToLayerDarkFon + 2;
        _shine.gameObject.SetActive(true);
        // The shine goes to the OK button's world position whether or not that button is pushed
        // up.
        _shine.transform.position = _okButton.transform.position;
        _shine.scale = buttonShineScale;
        _shine.SortingOrder = PushUpToLayerDarkFon + 1;
        if (PushUpOkButton)
        {
            _okButton.GetComponent<tk2dSprite>().SortingOrder = PushUpToLayerDarkFon + 2;
            _okButtonText.SortingOrder = PushUpToLayerDarkFon + 3;
            _okButton.transform.localPosition = new Vector3(_okButton.transform.localPosition.x, _okButton.transform.localPosition.y, -0.3f);
        }
        if (PushUpCancelButton)
        {
            _close.GetComponent<tk2dSprite>().SortingOrder = PushUpToLayerDarkFon + 2;
            _closeButtonText.SortingOrder = PushUpToLayerDarkFon + 3;
            _close.transform.localPosition = new Vector3(_close.transform.localPosition.x, _close.transform.localPosition.y, -0.3f);
        }
        
        return this;
    }
}
