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
    }
}
