/*
 * Lists leaderboard prizes by place, opened from the leaderboard page whose page number chooses
 * daily or monthly mode. Open shows the matching panel, loads the reward list through
 * LeaderboardsRewards only when it is empty, and then fills each cell from that list in
 * UpdateView. The Daily and Monthly buttons only swap the mode, the button sprites and the two
 * localized time labels; they do not refill the cells.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeaderboardsRewardsInGame : BaseInGameScreen
{
	private List<StatisticUpdateLocale> statisticsToUpdate;

	public int myPage;

	public LeaderboardInGame leaderboardpage;

	public GameObject dailyRewards;

	public GameObject mounthRewards;

	public tk2dSprite dailyButtonSprite;

	public tk2dSprite monthlyButtonSprite;

	public tk2dTextMesh timeText;

	private const string onSpriteName = "CircleButtonFondLongYellow";

	private const string offSpriteName = "CircleButtonFondLong";

	public LeaderboardRewardsType currentRewards;

	[HideInInspector]
	public List<LbReward> lbRewardsInGame = new List<LbReward>();

	public LeaderboardsCellReward[] cells = new LeaderboardsCellReward[6];

	private string firstTimeSymbol = string.Empty;

	private string secondTimeSymbol = string.Empty;

	[SerializeField]
	private Animation _screenAnim;

	protected Animation _showAnim
	{
		get
		{
			return _screenAnim;
		}
	}

	protected override void ShowAnim()
	{
		_showAnim.Play();
	}

	public void OpenWindow()
	{
		Open();
	}

	public override void Open()
	{
		base.gameObject.SetActive(true);
		ShowAnim();
		// Unity UI is switched off 0.1 seconds after opening, after the show animation has
		// started.
		StartCoroutine(DisableUi());
		UIManager.Instance.CurrentOpenedWindow = this;
		myPage = leaderboardpage.page;
		// Page 1 means daily and page 2 means monthly; any other page leaves currentRewards and
		// the panels as they were.
		if (myPage == 1)
		{
			currentRewards = LeaderboardRewardsType.Daily;
			dailyRewards.SetActive(true);
			mounthRewards.SetActive(false);
			firstTimeSymbol = PlayerData.Instance.GetLocalization("261");
			secondTimeSymbol = PlayerData.Instance.GetLocalization("262");
		}
		if (myPage == 2)
		{
			currentRewards = LeaderboardRewardsType.Mounthly;
			dailyRewards.SetActive(false);
			mounthRewards.SetActive(true);
			firstTimeSymbol = PlayerData.Instance.GetLocalization("260");
			secondTimeSymbol = PlayerData.Instance.GetLocalization("261");
		}
		if (lbRewardsInGame.Count <= 0)
		{
			LeaderboardsRewards.Instance.RewardEditor(lbRewardsInGame);
		}
		dailyButtonSprite.SetSprite("CircleButtonFondLongYellow");
		monthlyButtonSprite.SetSprite("CircleButtonFondLong");
		UpdateView();
	}

	private IEnumerator DisableUi()
	{
		yield return new WaitForSeconds(0.1f);
		UIManager.Instance.SetUnityUIActive(false);
	}

	/// <summary>
	/// Cell i shows list entry i, so the list must hold at least cells.Length entries (six by
	/// default) or the indexing throws.
	/// </summary>
	private void UpdateView()
	{
		int cellIndex = 0;
		for (int i = 0; i < cells.Length; i++)
		{
			cells[cellIndex].SetReward(lbRewardsInGame[i]);
			cellIndex++;
		}
	}

	public void DailyButton()
	{
		// Pressing the mode that is already active does nothing.
		if (currentRewards != LeaderboardRewardsType.Daily)
		{
			currentRewards = LeaderboardRewardsType.Daily;
			dailyButtonSprite.SetSprite("CircleButtonFondLongYellow");
			monthlyButtonSprite.SetSprite("CircleButtonFondLong");
			firstTimeSymbol = PlayerData.Instance.GetLocalization("261");
			secondTimeSymbol = PlayerData.Instance.GetLocalization("262");
		}
	}

	public void MonthlyButton()
	{
		if (currentRewards != LeaderboardRewardsType.Mounthly)
		{
			currentRewards = LeaderboardRewardsType.Mounthly;
			dailyButtonSprite.SetSprite("CircleButtonFondLong");
			monthlyButtonSprite.SetSprite("CircleButtonFondLongYellow");
			firstTimeSymbol = PlayerData.Instance.GetLocalization("260");
			secondTimeSymbol = PlayerData.Instance.GetLocalization("261");
		}
	}

	private void Update()
	{
	}

	public void BackBtn()
	{
		SoundManager.PlaySFX("ButtonClick");
		// Only deactivates the object; it does not restore Unity UI or clear CurrentOpenedWindow.
		base.gameObject.SetActive(false);
	}

	public void ShowErrorMessage()
	{
		Debug.Log("Server_Error");
	}

	public override void Close()
	{
	}
}
