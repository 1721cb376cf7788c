/*
 * Energy restore popup: the player refills energy by spending a stored restore charge or by
 * watching a rewarded video, after which the popup either starts the pending game or closes. Every
 * frame it refreshes the energy countdown, closing itself when no wait remains, and shows either
 * the ads left for the day or the ad cooldown timer. On the first showing it also runs a tutorial
 * that grants a charge if none is held and highlights the restore button.
 */
using UnityEngine;
using System;

public class EnergyRestoreMenu : MenuPage
{
	[SerializeField]
	private tk2dTextMesh 
	_addsChargesText;
	[SerializeField]
	private tk2dSprite	
	addsSprite;
	[SerializeField]
	private GameObject 	
	_backShine;
	[SerializeField]
	private tk2dSprite 	
	_restoreButton, _restoreButtonEnergyIcon;
	[SerializeField]
	private tk2dTextMesh 
	_restoreButtonText, _restoreButtonCountText ,acornCountText ,remainingTimeText;

	private Animation _showAnim;
	/// <summary>
	/// True while the ad counter shows the cooldown timer instead of ads remaining;
	/// SetAdsSpriteAndTime sets it and the timer clears it when the cooldown ends.
	/// </summary>
	private bool adsTextIsTime;
	/// <summary>
	/// Set when a video is shown and cleared by HandleShowResult; OnEnable checks it when the menu
	/// is enabled again.
	/// </summary>
	private bool _videoShowed;

	private void Awake()
	{
		_showAnim = GetComponent<Animation>();
	}

	protected override void Open ()
	{
		FirstShow();
		ShowAnim();
	}
	
	private void OnEnable()
	{
		// EnergyStatus is assigned its own value; if it is a property, this reruns its setter with
		// the unchanged value.
		menuController.EnergyStatus = menuController.EnergyStatus;
		AppodealWorker.Instance.rewardedVideoEvent += HandleShowResult;
		// If a video was shown and energy is full when the menu is enabled again, one restore
		// charge is granted and the flag cleared; with energy below full the flag stays set.
		if (_videoShowed) {
			if(PlayerData.Instance.Energy == PlayerData.Instance.MAX_ENERGY)
			{
				PlayerData.Instance.AddEnergyRestore(1);
				_videoShowed = false;
			}
		}
		acornCountText.text = PlayerData.Instance.GetLocalization("259") + " " + PlayerData.Instance.EnergyRestore.ToString();
	}

	private void OnDisable()
	{
		AppodealWorker.Instance.rewardedVideoEvent -= HandleShowResult;
	}
	 
	private void Update()
	{
		UpdateEnergyText ();
		
		if(!adsTextIsTime)
		{
			PlayerData.Instance.CheckAdsCD();
			SetAdsSpriteAndTime();
		} else
		{
			addsSprite.SetSprite("ADSButtonOff");
			adsTextIsTime = true;
		}
		
		if (adsTextIsTime)
		{
			// Example: a cooldown ending 1 h 5 min 3 s from now shows 1:05:03; once it has passed,
			// this frame shows 0:00:00 and the next frame goes back to the ads counter.
			TimeSpan remainingTime = PlayerData.Instance.AdsCdDate - AppTimer.AppDateTime;
			if(remainingTime < TimeSpan.Zero)
			{
				remainingTime = TimeSpan.Zero;
				adsTextIsTime = false;
			}
			Debug.Log (remainingTime);
			_addsChargesText.text = string.Format("{0:0}:{1:00}:{2:00}", remainingTime.Hours, remainingTime.Minutes, remainingTime.Seconds);
		}
	}

	private void UpdateEnergyText()
	{
		TimeSpan? remainingTime = PlayerData.Instance.GetRemainingTime();

		// Runs every frame: a null or zero remaining time closes the menu; otherwise, say 4 min 7
		// s, the localized template receives 04:07.
		if (remainingTime != null && remainingTime != TimeSpan.Zero) {
			remainingTimeText.text = string.Format(PlayerData.Instance.GetLocalization("313"), string.Format ("{0:00}:{1:00}", remainingTime.Value.Minutes, remainingTime.Value.Seconds));
		} else {
			Close();
		}
		
		menuController.EnergyStatus = menuController.EnergyStatus;
	}

	private void SetAdsSpriteAndTime()
	{
		if(PlayerData.Instance.AdsToShow > 0)
		{
			addsSprite.SetSprite("ADSButtonOn");
			// Shown as ads remaining over the daily allowance, such as 2/5.
			_addsChargesText.text = PlayerData.Instance.AdsToShow  + "/" + PlayerData.Instance.AdsPerDay;
		} else
		{
			addsSprite.SetSprite("ADSButtonOff");
			adsTextIsTime = true;
		}
	}
	
	public void RestoreEnergy()
	{
		SoundManager.PlaySFX("ButtonClick" , false);
		// Before the tutorial is marked done, pressing restore first closes the tutorial
		// notification window.
		if (!PlayerData.Instance.EnergyTutorialShowed) {
			menuController.notificationController.Close();
		}
		// With energy already full, an info popup is shown and no charge is spent.
		if (PlayerData.Instance.Energy == PlayerData.Instance.MAX_ENERGY) {
			EnergyIsMaxInfo();
			return;
		}
		// UseEnergyRestore decides whether a charge was available; without one the store opens and
		// this popup closes.
		if (PlayerData.Instance.UseEnergyRestore()) {
			menuController.GoogleAnalytics().LogEvent(new EventHitBuilder()
			                                          .SetEventCategory("Energy")
			                                          .SetEventAction("Restored")
			                                          .SetEventLabel("Charges"));
			PlayerData.Instance.RestoreFullEnergy();
			acornCountText.text = PlayerData.Instance.GetLocalization("259") + " " + PlayerData.Instance.EnergyRestore.ToString();
			menuController.EnergyStatus = menuController.EnergyStatus;
			CheckNextActionAfterRestore();
		} else {
			ToStore();
			Close();
		}
	}

