/*
 * Daily reward calendar menu: on open it builds a fixed 30-day reward list once, wraps the saved
 * progress into range and fills the cells for the current page. Arrows page through blocks of ten,
 * and claiming grants the reward at the saved progress, advances it, stores the next claim time
 * and returns to the main menu. Watching a rewarded video grants the same reward doubled: the ad
 * event only sets a flag, and Update performs the claim on its next run.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DailyRewards : MenuPage
{

	private int pageIndex; //index of current page
	private Animation _showAnim;
	/// <summary>
	/// Index i holds day i + 1; the count (30) also sets the number of pages, rewards.Count / 10 =
	/// 3.
	/// </summary>
	private List<Reward> rewards = new List<Reward>();
	public RewardCell[] cells = new RewardCell[5]; //each page contains 10 cells
	/// <summary>
	/// Set by HandleShowResult and consumed by Update, which then runs the doubled claim.
	/// </summary>
	private bool isNeedToClose;

	public GameObject claimButton;

	[SerializeField, Space]
	private GameObject _rightArrow;
	[SerializeField]
	private GameObject _leftArrow;

	private void Awake()
	{
		_showAnim = GetComponent<Animation>();
	}

	protected override void Open ()
	{
		// The list lives on this component, so it is built only on the first Open and the
		// localized day labels are captured at that moment.
		if (rewards.Count <= 0) {
			rewards.Add(new Reward (true, PlayerData.Instance.GetLocalization ("147") + " " + 1, WinTicketType.coins, 500));
			rewards.Add(new Reward (true, PlayerData.Instance.GetLocalization ("147") + " " + 2, WinTicketType.energy, 2));
			rewards.Add(new Reward (true, PlayerData.Instance.GetLocalization ("147") + " " + 3, WinTicketType.coins, 2000));
			rewards.Add(new Reward (true, PlayerData.Instance.GetLocalization ("147") + " " + 4, WinTicketType.energy, 4));
			rewards.Add(new Reward (true, PlayerData.Instance.GetLocalization ("147") + " " + 5, WinTicketType.coins, 6000));
			rewards.Add(new Reward (true, PlayerData.Instance.GetLocalization ("147") + " " + 6, WinTicketType.energy, 6));
			rewards.Add(new Reward (true, PlayerData.Instance.GetLocalization ("147") + " " + 7, WinTicketType.coins, 8000));
			rewards.Add(new Reward (true, PlayerData.Instance.GetLocalization ("147") + " " + 8, WinTicketType.energy, 8));
			rewards.Add(new Reward (true, PlayerData.Instance.GetLocalization ("147") + " " + 9, WinTicketType.coins, 20000));
			rewards.Add(new Reward (true, PlayerData.Instance.GetLocalization ("147") + " " + 10, WinTicketType.energy, 10));
			rewards.Add(new Reward (true, PlayerData.Instance.GetLocalization ("147") + " " + 11, WinTicketType.coins, 12000));
			rewards.Add(new Reward (true, PlayerData.Instance.GetLocalization ("147") + " " + 12, WinTicketType.energy, 3));
			rewards.Add(new Reward (true, PlayerData.Instance.GetLocalization ("147") + " " + 13, WinTicketType.coins, 14000));
			rewards.Add(new Reward (true, PlayerData.Instance.GetLocalization ("147") + " " + 14, WinTicketType.energy, 5));
			rewards.Add(new Reward (true, PlayerData.Instance.GetLocalization ("147") + " " + 15, WinTicketType.coins, 16000));
			rewards.Add(new Reward (true, PlayerData.Instance.GetLocalization ("147") + " " + 16, WinTicketType.energy, 7));
			rewards.Add(new Reward (true, PlayerData.Instance.GetLocalization ("147") + " " + 17, WinTicketType.coins, 18000));
			rewards.Add(new Reward (true, PlayerData.Instance.GetLocalization ("147") + " " + 18, WinTicketType.energy, 9));
			rewards.Add(new Reward (true, PlayerData.Instance.GetLocalization ("147") + " " + 19, WinTicketType.coins, 40000));
			rewards.Add(new Reward (true, PlayerData.Instance.GetLocalization ("147") + " " + 20, WinTicketType.energy, 11));
			rewards.Add(new Reward (true, PlayerData.Instance.GetLocalization ("147") + " " + 21, WinTicketType.coins, 22000));
			rewards.Add(new Reward (true, PlayerData.Instance.GetLocalization ("147") + " " + 22, WinTicketType.energy, 4));
			rewards.Add(new Reward (true, PlayerData.Instance.GetLocalization ("147") + " " + 23, WinTicketType.coins, 24000));
			rewards.Add(new Reward (true, PlayerData.Instance.GetLocalization ("147") + " " + 24, WinTicketType.energy, 6));
			rewards.Add(new Reward (true, PlayerData.Instance.GetLocalization ("147") + " " + 25, WinTicketType.coins, 26000));
			rewards.Add(new Reward (true, PlayerData.Instance.GetLocalization ("147") + " " + 26, WinTicketType.energy, 8));
			rewards.Add(new Reward (true, PlayerData.Instance.GetLocalization ("147") + " " + 27, WinTicketType.coins, 28000));
			rewards.Add(new Reward (true, PlayerData.Instance.GetLocalization ("147") + " " + 28, WinTicketType.energy, 10));
			rewards.Add(new Reward (true, PlayerData.Instance.GetLocalization ("147") + " " + 29, WinTicketType.coins, 100000));
			rewards.Add(new Reward (true, PlayerData.Instance.GetLocalization ("147") + " " + 30, WinTicketType.energy, 25));
		}
		// Added on each Open and removed in OnDisable; the two must stay paired or
		// HandleShowResult would run more than once per ad.
		AppodealWorker.Instance.rewardedVideoEvent += HandleShowResult;

		//Open anim
		ShowAnim ();
		//if player has come to visit more than the number of rewards, take the remainder
		PlayerData.Instance.DailyRewardsProgress %= rewards.Count;
		// pageIndex is not reset here, so the menu reopens on the page last viewed.
		UpdateView(pageIndex);
	}

	private void Update()
	{
		// The flag is cleared before claiming so one ad result leads to exactly one doubled claim.
		if (isNeedToClose) {
			isNeedToClose = false;
			DoubleClaim();
		}
	}

	//Use this method to go to the next page
	//It erases content on the page and set the new Reward to them
	private void UpdateView(int index)
	{
		// j is the cell slot (0..9) and i the absolute reward index; page 1, for example, maps
		// rewards 10..19 onto slots 0..9.
		int j = 0;
		Debug.LogError("current daily reward index" + index);
		for (int i = index * 10; i < index * 10 + 10; i++) {
			Debug.Log ("PageIndex = " + pageIndex);
			Debug.Log ("rewardprogres =" + PlayerData.Instance.DailyRewardsProgress);
			bool isAvailible = false; // boolean  which show current reward we can  take 
			// A cell is marked available only at the saved progress index, and only once the
			// stored next-claim time (claim time plus 23 hours) has passed.
			if (i == PlayerData.Instance.DailyRewardsProgress && PlayerData.Instance.DailyRewardLastClaimDate < AppTimer.AppDateTime) {
				isAvailible = true;
				Debug.Log ("Counter = " + i);
			}
			bool noMoney = false; //boolean which show we need reward full , or it is free to take
			// True for the current and later days, false for days already claimed; with progress
			// 3, indices 0..2 get false and 3 onward get true.
			if (i > PlayerData.Instance.DailyRewardsProgress - 1) {
				noMoney = true;
			}
			cells [j].SetReward (rewards [i], isAvailible, noMoney);
			j++;
		}
		CheckArrowsVisability(index); // if there are no more reward to take , stop going to next page
	}

	private void CheckArrowsVisability(int index)
	{
		// With 30 rewards the pages are 0..2: page 0 shows only the right arrow, page 2 only the
		// left, page 1 both.
		if (index == 0) {
			SetRightArrow (true);
			SetLeftArrow (false);
		} else if (index == rewards.Count/10 - 1) {
			SetRightArrow (false);
			SetLeftArrow (true);
		} else {
			SetRightArrow (true);
			SetLeftArrow (true);
		}
	}

	private void SetLeftArrow(bool active)
	{
		_leftArrow.SetActive (active);
	}

	private void SetRightArrow(bool active)
	{
		_rightArrow.SetActive (active);
	}

	private void Left()
	{
		SoundManager.PlaySFX("ButtonClick" , false);
		if (pageIndex > 0) {
			pageIndex--;
			UpdateView (pageIndex);
		}
	}

	private void Right()
	{
		SoundManager.PlaySFX("ButtonClick" , false);
		// The last page is rewards.Count / 10 - 1, which is 2 for 30 rewards, so Right stops
		// there.
		if (pageIndex < rewards.Count/10 - 1) {
			pageIndex++;
			Debug.Log ("PageIndex = " + pageIndex);
			UpdateView (pageIndex);
		}
	}

	private void Claim()
	{
		GetReward (1);
	}

	private void OnDisable()
	{
		AppodealWorker.Instance.rewardedVideoEvent -= HandleShowResult;
	}

	private void DoubleClaim()
	{
		GetReward(2);
	}

	private void GetReward(int multiplier)
	{
		// Claims the reward at the saved progress, not at the page being viewed; a multiplier of 2
		// turns the day 3 reward of 2000 coins into 4000.
		rewards[PlayerData.Instance.DailyRewardsProgress].Claim(multiplier);
		menuController.DeleteCurrentMenu();
		menuController.NextMenu(MenuType.mainMenu);
		// Progress can reach rewards.Count here; the modulo in Open wraps it back to 0.
		PlayerData.Instance.DailyRewardsProgress++;
		// Stored as the earliest time the next reward may be claimed, which UpdateView compares
		// with AppTimer.AppDateTime.
		PlayerData.Instance.DailyRewardLastClaimDate = AppTimer.AppDateTime.AddHours (23);
		if (PlayerData.Instance.PushNotificationOn) {
			// The reminder notification is scheduled for that same next-claim time.
			PlayerData.Instance.server.GetComponent<Notifications> ().SetDailyRewardNotification (PlayerData.Instance.DailyRewardLastClaimDate);
		}
		menuController.WindowsQueue ();
	}

	private void StartWatchVideo()
	{
        SoundManager.PlaySFX("ButtonClick" , false);
        // Offline, or with no video loaded, the anti-click overlay set by WatchVideo is cleared
        // and an explanatory window opens instead of the ad.
        if ( !PlayerData.Instance.WorkOffline)
        {
            if (AppodealAds.Unity.Api.Appodeal.isLoaded(AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO))
            {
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

	private void WatchVideo()
	{
		menuController.SetBlackAntiClickWindow = true;
		StartWatchVideo();
	}

	private void HandleShowResult()
	{
		// The claim itself is deferred to Update through isNeedToClose.
		menuController.SetBlackAntiClickWindow = false;
		isNeedToClose = true;
	}

	public override void ShowAnim()
	{
		_showAnim.Play ();
	}
}
