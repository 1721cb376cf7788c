/*
 * Queues pop-up notification windows and shows them one at a time. CreateNotificationWindow
 * instantiates a window and appends it, with its close, OK and share callbacks, to parallel lists,
 * so index 0 of each list belongs to the window at the head of the queue. ShowWindow displays the
 * head; Close or Ok runs the head's callback, and after a short real-time wait the head is
 * destroyed and the next one shown. The region of ready-made windows configures each window
 * through chained setters with localized text, sprites and layout values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class NotificationWindowController : MonoBehaviour, ICloseWindow
{
    /// <summary>
    /// List windows in controller
    /// </summary>
    private List<NotificationWindow> windowsList = new List<NotificationWindow>();
    /// <summary>
    /// Counts windows shown since the queue last emptied: it starts at -1, rises by one for each
    /// ShowWindow call that finds a window, and resets to -1 when the list is empty.
    /// </summary>
    private int _windowIndex = -1;
    /// <summary>
    /// Becomes true when ShowWindow finds no window left and false whenever one is shown, so
    /// callers can poll PopupsEnd to learn that the queue has drained.
    /// </summary>
    private bool _popupsEnd = false;
    public bool PopupsEnd { get { return _popupsEnd; } }
    /// <summary>
    /// List close action for each window
    /// </summary>
    private List<Action> closeActions = new List<Action>();
    /// <summary>
    /// List ok action for each window
    /// </summary>
    private List<Action> okActions = new List<Action>();
    /// <summary>
    /// List share action for each window
    /// </summary>
    private List<Action> shareActions = new List<Action>();


    /// <summary>
    /// Set to the head window when it is shown; it is not cleared when the queue empties, so it can
    /// still refer to a window whose object was destroyed.
    /// </summary>
    [HideInInspector]
    public NotificationWindow currentNotificationWindow;

    /// <summary>
    /// Hide all windows
    /// </summary>
    public void CloseAllNotifications()
    {
        // Each window's Close is called in place; the window list and the callback lists are left
        // unchanged, so the windows stay queued.
        for (int i = 0; i < windowsList.Count; i++)
        {
            windowsList[i].Close();
        }
    }
    /// <summary>
    /// Get count of windows
    /// </summary>
     public int GetWindosCount()
    {

         // The count includes the head window until it is destroyed after the post-close delay.
         return windowsList.Count;
    }
    /// <summary>
    /// Create new notification window and return this that references
    /// </summary>
    public NotificationWindow CreateNotificationWindow(Action close=null, Action ok =null, Action share =null)
    {
        // Loads the NotificationWindow prefab from a Resources folder and instantiates a fresh
        // copy on every call, then gives the window a reference back to this controller.
        var prefab = Instantiate(Resources.Load("NotificationWindow")) as GameObject;
        var window = prefab.GetComponent<NotificationWindow>();
        window.controller = this;
        windowsList.Add(window);
        // Callbacks are appended even when null, keeping the three lists aligned by index with
        // windowsList; for example, the third window created uses closeActions[2] until earlier
        // windows are removed.
        closeActions.Add(close);
        okActions.Add(ok);
        shareActions.Add(share);
        return window;
    }
    /// <summary>
    /// Show first notification window in list
    /// </summary>
    public void ShowWindow()
    {
        if (windowsList.Count > 0)
        {
            // Without a UIManager instance the registration is skipped and the window is still
            // shown.
            if(UIManager.Instance)
            {
                UIManager.Instance.CurrentOpenedWindow = this;
            }
            _popupsEnd = false;
            _windowIndex++;

            // Always shows index 0, the oldest queued window; windows created while one is visible
            // are not shown by this method until the earlier ones are removed.
            windowsList[0].gameObject.SetActive(true);
            windowsList[0].ShowAnim();
            currentNotificationWindow = windowsList[0];
        }
        else
        {
            // An empty queue ends the sequence: the flag lets PopupsEnd report true, and the index
            // returns to -1.
            _popupsEnd = true;
            windowsList.Clear();
            _windowIndex = -1;
        }
    }
    /// <summary>
    /// Processing command on close window if it's passed
    /// </summary>
    public void Close()
    {
         // Requires a queued window: with empty callback lists, index 0 throws
         // ArgumentOutOfRangeException. A null close callback is skipped, and the head's close and
         // OK entries are both removed so the next window's callbacks move to index 0.
         if (closeActions[0] != null)
         {
            closeActions[0]();
         }
         closeActions.RemoveAt(0);
         okActions.RemoveAt(0);
        // The window itself is removed only after WaitToShowAnother's delay.
        StartCoroutine(WaitToShowAnother());
    }
    /// <summary>
    ///  Processing command on OK button if it's passed
    /// </summary>
    public void Ok()
    {
        // Mirrors Close but runs the OK callback; either button consumes both entries for the head
        // window.
        if (okActions[0] != null)
        {
            okActions[0]();
        }
        okActions.RemoveAt(0);
        closeActions.RemoveAt(0);
        StartCoroutine(WaitToShowAnother());
    }
    /// <summary>
    ///  Processing command on Share button if it's passed
    /// </summary>
    public void Share()
    {
        // Runs and removes only the share entry; the window and its close and OK entries stay at
        // the head.
        if (shareActions[0] != null)
        {
            shareActions[0]();
        }
        shareActions.RemoveAt(0);
    }

    /// <summary>
    /// Wait and show next notification window in queue
    /// </summary>
    IEnumerator WaitToShowAnother()
    {
        // WaitForSecondsRealtime ignores Time.timeScale, so the 0.1-second pause still ends while
        // the game is paused.
        yield return new WaitForSecondsRealtime(0.1f);
        // DestroyImmediate removes the head's object at once, before RemoveAt shifts the next
        // window to index 0 and ShowWindow displays it.
        DestroyImmediate(windowsList[0].gameObject);
        windowsList.RemoveAt(0);
        ShowWindow();
    }
    #region MadeWindows
    /// <summary>
    /// Window announcing that the player has gotten one of the achievements
    /// </summary>
    /// <param name="achievement"></param>
    public void AchievementWindowShow(Achievement achievement)
    {
        // Plays the sound before building the window; the OK callback claims the achievement's
        // reward, while closing only logs.
        SoundManager.PlaySFX("MagicSound", false, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
        // The setters return the window, so one chained expression parents it under the object
        // tagged UiMiddleCenter, fills its title, text, image, price and buttons, and enables
        // sharing.
        CreateNotificationWindow(close:()  => 
        {
            Debug.Log("CLOSE!");

        } ,ok:()  => 
        {
            AchievementController.Instance.ClaimAchievement(achievement);
        }).
        SetParent(GameObject.FindWithTag("UiMiddleCenter")
        .transform).
        SetTitle(PlayerData.Instance.GetLocalization("122").ToUpper(), new Vector3(0, 3f, -1f / 1000), Vector3.one * 0.7f,true, 1075, TextAnchor.MiddleCenter).
        SetText((PlayerData.Instance.GetLocalization("174") + "'" + achievement.Title + "'").ToUpper(), new Vector3(0, -1.22f, -1f / 1000),Vector3.one * 0.6f, TextAnchor.MiddleCenter).
        SetBackground(new Vector3(0, 0.5f), new Vector3(1.2f, 1.2f, 1f), Color.white, "BoosterPopupBackground", "BoostersV2Collection").
        SetImage(new Vector3(0f, 1f, -1f / 1000), Vector3.one * 1.2f, Color.white, achievement.IconName, achievement.IconCollection).
        SetOkButton(new Vector3(3.8f, -3.7f, -1f / 1000), new Vector3(1.3f, 1.3f, 1f), new Vector3(4.5f, 1.2f, 1f), new Color32(103, 193, 85, 255), "CircleButtonFondLongGray", "MainMenuCollection").
        SetOKText(PlayerData.Instance.GetLocalization("19"),new Vector3(0,0, - 1f / 10), false).
        SetSecondText(PlayerData.Instance.GetLocalization("175"), new Vector3(-1.22f, -2.31f, -1f / 1000), new Vector3(.6f, .6f, 1f), new Color32(255, 158, 23, 255)).
        SetCoinSprite(new Vector3(0.71f, -2.22f, -1f / 100), new Vector3(.35f, .35f, 1f), true).
        SetPrice(achievement.Reward.ToString(), new Vector3(1.07f, -2.24f, -1f / 50),new Vector3(0.6f, 0.6f, 1f), new Color(1, 0.61960787f, 0.09019608f), TextAnchor.MiddleRight, true).
        SetWindow(new Vector3(0, 0, -3f), new Vector3(1.5f, 1.5f, 1.5f)).
        MakeShareButtonActive(300).SetAchiveBool(true);
    }

    /// <summary>
    /// Window keeping player no ADS on page
    /// </summary>
    /// <param name="thisObject"></param>
    /// <param name="scene"></param>
    public void NoADSWindowShow(object thisObject, Scene scene)
    {
        // Only CityWorld and MainMenu produce a window; any other scene value falls through the
        // switch and creates nothing.
        switch (scene)
        {
            // CityWorld parents the window under the UiMiddleCenter object and passes a 1.5 scale
            // to SetWindow, while MainMenu skips the parent and passes only the position.
            case Scene.CityWorld:
                Debug.Log("No Ads found");
                Debug.Log(thisObject);
                CreateNotificationWindow(close: () =>
                {
                    Debug.Log("CLOSE!");
                },
                ok: () =>
                {
                    Debug.Log("OK");
                }).
                SetParent(GameObject.FindWithTag("UiMiddleCenter")
                .transform).
                SetAllDefault(PlayerData.Instance.GetLocalization("105").ToUpper(),
                                        PlayerData.Instance.GetLocalization("107").ToUpper(), "Inform2", Vector3.one, true).
                SetBackground(Vector3.zero, new Vector3(1.3f, 1.3f, 1f), Color.white, "BoosterPopupBackground", "BoostersV2Collection").
                SetWindow(new Vector3(0, 0, -3f), new Vector3(1.5f, 1.5f, 1.5f));

                break;
            case Scene.MainMenu:
                Debug.Log("No Ads found");
                Debug.Log(thisObject);
                CreateNotificationWindow(close: () =>
                {
                    Debug.Log("CLOSE!");
                },
                ok: () =>
                {
                    Debug.Log("OK");
                }).
                SetAllDefault(PlayerData.Instance.GetLocalization("105").ToUpper(),
                                        PlayerData.Instance.GetLocalization("107").ToUpper(), "Inform2", Vector3.one, true).
                SetBackground(Vector3.zero, new Vector3(1.3f, 1.3f, 1f), Color.white, "BoosterPopupBackground", "BoostersV2Collection").
                SetWindow(new Vector3(0, 0, -3f));

                break;
        }
    }
    /// <summary>
    /// Window Returning the player's gold if victory has gone
    /// </summary>
    /// <param name="goldCount"></param>
    public void ReturnRewardWindowShow(int goldCount)
    {
        // Created without callbacks, so Close and Ok find null entries and only advance the queue.
        // The SetText call after SetTitleAndText sets the same localized text again with an
        // explicit position and scale, and the price shows goldCount, so 250 appears as the string
        // "250".
        CreateNotificationWindow().
        SetBackground(Vector3.zero, new Vector3(1.3f, 1.3f, 1f), Color.white, "BoosterPopupBackground", "BoostersV2Collection").
        SetImage(new Vector3(0, 0.7f, -1f), new Vector3(1.5f, 1.5f, 1f), Color.white, "LessThanMidleCoinsPack", "MainMenuCollection").
        SetOkButton(new Color32(103, 193, 85, 255), "CircleButtonFondLongGray", "MainMenuCollection").
        SetTitleAndText(PlayerData.Instance.GetLocalization("231").ToUpper(), PlayerData.Instance.GetLocalization("232").ToUpper(), TextAnchor.MiddleCenter).
        SetText(PlayerData.Instance.GetLocalization("232").ToUpper(), new Vector3(0f, -1.22f,- 1f / 100), new Vector3(0.6f, 0.6f, 1f), TextAnchor.MiddleCenter).
        SetCoinSprite(new Vector3(-0.84f, -1.71f, - 1f / 100), new Vector3(0.35f, 0.35f, 1f), true).
        SetPrice(goldCount.ToString(),new Vector3(-0.48f, -1.73f,- 1f / 50), new Vector3(0.6f, 0.6f, 1f), new Color(1, 0.61960787f, 0.09019608f), TextAnchor.MiddleRight, true).
        SetWindow(new Vector3(0, 0, -3f)).ShowWindow(true);
    }
    /// <summary>
    /// Window for player isn't online
    /// </summary>
    /// <param name="thisObject"></param>
    /// <param name="scene"></param>
    public void NoConectionWindowShow(object thisObject, Scene scene)
    {
        // Same layout as NoADSWindowShow with a different localized message; the MainMenu case
        // also calls SetBackgroundLayer(18).
        switch (scene)
        {
            case Scene.CityWorld:
                Debug.Log("Offline");
                Debug.Log(thisObject);
                CreateNotificationWindow(close: () =>
                {
                    Debug.Log("CLOSE!");
                },
                ok: () =>
                {
                    Debug.Log("OK");
                }).
                SetParent(GameObject.FindWithTag("UiMiddleCenter")
                .transform).
                SetAllDefault(PlayerData.Instance.GetLocalization("105").ToUpper(),
                                        PlayerData.Instance.GetLocalization("108").ToUpper(), "Inform2", Vector3.one, true).
                SetBackground(Vector3.zero, new Vector3(1.3f, 1.3f, 1f), Color.white, "BoosterPopupBackground", "BoostersV2Collection").
                SetWindow(new Vector3(0, 0, -3f), new Vector3(1.5f, 1.5f, 1.5f));

                break;
            case Scene.MainMenu:
                Debug.Log("Offline");
                Debug.Log(thisObject);
                CreateNotificationWindow(close: () =>
                {
                    Debug.Log("CLOSE!");
                },
                ok: () =>
                {
                    Debug.Log("OK");
                }).
                SetAllDefault(PlayerData.Instance.GetLocalization("105").ToUpper(),
                                        PlayerData.Instance.GetLocalization("108").ToUpper(), "Inform2", Vector3.one, true).
                SetBackground(Vector3.zero, new Vector3(1.3f, 1.3f, 1f), Color.white, "BoosterPopupBackground", "BoostersV2Collection").
                SetWindow(new Vector3(0, 0, -3f)).SetBackgroundLayer(18);

                break;
        }
    }

    
    
    /// <summary>
    ///  Window with the reward for the passed chapter
    /// </summary>
    /// <param name="OnAccept"></param>
    public void ChapterRewardWindow(Action OnAccept)
    {
        // Both callbacks grant the reward for PlayerData.Instance.PassedChapter and then call
        // OnAccept, so the reward is given whichever button closes the window, and OnAccept must
        // not be null. The coin, acorn and lottery counts come from that same chapterRewards
        // entry, and the title shows PassedChapter + 1, so a PassedChapter of 0 is displayed as 1.
        CreateNotificationWindow(close: () =>
        {
            Debug.Log("CLOSE!");
            PricesModel.Instance.chapterRewards[PlayerData.Instance.PassedChapter].GetReward();
            OnAccept();
        },
        ok: () =>
        {
            Debug.Log("OK");
            PricesModel.Instance.chapterRewards[PlayerData.Instance.PassedChapter].GetReward();
            OnAccept();
        }).
        SetBackground(Vector3.zero, new Vector3(1.0f, 1.0f, 1f), Color.white, "FirstTimeOfferBackground", "NewUICollection").
        SetEpizodeImage().
        ShowWindow(true).
        SetOkButton(new Vector3(3.197335f, -3.67413f, -0.00999999f), new Vector3(1.2f, 1.2f, 1f), new Vector3(6.3f, 1.2f, 1f), new Color32(0, 227, 20, 255), "CircleButtonFondLongGray", "MainMenuCollection").
        SetOKText(PlayerData.Instance.GetLocalization("541"), new Vector3(0, 0, 0), false).
        SetText(PlayerData.Instance.GetLocalization("540"), new Vector3(0f, -1.99f, 1f), new Vector3(0.7f, 0.7f, 1f), Color.white, TextAnchor.MiddleCenter).
        SetTitle(PlayerData.Instance.GetLocalization("539"), new Vector3(0f, 2.54f, 0f), new Vector3(.8f, .8f, 1f), TextAnchor.MiddleCenter).
        SetAcornCoinAndLottery(PricesModel.Instance.chapterRewards[PlayerData.Instance.PassedChapter].CoinsCount.ToString(), 
            PricesModel.Instance.chapterRewards[PlayerData.Instance.PassedChapter].AcornCount.ToString(),
            PricesModel.Instance.chapterRewards[PlayerData.Instance.PassedChapter].LotteryCount.ToString(), 
            new Vector3(-1.2f,-2.7f,0f), 
            Color.white).
        SetDataToTitle(PlayerData.Instance.GetLocalization("539"), (PlayerData.Instance.PassedChapter + 1).ToString()).
        MakeShareButtonActive(300).SetAchiveBool(true);
    }
    /// <summary>
    /// Builds a connect prompt with fixed, non-localized strings; both callbacks only log, and the
    /// image and title are set and then hidden through HideImage and HideTitle.
    /// </summary>
    public void FacebookWindow()
    {
        // The title data reuses the chapter localization key and PassedChapter + 1, as
        // ChapterRewardWindow does.
        CreateNotificationWindow(close: () =>
        {
            Debug.Log("CLOSE!");

        },
        ok: () =>
        {
            Debug.Log("OK");
        }).
        SetBackground(Vector3.zero, new Vector3(1.0f, 1.0f, 1f), Color.white, "FirstTimeOfferBackground", "NewUICollection").
        SetImage(new Vector3(0, 0.31f, 0), new Vector3(0.6f, 0.6f, 0.6f), Color.white, "LargeFirstTimePack", "NewUICollection").
        HideImage().
        ShowWindow(true).
        SetOkButton(new Vector3(0f, -3.74f, -0.01f), new Vector3(1.2f, 1.2f, 1f), new Vector3(6.3f, 1.2f, 1f), new Color32(0, 227, 20, 255), "CircleButtonFondLongGray", "MainMenuCollection").
        SetOKText("Connect", new Vector3(0, 0, 0), false).
        SetText("Сохраняйте свой прогресс в облачном хранилищеДелитесь своим прогрессом с друзьями на разных устройствахПолучайте и отправляйте энергию друзьямВаше фото профиля и имя будет отображаться в рейтинговых таблицах.Вы можете изменить имя в любое время из меню профиля.", new Vector3(0f, 0f, 1f), new Vector3(0.7f, 0.7f, 1f), Color.white, TextAnchor.MiddleCenter).
        SetTitle("CONNECT TO FACEBOOK", new Vector3(0f, 2.54f, 0f), new Vector3(.8f, .8f, 1f), TextAnchor.MiddleCenter).
        HideTitle().
        SetDataToTitle(PlayerData.Instance.GetLocalization("539"), (PlayerData.Instance.PassedChapter + 1).ToString());

    }
    #endregion
}