	private void EnergyIsMaxInfo()
	{
		Debug.Log("EnergyIsMax");
		Debug.Log(menuController.notificationController);
		menuController.notificationController.CreateNotificationWindow(()=>{Debug.Log("CLOSE!");},()=> {Debug.Log("OK");} ).
			SetAllDefault(PlayerData.Instance.GetLocalization("105").ToUpper(), PlayerData.Instance.GetLocalization("116").ToUpper() , "Inform2", Vector3.one).
				SetBackground(new Vector3(0 , 0, 0), new Vector3(1.3f, 1.3f, 1f), Color.white, "BoosterPopupBackground", "BoostersV2Collection" ).
					HideOkButton().SetTextPosition(new Vector3(0f, -2.6f, 0f)).SetWindow(Vector3.zero);
	}

	public void StartWatchVideo()
	{
        SoundManager.PlaySFX("ButtonClick" , false);
        if ( !PlayerData.Instance.WorkOffline)
        {
            if (AppodealAds.Unity.Api.Appodeal.isLoaded(AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO))
            {
                _videoShowed = true;
                AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO);
            }else
            {
				menuController.SetBlackAntiClickWindow = false;
                menuController.notificationController.NoADSWindowShow(this, Scene.MainMenu);
            }
        } else
        {
			menuController.SetBlackAntiClickWindow = false;
            menuController.notificationController.NoConectionWindowShow(this, Scene.MainMenu);
        }
	}

	public void WatchVideo()
	{ 
		menuController.SetBlackAntiClickWindow = true;
		StartWatchVideo();
		// The overlay is cleared as soon as StartWatchVideo returns, whichever branch it took.
		menuController.SetBlackAntiClickWindow = false;
	}

	private void HandleShowResult()
	{
		_videoShowed = false;
		menuController.SetBlackAntiClickWindow = false;
		
		menuController.GoogleAnalytics().LogEvent(new EventHitBuilder ()
		                                         .SetEventCategory ("Energy")
		                                         .SetEventAction ("Restored")
		                                         .SetEventLabel ("Ads"));
		menuController.GoogleAnalytics().LogEvent(new EventHitBuilder ()
		                                         .SetEventCategory ("Ads")
		                                         .SetEventAction ("Used")
		                                         .SetEventLabel ("EnergyRestore"));
		// Ad rewards go through RestoreEnergy, while spent charges go through RestoreFullEnergy.
		PlayerData.Instance.RestoreEnergy();
		CheckNextActionAfterRestore();
		menuController.EnergyStatus = menuController.EnergyStatus;
	}
	
	private void CheckNextActionAfterRestore()
	{
		
		if (PlayerData.Instance.IsNeedToStartGameAfterPopUp)
		{
			// The flag is cleared before loading the Interim scene so the start request is
			// consumed once.
			PlayerData.Instance.IsNeedToStartGameAfterPopUp = false;
			UnityEngine.SceneManagement.SceneManager.LoadScene("Interim");
		} else
		{
			Close();
		}
	}

	public override void ShowAnim()
	{
		_showAnim.Play();
	}

	public void FirstShow()
	{
		if (!PlayerData.Instance.EnergyTutorialShowed)
		{
			if (PlayerData.Instance.EnergyRestore <= 0)
			{
				PlayerData.Instance.AddEnergyRestore(1);
                acornCountText.text = PlayerData.Instance.GetLocalization("259") + " " + PlayerData.Instance.EnergyRestore.ToString();
			}
			// Closing this tutorial notification lowers the button again and marks the tutorial
			// done.
			menuController.notificationController.CreateNotificationWindow(() => {
				CloseFirstPartTutorial();
				TutorialComplite();
            },null, null).SetBackground(new Vector3(0,2.5f,0), new Vector3(1.3f, 0.9f)).
				HideTitle().HideImage().SetText(PlayerData.Instance.GetLocalization("148"), new Vector3(0, 2.5f, 0), new Vector3(0.6f, 0.6f, 0.6f), TextAnchor.MiddleCenter).ShowWindow(true);
			_backShine.SetActive(true);
			// The shine sits under the restore button, and sorting orders 30, 31 and 32 draw the
			// button above it and its icon and texts above the button.
			_backShine.transform.position = _restoreButton.transform.position;
			_backShine.GetComponent<tk2dSprite>().SortingOrder = 30;
			_restoreButton.SortingOrder = 31;
			_restoreButtonEnergyIcon.SortingOrder = 32;
			_restoreButtonCountText.SortingOrder = 32;
			_restoreButtonText.SortingOrder = 32;
		}
	}

	private void CloseFirstPartTutorial()
	{
		// The button moves 12 units along z and all its parts drop to sorting order 11, leaving
		// the tutorial layering.
		_restoreButton.transform.position += Vector3.forward*12;
		_restoreButton.SortingOrder = 11;
		_restoreButtonEnergyIcon.SortingOrder = 11;
		_restoreButtonCountText.SortingOrder = 11;
		_restoreButtonText.SortingOrder = 11;
	}

	private void ToStore()
	{
		SoundManager.PlaySFX("ButtonClick" , false);
		menuController.storeCoinsMenu = false;
		menuController.NextMenu(MenuType.store);
	}


	private void TutorialComplite()
	{
		_backShine.SetActive(false);
		PlayerData.Instance.EnergyTutorialShowed = true;
		Close();
	}
}
