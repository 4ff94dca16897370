/*
 * Checks the rules the job tests lean on, each from a fresh boot: free-gift timing, fade length,
 * coins per star and the map's stop at level 15.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, where no job's own test takes them.
/// </summary>
public class RuleTests : HostTest
{
    [Fact]
    public void FreeGiftIsWonOnlyOnceDurationHasRunDown()
    {
        // The count is expected to run out between 59.9 s and 60.1 s, and StartCounter clears the
        // flag.
        Run("wait 59.9");
        Assert.False(FreeGiftCountDown.FreeGiftWon);
        Run("wait 0.2");
        Assert.True(FreeGiftCountDown.FreeGiftWon);
        Run("FreeGiftCountDown StartCounter");
        Assert.False(FreeGiftCountDown.FreeGiftWon);
    }

    [Fact]
    public void FadeOutEndsBlackAfterOneSecond()
    {
        // The fade out starts at 1 s; alpha is expected at 0.50 after 0.48 s and at 1.00 after one
        // second.
        Assert.Contains("alpha 0.50", Run("wait 1", "SceneFader FadeIn false", "wait 0.48", "show SceneFader"));
        Assert.Contains("alpha 1.00", Run("wait 0.52", "show SceneFader"));
    }

    [Fact]
    public void CoinsScaleWithStars()
    {
        Run("load LevelSelection", "load Level1", "win 3 0");
        Assert.Contains("TotalMoney 400,", Run("prefs"));
        // Totals add up: 400 for three stars, then 133 more for zero stars.
        Run("load Level1", "win 0 0");
        Assert.Contains("TotalMoney 533,", Run("prefs"));
    }

    [Fact]
    public void MapPastTheLastLevelStaysOnLevel15()
    {
        // With sixteen levels unlocked, the train and camera are expected at x 34.40 with no level
        // 15 flare.
        PlayerPrefs.SetInt("LevelsUnlocked", 16);
        string map = Run("load LevelSelection", "show Train", "show Main Camera", "show Level 15 Flare");
        Assert.Contains("Train: active, position (34.40, 0.00, 0.00)", map);
        Assert.Contains("Main Camera: active, position (34.40, 0.00, -10.00)", map);
        Assert.Contains("Level 15 Flare: inactive", map);
    }
}
