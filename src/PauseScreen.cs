/*
 * Pause menu that loads the saved sound, parallax and vibration choices into its toggles on Start,
 * and whose toggle handlers apply each choice and write it back through ObscuredPrefs. Open
 * refuses while the round is finished or time is already stopped; otherwise it pauses through
 * UIManager and registers itself as the open window, and Play reverses that. Restart and MainMenu
 * both spend one energy and load the MainMenu scene, differing in which first menu PlayerData is
 * told to show. Close clears the chance-up booster count and then takes the MainMenu path.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseScreen : BaseInGameScreen
{
    [SerializeField] private tk2dUIToggleButton _sound;
    [SerializeField] private tk2dUIToggleButton _paralax;
    [SerializeField] private tk2dUIToggleButton _vibration;
    
    [SerializeField] private Animation _screenAnim;

    protected Animation _showAnim{get{ return _screenAnim; } }
    protected override void ShowAnim()
    {
    }

    private void Start()
    {
        
        // Only the stored values 0 and 1 change the toggle; any other stored value leaves its
        // inspector state as it is.
        if (ObscuredPrefs.GetInt("soundSettings") == 0)
        {
            _sound.IsOn = false;
        }
        if (ObscuredPrefs.GetInt("soundSettings") == 1)
        {
            _sound.IsOn = true;
        }
        if (ObscuredPrefs.GetInt("parallaxSettings") == 0)
        {
            _paralax.IsOn = false;
        }
        if (ObscuredPrefs.GetInt("parallaxSettings") == 1)
        {
            _paralax.IsOn = true;
        }
        // The saved flag feeds both the static Vibration switch and the toggle in one chained
        // assignment.
        _vibration.IsOn = Vibration.VibrationOn = ObscuredPrefs.GetBool("VibrationSettings");
    }

    public override void Open()
    {
        // Opening is skipped while time is stopped, for example while a Popup whose Show set
        // timeScale to 0 is up.
        if (UIManager.Instance.gameController.roundFinished || Time.timeScale == 0)
        {
            return;
        }
        gameObject.SetActive(true);
        UIManager.Instance.Pause();
        UIManager.Instance.CurrentOpenedWindow = this;
    }

    public void Play()
    {
        SoundManager.PlaySFX("ButtonClick");
        UIManager.Instance.CurrentOpenedWindow = null;
        UIManager.Instance.UnPause();
        gameObject.SetActive(false);
    }

    public void Restart()
    {
        PlayerData.Instance.isPlayInFirstLvl = true;
        SoundManager.PlaySFX("ButtonClick");
        BoostersModel.Instance.GetBoosterData(Booster.BoostersChanceUp).CurentBoosterCount = 0;
        // Players who have died at least once but not yet seen the coins tutorial return to the
        // main menu; everyone else gets the replay entry.
        if (!PlayerData.Instance.IsCoinsTutorialShowed && PlayerData.Instance.DeathCount > 0)
        {
            PlayerData.Instance.CurrenFirstMainMenu = FirstLoadMenu.MainMenu;
        }
        else
        {
            PlayerData.Instance.CurrenFirstMainMenu = FirstLoadMenu.Replay;
        }
         UIManager.Instance.UnPause();
        PlayerData.Instance.UseEnergy(1);
        SceneManager.LoadScene("MainMenu");
    }

    public void Help()
    {
        UIManager.Instance.tutorialScreen.HelpWindow();
    }

    public void MainMenu()
    {
        SoundManager.PlaySFX("ButtonClick");
        PlayerData.Instance.isPlayInFirstLvl = true;
        UIManager.Instance.gameController.ReCalculateBoosters();
        // Time is restored directly here because this path does not call UIManager.UnPause.
        Time.timeScale = 1;
        PlayerData.Instance.UseEnergy(1);
        PlayerData.Instance.CurrenFirstMainMenu = FirstLoadMenu.MainMenu;
        SceneManager.LoadScene("MainMenu");
        SoundManager.UnPause();
    }

    public void SoundToggleButton(tk2dUIToggleButton btn)
    {
        SoundManager.PlaySFX("ButtonClick");
        if (btn.IsOn)
        {
            SoundManager.Mute(false);
            ObscuredPrefs.SetInt("soundSettings",1);            
        }
        else
        {
            SoundManager.Mute(true);
            ObscuredPrefs.SetInt("soundSettings", 0);            
        }
    }


    public void Parallax(tk2dUIToggleButton btn)
    {
        SoundManager.PlaySFX("ButtonClick");
        // Only parallax components already in the scene are switched now; the saved setting is
        // what Start reads next time.
        parallax[] par = FindObjectsOfType<parallax>();
        if (btn.IsOn)
        {
            foreach (var item in par)
            {
                item.enabled = true;
            }
            ObscuredPrefs.SetInt("parallaxSettings", 1);            
        }
        else
        {
            foreach (var item in par)
            {
                item.enabled = false;
            }
            ObscuredPrefs.SetInt("parallaxSettings", 0);            
        }
    }


    public void VibrationSwitch(tk2dUIToggleButton btn)
    {
        SoundManager.PlaySFX("ButtonClick");
        Vibration.VibrationOn = btn.IsOn;
        ObscuredPrefs.SetBool("VibrationSettings", btn.IsOn);
    }

    public override void Close()
    {
        // The booster reset runs before MainMenu, so leaving through Close drops the chance-up
        // count as Restart does.
        BoostersModel.Instance.GetBoosterData(Booster.BoostersChanceUp).CurentBoosterCount = 0;
        MainMenu();
    }
}
