using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty engine with empty prefs: the engine stand-in is one static world.</summary>
public abstract class EngineTest
{
    protected EngineTest()
    {
        Engine.Reset();
        UnityEngine.Random.InitState(1);
        PlayerPrefs.UseFile(null);
        PlayerPrefs.DeleteAll();
        NewPlayerData();
    }

    /// <summary>What the game printed since the test began: logs, texts shown, objects shown and hidden.</summary>
    protected readonly System.Collections.Generic.List<string> Printed = new System.Collections.Generic.List<string>();

    /// <summary>Starts the scene as the host does, with the host's scene lists, and records what is printed.</summary>
    protected void Start(string scene)
    {
        Engine.Output = Printed.Add;
        Scenes.Install();
        Engine.LoadScene(scene);
    }

    protected static void Send(string target, string method, string arg = null) => Scenes.Send(target, method, arg);

    protected bool Shows(string line) => Printed.Exists(l => l.Contains(line));

    /// <summary>Opens the menu; a first start shows the day's reward over it, which is taken first.</summary>
    protected void OpenMenu(bool takeDailyReward = true)
    {
        Start("MainMenu");
        Engine.RunFrames(10);
        if (takeDailyReward) Send("DailyRewards", "Claim");
        Engine.RunFrames(10);
        // A first start's free lottery tickets are announced over the menu: the notice is closed.
        Send("NotificationWindow", "Close");
        Engine.RunFrames(30);
    }

    /// <summary>The menu's level unlock cheat, then the story map's level button, as a player opens a level.</summary>
    protected void PlayUnlockedLevel(int level)
    {
        Start("MainMenu");
        Engine.RunFrames(10);
        Send("DailyRewards", "Claim");
        Send("CheatsMainMenu", "UnlockLvls");
        Engine.RunFrames(30);
        Send("MainMenu", "StoryPlayButton");
        Send("_levelViews[" + (level - 1) + "]", "PlayLevel");
        // Once a won level has opened the boosters, a level button leads to the booster page first.
        Send("BoosterPage", "Play");
        Engine.RunFrames(400);
        Send("NotificationWindow", "Close");
        // The in-game cheat menu's heal keeps the creature standing through the level's fire.
        Send("CheatsInGame", "AddHeals");
    }

    /// <summary>The booster page's play, then the level's opening notice and the tutorial that pops up, closed.</summary>
    protected void PlayFromBoosterPage()
    {
        Send("BoosterPage", "Play");
        Engine.RunFrames(400);
        Send("NotificationWindow", "Close");
        Engine.RunFrames(200);
        if (UnityEngine.Object.FindObjectOfType<TutorialPopupController>().CurrentPopup != null) InputQueue.Key(KeyCode.Escape);
        Engine.RunFrames(2);
    }

    /// <summary>
    /// Taps each live hostile unit where it stands (a civilian is spared), as a player taps what
    /// comes, but for those it spares; a dialogue or popup that holds the game is read on first.
    /// </summary>
    protected void TapRound(System.Func<UnitControl, bool> spare = null)
    {
        for (int i = 0; i < 20 && Time.timeScale == 0f; i++)
        {
            Send("NotificationWindow", "Ok");
            if (Time.timeScale == 0f) InputQueue.Key(KeyCode.Escape);
            Engine.RunFrames(2);
        }
        foreach (UnitControl unit in UnityEngine.Object.FindObjectsOfType<UnitControl>().Where(u => u.IsAlive && u.EnemyType != EnemyType.Civilian && u.gameObject.activeInHierarchy && (spare == null || !spare(u))))
        {
            Vector3 at = Camera.main.WorldToScreenPoint(unit.transform.position);
            InputQueue.Tap(new Vector2(at.x, at.y));
            Engine.RunFrames(2);
        }
        Engine.RunFrames(10);
    }

    /// <summary>What a restart does to the game's models (player data, boosters, prices ...) and to the handlers and objects its statics held: the next read builds the models again from the prefs.</summary>
    protected static void NewPlayerData()
    {
        foreach (System.Type type in typeof(PlayerData).Assembly.GetTypes())
            foreach (System.Reflection.FieldInfo f in type.GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
                if (!f.IsInitOnly && !f.IsLiteral && (f.FieldType == type && f.Name.TrimStart('_').ToLowerInvariant() == "instance"
                    || typeof(System.Delegate).IsAssignableFrom(f.FieldType) || typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)))
                {
                    f.SetValue(null, null);
                    // EnvironmentData keys its lazy creation on a flag of its own.
                    type.GetField("isNull", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)?.SetValue(null, true);
                }
    }
}
