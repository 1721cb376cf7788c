/*
 * Checks that the health bar eases its progress value toward the share of health left over several
 * frames, and hides the bar once health reaches zero.
 */
using UnityEngine;
using Xunit;

public class HealsBarTests : EngineTest
{
    static HealsBar LoadBar()
    {
        Engine.SceneRoots = name => new[] { typeof(HealsBar) };
        Engine.LoadScene("unit");
        return Object.FindObjectOfType<HealsBar>();
    }

    [Fact]
    public void DamageTweensTheBarToWhatIsLeftAndHidesItWhenEmpty()
    {
        HealsBar bar = LoadBar();
        tk2dUIProgressBar progress = bar.GetComponentInChildren<tk2dUIProgressBar>();
        bar.Initialization(120);

        // 90 of 120 leaves 30, so 0.25, which is still under way after 6 frames and reached after
        // 16.
        bar.TakeDamage(90);
        Engine.RunFrames(6);
        Assert.NotEqual(0.25f, progress.Value, 3);
        Engine.RunFrames(10);
        Assert.Equal(0.25f, progress.Value, 3);
        Assert.True(progress.gameObject.activeSelf);

        bar.TakeDamage(30);
        Engine.RunFrames(30);
        Assert.Equal(0f, progress.Value);
        Assert.False(progress.gameObject.activeSelf);
    }
}
