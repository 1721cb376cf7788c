/*
 * Main menu debug actions that rewrite saved progress through PlayerData, BoostersModel and
 * ObscuredPrefs. _playerData is only assigned in Start, so handlers must not run before it. The
 * Profile methods wipe all prefs, rebuild a preset save step by step, and end by reloading the
 * MainMenu scene, which happens inside UnlockLvls or ClearSave.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CheatsMainMenu : MonoBehaviour
{
	[SerializeField]
	GameObject _cheatMenu;

	[SerializeField]
	MenuController _menuController;

	PlayerData _playerData;

	private void Start()
	{
		_playerData = PlayerData.Instance;
	}

#region windows
	public void ShowCheatsMenu()
	{
		_cheatMenu.SetActive(true);
	}

	public void CloseCheatsMenu()
	{
		_cheatMenu.SetActive(false);
	}

#endregion

#region MenuSettings
	public void UnlockLvls()
	{
		_menuController.CheatAllLVls();
		
		_playerData.ResetPlayerData();

		SceneManager.LoadScene("MainMenu");
	}

	public void BoostersMax()
	{
		// Covers the eight boosters before HealsUp. The count setter clamps to each booster's
		// CurrentMaxBoosterCount, so 99 becomes that cap, or 0 if none is set.
		BoostersModel.Instance.GetBoosterData(Booster.Nuclear).CurentBoosterCount = 99;
		BoostersModel.Instance.GetBoosterData(Booster.Fury).CurentBoosterCount = 99;
		BoostersModel.Instance.GetBoosterData(Booster.TrindunAngry).CurentBoosterCount = 99;
		BoostersModel.Instance.GetBoosterData(Booster.TrindunTeleport).CurentBoosterCount = 99;
		BoostersModel.Instance.GetBoosterData(Booster.Armor).CurentBoosterCount = 99;
		BoostersModel.Instance.GetBoosterData(Booster.BoostersChanceUp).CurentBoosterCount = 99;
		BoostersModel.Instance.GetBoosterData(Booster.Clock).CurentBoosterCount = 99;
		BoostersModel.Instance.GetBoosterData(Booster.Immortal).CurentBoosterCount = 99;
	}

	public void EnergyMax()
	{
		_playerData.Cheating = true;
		// Assigning EnergyStatus to itself only re-runs its setter, now with Cheating on.
		_menuController.EnergyStatus = _menuController.EnergyStatus;
	}
	
	public void ClearSave()
	{
		// Prefs are wiped before the player data and booster resets, which then run against empty
		// storage.
		ObscuredPrefs.DeleteAll();

		_playerData.ResetPlayerData();
		_playerData.FirsLoad = false;

		BoostersModel.Instance.ResetBoosterModel();

		SceneManager.LoadScene("MainMenu");		
	}
#endregion
#region Boosters

	public void UnlockBoosters()
	{
		BoostersModel.Instance.BoostersIsOpen = true;

		int maxLvlToOpen = 99;

		foreach(var bd2 in BoostersModel.Instance.BoosterDatas)
		{
			// Only boosters that unlock below level 99 and are still locked are touched. Their
			// counts and caps stay as they were.
			if(bd2.Value.LvlToUnlock < maxLvlToOpen)
				if(!bd2.Value.IsUnlock)
				{
					bd2.Value.IsUnlock = true;
					bd2.Value.FirstTimeInfoShowed = true;
				}
		}
	}

	public void UnlockBoosters(int UnlockedBoosterMax)
	{
		BoostersModel.Instance.BoostersIsOpen = true;

		foreach(var bd2 in BoostersModel.Instance.BoosterDatas)
		{
			bd2.Value.IsUnlock = true;
			bd2.Value.FirstTimeInfoShowed = true;
			// The cap becomes the smaller of MaxBoosterCount and the argument: a max of 10 with
			// 200 gives 10, and a max of 300 gives 200.
			if(bd2.Value.MaxBoosterCount <= UnlockedBoosterMax)
			{
				bd2.Value.CurrentMaxBoosterCount = bd2.Value.MaxBoosterCount;
			}
			else
			{
				bd2.Value.CurrentMaxBoosterCount = (uint)UnlockedBoosterMax;
			}
			
			// Must follow the cap assignment, since the count setter clamps to
			// CurrentMaxBoosterCount and would otherwise use the old cap.
			bd2.Value.CurentBoosterCount = bd2.Value.CurrentMaxBoosterCount;
		}
	}

	public void UnlockBoostersHalfOfMax()
	{
		BoostersModel.Instance.BoostersIsOpen = true;
		
		foreach(var bd2 in BoostersModel.Instance.BoosterDatas)
		{
			bd2.Value.IsUnlock = true;
			bd2.Value.FirstTimeInfoShowed = true;
			
			// Integer division: a max of 5 gives 2, and a max of 1 gives 0, leaving that booster
			// unlocked but with no charges.
			bd2.Value.CurrentMaxBoosterCount = bd2.Value.MaxBoosterCount/2;
			
			bd2.Value.CurentBoosterCount = bd2.Value.CurrentMaxBoosterCount;
		}
	}
	
	public void UnlockBoosterPage()
	{
		BoostersModel.Instance.BoostersIsOpen = true;
	}
#endregion
#region Logs

	public void DoShow()
	{
		Reporter report = GameObject.FindGameObjectWithTag("Reporter").GetComponent<Reporter>();
		report.doShow();
	}

#endregion
#region field

	public void AddCoins()
	{
		_playerData.Coins += 10000;
	}

	void AddCoins(int coins)
	{
		_playerData.Coins += coins;
	}

	public void ClearMoney()
	{
		_playerData.Coins = 0;
	}

#endregion
#region survival
	public void UnlockSurvival()
	{
		PlayerData.SurvivalLvlIsUnlock = true;
		PlayerData.SurvivalRandomLvlIsUnlock = true;
		PlayerData.SurvivalSpaceLvlIsUnlock = true;
		PlayerData.SurvivalWaterLvlIsUnlock = true;

		_menuController.NextMenu(MenuType.boosters, null);
		_menuController.NextMenu(MenuType.mainMenu, null);
	}
#endregion
#region skins
	private void UnlockSkins()
	{
		// Buys each of these four skins that the player does not own yet.
		var skinBag = new GoopaloSkin[] { GoopaloSkin.gycyl, GoopaloSkin.cowboy, GoopaloSkin.vysh, GoopaloSkin.china };
		
		foreach (var skin in skinBag)
		{
			if (!_playerData.SkinBought(skin))
				_playerData.BuySkin(skin);
		}
	}
#endregion
#region Profiles

	public void Profile1()
	{
		ObscuredPrefs.DeleteAll();
		
		_playerData.ResetPlayerData();
		_playerData.FirsLoad = false;
		_playerData.SkipTutorials = true;
		
		ObscuredPrefs.SetBool("FirstLaunch", true);
		ObscuredPrefs.SetBool("SurvivalUnlockMenuShowed", true);
		_playerData.FirstTimeOfferShown = true;
		
		UnlockSkins();
		
		// Runs before UnlockBoosters(200), which then unlocks and fills every booster of the reset
		// model.
		BoostersModel.Instance.ResetBoosterModel();
		
		_playerData.Coins = 100000;
		
		UnlockSurvival();
		
		UnlockBoosters(200);
		
		_playerData.GoopaloHealth = 10;
		
		// Runs last: it resets player data once more and reloads the MainMenu scene.
		UnlockLvls();
	}

	public void Profile2()
	{
		ObscuredPrefs.DeleteAll();
		
		_playerData.ResetPlayerData();
		_playerData.FirsLoad = false;
		_playerData.SkipTutorials = true;
		
		ObscuredPrefs.SetBool("FirstLaunch", true);
		ObscuredPrefs.SetBool("SurvivalUnlockMenuShowed", true);
		_playerData.FirstTimeOfferShown = true;

		UnlockSkins();
		
		BoostersModel.Instance.ResetBoosterModel();
		
		_playerData.Coins = 5000;
		
		UnlockSurvival();
		
		UnlockBoostersHalfOfMax();
		
		_playerData.GoopaloHealth = 5;
		
		UnlockLvls();
	}

	public void Profile3()
	{
		ClearSave();

		// SceneManager.LoadScene inside ClearSave finishes on the next frame, so this flag is
		// still written in the current one.
		_playerData.FirstTimeOfferShown = true;
	}

#endregion
}
