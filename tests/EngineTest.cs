using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty engine with empty prefs: the engine stand-in is one static world.</summary>
public abstract class EngineTest
{
    protected EngineTest()
    {
        Engine.Reset();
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

    /// <summary>What a restart does to the player's data: the next read builds it again from the prefs.</summary>
    protected static void NewPlayerData() =>
        typeof(PlayerData).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
}
