using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// End-of-round screen. A story win shows the stars earned and the coins granted and offers the
/// next level; a survival or time run shows its coins, kills and wave instead.
/// </summary>
public class WinScreen : BaseInGameScreen
{
    public static WinScreen Instance { get; private set; }

    /// <summary>
    /// The share button; NotificationWindow logs it when a share has been rewarded.
    /// </summary>
    public GameObject share;

    public GameObject[] stars;
    public GameObject starsHolder;
    public GameObject nextButton;
    public GameObject survivalResults;

    public tk2dTextMesh coinsText;
    public tk2dTextMesh killedText;
    public tk2dTextMesh waveText;
    public tk2dTextMesh superKillsText;
    public tk2dTextMesh comboKillsText;

    [SerializeField] private Animation _screenAnim;

    protected Animation _showAnim
    {
        get { return _screenAnim; }
    }

    private void Awake()
    {
        Instance = this;
    }

    protected override void ShowAnim()
    {
        _showAnim.Play();
    }

    public override void Open()
    {
        Instance = this;
        gameObject.SetActive(true);
        UIManager.Instance.SetUnityUIActive(false);
        UIManager.Instance.CurrentOpenedWindow = this;
        ShowAnim();
    }

    /// <summary>
    /// A passed story level: starCount of the stars are lit, and Next is offered when the level
    /// after this one is open.
    /// </summary>
    public void Show(int starCount, int coins, int killed)
    {
        Open();
        starsHolder.SetActive(true);
        survivalResults.SetActive(false);
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < starCount);
        }
        coinsText.text = coins.ToString();
        killedText.text = killed.ToString();
        nextButton.SetActive(NextLevel() != null);
        Debug.Log("Win: level " + PlayerData.Instance.CurrentLevel.LevelNumber + ", stars " + starCount + ", coins " + coins);
    }

    /// <summary>
    /// The result of a survival or time run.
    /// </summary>
    public void ShowSurvival(int coins, int killed, int wave, int killedWithSuper, int killedWithCombo)
    {
        Open();
        starsHolder.SetActive(false);
        nextButton.SetActive(false);
        survivalResults.SetActive(true);
        coinsText.text = coins.ToString();
        killedText.text = killed.ToString();
        waveText.text = wave.ToString();
        superKillsText.text = killedWithSuper.ToString();
        comboKillsText.text = killedWithCombo.ToString();
        Debug.Log("Result: wave " + wave + ", kills " + killed + ", coins " + coins);
    }

    /// <summary>
    /// Plays the following story level, through the loading scene as the level menu does; without
    /// energy it goes back to the main menu.
    /// </summary>
    public void Next()
    {
        SoundManager.PlaySFX("ButtonClick");
        LevelModel next = NextLevel();
        if (next == null || PlayerData.Instance.Energy <= 0)
        {
            MainMenu();
            return;
        }
        PlayerData.Instance.CurrentLevel = next;
        PlayerData.Instance.CurrentLevelText = next.LevelNumber.ToString();
        SceneManager.LoadScene("Interim");
    }

    public void Restart()
    {
        SoundManager.PlaySFX("ButtonClick");
        PlayerData.Instance.CurrenFirstMainMenu = FirstLoadMenu.Replay;
        SceneManager.LoadScene("MainMenu");
    }

    public void MainMenu()
    {
        SoundManager.PlaySFX("ButtonClick");
        PlayerData.Instance.CurrenFirstMainMenu = FirstLoadMenu.MainMenu;
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// Leaving the result closes the round and goes to the main menu.
    /// </summary>
    public override void Close()
    {
        MainMenu();
    }

    /// <summary>
    /// The open story level after the current one, or null in the other modes, after the last
    /// level, or while the next one is still locked.
    /// </summary>
    private LevelModel NextLevel()
    {
        if (PlayerData.Instance.CurrentGameMode != GameModeType.StoryMode || PlayerData.Instance.CurrentLevel == null)
        {
            return null;
        }
        LevelModel[] levels = PlayerData.Instance.GetCurrentLevels();
        // LevelNumber counts from 1, so as an index it names the level after it.
        int index = PlayerData.Instance.CurrentLevel.LevelNumber;
        if (index >= levels.Length || !levels[index].IsOpen)
        {
            return null;
        }
        return levels[index];
    }
}
