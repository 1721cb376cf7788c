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

    /// <summary>What a restart does to the player's data: the next read builds it again from the prefs.</summary>
    protected static void NewPlayerData() =>
        typeof(PlayerData).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
}
