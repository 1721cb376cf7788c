/*
 * A settings menu page that shows and toggles sound, parallax, push notifications and vibration,
 * showing each state as a pair of on/off objects or a red contour. Sound, parallax and vibration
 * are kept in ObscuredPrefs, while push notifications are a PlayerData flag. Open redraws every
 * indicator from stored values and then plays the show animation, and Update checks the Facebook
 * login state every frame to choose the login or logout button. NoobProfile and ProProfile wipe
 * all prefs and reset player and booster data; ProProfile also skips tutorials and unlocks
 * boosters and levels. Both then reload MainMenu.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;


public class SettingsPage : MenuPage
{
	public tk2dSprite lang;

	public GameObject soundButtonOn;
	public GameObject soundButtonOff;

	public GameObject parallaxOn;
	public GameObject parallaxOff;

	public GameObject PushNotificationOn;
	public GameObject PushNotificationOff;

	public GameObject fbLogIn;
	public GameObject fbLogOut;
	
	[SerializeField]
	GameObject _vibrationRedCountur;

	/// <summary>
	/// Set in Awake, so ShowAnim depends on Awake having run first.
	/// </summary>
	Animation _showAnim;

	private void Awake()
	{
		_showAnim = gameObject.GetComponent<Animation>();
	}

	public override void ShowAnim()
	{
		_showAnim.Play();
	}

	protected override void Open()
	{
		// The views are refreshed before the animation starts, so the page appears already showing
		// the stored states.
		UpdateViews();
		ShowAnim();
		
	}

	public void LogIn()
	{
		menuController.FacebookButton();
	}

	public void LogOut()
	{
		menuController.FacebookLogout();
		SceneManager.LoadScene("MainMenu");
	}

	private void Update()
	{
		// This is polled every frame rather than set on login events, so the buttons follow a
		// login that finishes while the page is open.
		if (FacebookManager.Instance.IsPlayerLogIn() )
				{
					fbLogIn.gameObject.SetActive(false);
					fbLogOut.gameObject.SetActive(true);
				}

				else 
				{
					fbLogIn.gameObject.SetActive(true);

					fbLogOut.gameObject.SetActive(false);
				}
	}

	void UpdateViews()
	{
		// Only the values 0 and 1 are handled; any other stored value leaves both sound objects as
		// they were.
		if (ObscuredPrefs.GetInt("soundSettings")==0)
		{
			soundButtonOff.SetActive(true);
			soundButtonOn.SetActive(false);
		}
		if (ObscuredPrefs.GetInt("soundSettings") == 1)
		{
			soundButtonOff.SetActive(false);
			soundButtonOn.SetActive(true);
		}

		if (ObscuredPrefs.GetInt("parallaxSettings") == 0)
		{
			parallaxOff.SetActive(true);
			parallaxOn.SetActive(false);
		}
		if (ObscuredPrefs.GetInt("parallaxSettings") == 1)
		{
			parallaxOn.SetActive(true);
			parallaxOff.SetActive(false);
		}

		{
			if (PlayerData.Instance.PushNotificationOn)
			{
				PushNotificationOn.SetActive(true);
				PushNotificationOff.SetActive(false);
			}
			
			if (!PlayerData.Instance.PushNotificationOn)
			{
				PushNotificationOn.SetActive(false);
				PushNotificationOff.SetActive(true);
			}
		}

		// The red contour is shown while vibration is off.
		_vibrationRedCountur.SetActive(!ObscuredPrefs.GetBool("VibrationSettings"));

		// The sprite is looked up by the name that ToString gives for the current Language value.
		lang.SetSprite(PlayerData.Instance.Language.ToString());
	}

	public void NoobProfile()
	{
		SoundManager.PlaySFX("ButtonClick");
		// This wipes every stored pref, including the sound, parallax and vibration settings this
		// page reads.
		ObscuredPrefs.DeleteAll();
		BoostersModel.Instance.ResetBoosterModel();
		PlayerData.Instance.ResetPlayerData();
		PlayerData.Instance.FirsLoad = false;
		SetGetWorkWhithServerData.SetPlayerDataFromLocalDataPC();
		SceneManager.LoadScene("MainMenu");
	}

	public void ProProfile()
	{
		SoundManager.PlaySFX("ButtonClick");
		ObscuredPrefs.DeleteAll();
		BoostersModel.Instance.ResetBoosterModel();
		PlayerData.Instance.ResetPlayerData();
		PlayerData.Instance.FirsLoad = false;
		PlayerData.Instance.SkipTutorials = true;
		ObscuredPrefs.SetBool("FirstLaunch", true);
		ObscuredPrefs.SetBool("SurvivalUnlockMenuShowed", true);
		UnlockBoosters(10);
		PlayerData.SurvivalLvlIsUnlock = true;
		menuController.CheatAllLVls();
		PlayerData.Instance.ResetPlayerData();
		SetGetWorkWhithServerData.SetPlayerDataFromLocalDataPC();
		SceneManager.LoadScene("MainMenu");
	}

	public void UnlockBoosters(int UnlockedBoosterMax)
	{
		BoostersModel.Instance.BoostersIsOpen = true;
		// Boosters whose LvlToUnlock is below 99 and still locked are unlocked. For example, a
		// booster with level 5 is unlocked, while one with level 120 is left alone. The three
		// kinds listed below are always skipped.
		long LvlMax = 99;
		// Only fields of the BoosterData objects change and the dictionary itself is untouched, so
		// the loop is not disturbed.
		foreach (KeyValuePair<Booster, BoosterData> entry in BoostersModel.Instance.BoosterDatas)
		{
			if (entry.Key == Booster.BoostersChanceUp || 
				entry.Key == Booster.TrindunAngry || 
				entry.Key == Booster.TrindunTeleport)
			{
				continue;
			}
			if ((long)(ulong)entry.Value.LvlToUnlock< LvlMax && entry.Value.IsUnlock == false)
				{

					entry.Value.IsUnlock = true;
					entry.Value.FirstTimeInfoShowed = true;
					// Unlocked boosters start full, at their current maximum count.
					entry.Value.CurentBoosterCount = entry.Value.CurrentMaxBoosterCount;

				}
			
		}
	}





	public void Credits()
	{
		SoundManager.PlaySFX("ButtonClick");
		  menuController.NextMenu(MenuType.credits);
	}

	public void Lang()
	{
		SoundManager.PlaySFX("ButtonClick");
		{
		  menuController.NextMenu(MenuType.languageSwitcher);
			
		}
	}

	public void Tips()
	{
		SoundManager.PlaySFX("ButtonClick");
		  menuController.NextMenu(MenuType.tips);
	}

	public void Sound()
	{
		SoundManager.PlaySFX("ButtonClick");
        // Mute is called first and the muted state is read back afterwards, so the icons and
        // soundSettings follow SoundManager's actual state.
        SoundManager.Mute();
		
		if (SoundManager.IsMusicMuted() == true)
		{
			soundButtonOff.SetActive(true);
			soundButtonOn.SetActive(false);
			ObscuredPrefs.SetInt("soundSettings", 0);
			ObscuredPrefs.Save();
		}
		else
		{
			soundButtonOff.SetActive(false);
			soundButtonOn.SetActive(true);
			ObscuredPrefs.SetInt("soundSettings", 1);
			ObscuredPrefs.Save();
		}
	}

	
	public void PushNotification()
	{
		SoundManager.PlaySFX("ButtonClick");
		
		{
			 // This setting lives on PlayerData, not in ObscuredPrefs like the others.
			 if (PlayerData.Instance.PushNotificationOn)
			 {
			 	PushNotificationOn.SetActive(false);
			 	PushNotificationOff.SetActive(true);
			 	PlayerData.Instance.PushNotificationOn = false;
			 	Debug.Log(PlayerData.Instance.PushNotificationOn);
			 }
			 else
			 {
			 	PushNotificationOn.SetActive(true);
			 	PushNotificationOff.SetActive(false);
			 	PlayerData.Instance.PushNotificationOn = true;
			 	Debug.Log(PlayerData.Instance.PushNotificationOn);
			 }
		}
	}

	public void Parallax()
	{
		SoundManager.PlaySFX("ButtonClick");
		Debug.Log("Parallax Settings Page toggle button");

		 // Any stored value other than 0 counts as on and switches to off. The new value is
		 // written without an explicit Save, unlike in Sound.
		 if (ObscuredPrefs.GetInt("parallaxSettings") == 0)
		 {
		 	parallaxOn.SetActive(true);
		 	parallaxOff.SetActive(false);
		 	foreach (parallax parallax in menuController.Parallaxs)
		 	{
		 		parallax.enabled = true;
		 	}
		 	ObscuredPrefs.SetInt("parallaxSettings", 1);


		 }

		else
		 {
		 	parallaxOff.SetActive(true);
		 	parallaxOn.SetActive(false);

		 	foreach (parallax parallax in menuController.Parallaxs)
		 	{
		 		parallax.enabled = false;
		 	}
		 	ObscuredPrefs.SetInt("parallaxSettings", 0);
		 }
	}


	public void VibrationSwitch()
	{
		SoundManager.PlaySFX("ButtonClick");
		// The stored bool is flipped, and the contour is then shown when the new value is false.
		ObscuredPrefs.SetBool("VibrationSettings", !ObscuredPrefs.GetBool("VibrationSettings"));
		_vibrationRedCountur.SetActive(!ObscuredPrefs.GetBool("VibrationSettings"));
	}
}
