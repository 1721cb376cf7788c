/*
 * Drives a three-second countdown frame by frame and checks the time left, its label and the
 * single completion callback.
 */
using UnityEngine;
using Xunit;

public class InGameTimerTests : EngineTest
{
    [Fact]
    public void CountdownTicksEachSecondOnItsLabelAndCompletesAtZero()
    {
        var go = new GameObject("timer");
        InGameTimer timer = go.AddComponent<InGameTimer>();
        tk2dTextMesh label = go.AddComponent<tk2dTextMesh>();
        bool completed = false;
        timer.Init(3f, label);
        timer.StartTimer(() => completed = true);

        Engine.RunFrames(61);
        Assert.Equal(2f, timer.Timer);
        Assert.Equal("2", label.text);
        Assert.False(completed);

        Engine.RunFrames(120);
        Assert.True(completed);
        Assert.Equal(0f, timer.Timer);

        // More frames after completion leave the timer at zero rather than taking it below.
        Engine.RunFrames(120);
        Assert.Equal(0f, timer.Timer);
    }
}
