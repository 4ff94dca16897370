/*
 * Each test drives one job through the host's typed commands and checks the state lines they
 * print. HostTest clears PlayerPrefs and reboots before every test, so prefs set at the top of a
 * test are the only saved state. Run returns only what its own commands printed, but game time
 * keeps adding up across the Run calls of one test.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game, from the Menu start.
/// </summary>
public class JobTests : HostTest
{
    [Fact]
    public void MenuOpensWithMusicTitleButtonsFadeAndAd()
    {
        // Time adds up over the Run calls, so these checks fall at 2 s, the next ones at 3 s and
        // the flare at 10.1 s; PlayButton is expected at x 8 at 2 s and at the origin by 3 s.
        string early = Run("wait 2", "show TitleSetup", "show PlayButton");
        Assert.Contains("[ad] video", early);
        Assert.Contains("TitleSetup: inactive", early);
        Assert.Contains("PlayButton: active, position (8.00, 0.00, 0.00)", early);
        string opened = Run("wait 1", "show Title", "show PlayButton", "show MenuMusic", "show GameMusic", "show SceneFader");
        Assert.Contains("Title: active", opened);
        Assert.Contains("PlayButton: active, position (0.00, 0.00, 0.00)", opened);
        Assert.Matches("MenuMusic: .*, playing", opened);
        Assert.Matches("GameMusic: .*, not playing", opened);
        Assert.Contains("alpha 0.00", opened);
        string flare = Run("wait 7.1", "show FlarePos");
        Assert.Contains("FlarePos: active, position (0.00, 2.00, 0.00)", flare);
        Assert.DoesNotContain("[error]", flare);
    }

    [Fact]
    public void MenuPanelsAndPlay()
    {
        // ShowSettings true is expected to hide Buttons, and false hides Settings again; closeExit
        // is expected to show ExitPage at zero scale.
        string panels = Run("Menu ShowSettings true", "show Settings", "show Buttons", "Menu ShowSettings false", "show Settings",
            "Menu ShowStore", "show Store", "Menu closeExit", "show TitleCam", "show ExitPage");
        Assert.Contains("Settings: active", panels);
        Assert.Contains("Buttons: inactive", panels);
        Assert.Contains("Settings: inactive", panels);
        Assert.Contains("Store: active", panels);
        Assert.DoesNotContain("[error]", panels);
        Assert.Contains("TitleCam: active", panels);
        Assert.Contains("ExitPage: active, position (0.00, 0.00, 0.00), scale (0.00, 0.00, 0.00)", panels);
        // After Play, the scene load is expected between 0.9 s and 1.1 s.
        Assert.DoesNotContain("[scene]", Run("Menu Play", "wait 0.9"));
        Assert.Contains("[scene] TrainSelection", Run("wait 0.2"));
        Assert.Equal("TrainSelection", Application.loadedLevelName);
    }

    [Fact]
    public void LevelMapOnFirstRun()
    {
        string map = Run("load LevelSelection", "prefs", "show Train", "show Main Camera", "show Level 1 Flare", "show Level 2 Flare", "wait 1.9", "show Objective");
        // string.Join over a new int[50] gives fifty zeros, and the trailing newline makes the
        // match cover the whole star list.
        Assert.Contains("LevelsUnlocked 1, StarsSaved " + string.Join(",", new int[50]) + "\n", map);
        Assert.Contains("Train: active, position (3.60, 0.00, 0.00)", map);
        Assert.Contains("Main Camera: active, position (3.60, 0.00, -10.00)", map);
        Assert.Contains("Level 1 Flare: active", map);
        Assert.Contains("Level 2 Flare: inactive", map);
        Assert.Contains("Objective: inactive", map);
        Assert.Contains("text \"Reach station 1\"", Run("wait 0.2", "show ObjectiveText"));

        // Index 1 is level 2, so two saved stars there should show Level 2 Star 2 but not Star 3.
        int[] saved = new int[50];
        saved[1] = 2;
        PlayerPrefsX.SetIntArray("StarsSaved", saved);
        string stars = Run("load LevelSelection", "wait 0.1", "show Level 2 Star 2", "show Level 2 Star 3", "show Level 1 Star 1");
        Assert.Contains("Level 2 Star 2: active", stars);
        Assert.Contains("Level 2 Star 3: inactive", stars);
        Assert.Contains("Level 1 Star 1: inactive", stars);
    }

    [Fact]
    public void LevelMapTapsAndDrags()
    {
        PlayerPrefs.SetInt("LevelsUnlocked", 3);
        // With three levels open, a tap at x 620 is expected to leave the objective closed, while
        // a tap at x 180 opens station 2.
        string locked = Run("load LevelSelection", "down 620 240", "up 620 240", "show Objective");
        Assert.Contains("Objective: inactive", locked);
        Assert.Contains("text \"Reach station 2\"", Run("down 180 240", "up 180 240", "show ObjectiveText"));
        // A rightward drag is expected to leave the camera at its start x of 3.60, and a long
        // leftward drag to carry it to 34.61.
        Assert.Contains("Main Camera: active, position (3.60,", Run("down 200 240", "drag 800 240", "wait 2", "up 800 240", "show Main Camera"));
        Assert.Contains("Main Camera: active, position (34.61,", Run("down 800 240", "drag 0 240", "wait 3", "up 0 240", "show Main Camera"));
    }

    [Fact]
    public void ObjectivePlayGoesThroughLoadingAndBackGoesToTrainSelection()
    {
        PlayerPrefs.SetInt("LevelsUnlocked", 2);
        // With LevelsUnlocked at 2, the two Bar reads are expected to show fill 0.99 and then
        // 1.00, and the output to end with the switch to Level2.
        string loading = Run("load LevelSelection", "wait 2.1", "Objective Play", "wait 1.65", "show Bar", "show Bar");
        Assert.Contains("[scene] Loading", loading);
        Assert.Contains("fill 0.99", loading);
        Assert.Contains("fill 1.00", loading);
        Assert.EndsWith("[scene] Level2\n", loading);
        Assert.Contains("TrainSelection: no objects", Run("load LevelSelection", "LevelSelection Back"));
    }

    [Fact]
    public void LevelCompletePaysSavesStarsAndUnlocks()
    {
        PlayerPrefs.SetInt("LevelsUnlocked", 3);
        // A two-star win on level 3 with 120 XP is expected to pay 450, show Star 2 between 0.6 s
        // and 1 s, save 2 at index 2 and unlock level 4.
        string won = Run("load LevelSelection", "load Level3", "win 2 120", "wait 0.6", "show Star 1", "show Star 2", "wait 0.4", "show Star 2", "show Star 3",
            "show XPText", "show RewardText", "prefs");
        Assert.Contains("Star 1: active", won);
        Assert.Contains("Star 2: inactive", won);
        Assert.Contains("Star 2: active", won);
        Assert.Contains("Star 3: inactive", won);
        Assert.Contains("text \": 120\"", won);
        Assert.Contains("text \": 450\"", won);
        Assert.Contains("TotalMoney 450, LevelsUnlocked 4, StarsSaved 0,0,2,0,", won);
        // AddCoins is expected to pay the same 450 again, taking the total from 450 to 900.
        Assert.Contains("TotalMoney 900,", Run("LevelComplete AddCoins", "prefs"));

        // A one-star replay adds 300 (900 to 1200) but keeps the saved 2 stars and the unlock
        // count at 4.
        string replayed = Run("load Level3", "win 1 50", "prefs", "LevelComplete NextLevel");
        Assert.Contains("TotalMoney 1200, LevelsUnlocked 4, StarsSaved 0,0,2,0,", replayed);
        Assert.Contains("[scene] TrainSelection", replayed);

        // With ten levels open, the first NextLevel after the Level5 win shows RatePanel instead
        // of leaving; only the second loads TrainSelection.
        PlayerPrefs.SetInt("LevelsUnlocked", 10);
        string rate = Run("load Level5", "win 3 0", "LevelComplete NextLevel", "show RatePanel");
        Assert.Contains("RatePanel: active", rate);
        Assert.DoesNotContain("[scene] TrainSelection", rate);
        Assert.Contains("[scene] TrainSelection", Run("LevelComplete NextLevel"));
    }

    [Fact]
    public void LevelFailShowsItsMessagesAndLeaves()
    {
        // Time.timeScale is zeroed here, and the ad and the retry's Loading scene are still
        // expected.
        Time.timeScale = 0;
        string failed = Run("load Level4", "fail SignalJumped", "show FailText", "show FailText2", "wait 1.1");
        Assert.Contains("text \"You jumped a red signal!\"", failed);
        Assert.Contains("text \"Stop at every red signal\"", failed);
        Assert.Contains("[ad] video", failed);
        string retried = Run("LevelFail Retry", "wait 2");
        Assert.Contains("[scene] Loading", retried);
        Assert.Equal("Level4", Application.loadedLevelName);
        // Escape after a crash is expected to lead to TrainSelection, and GoHome after a timeout
        // to Menu.
        Assert.Contains("[scene] TrainSelection", Run("fail Crash", "key Escape"));
        Assert.Contains("[scene] Menu", Run("load Level4", "fail TimeUp", "LevelFail GoHome"));
    }

    [Fact]
    public void FreeGiftShowsOnTheMapOnceTheCountIsDone()
    {
        // Sixty seconds of waiting is expected to show the gift on the map while the flag reads
        // false once the map has loaded; claiming hides the gift and pays 500.
        Assert.Contains("FreeGift: active", Run("wait 60.1", "load LevelSelection", "show FreeGift"));
        Assert.False(FreeGiftCountDown.FreeGiftWon);
        string claimed = Run("LevelSelection ClaimFreeGift", "show FreeGift", "prefs");
        Assert.Contains("FreeGift: inactive", claimed);
        Assert.Contains("TotalMoney 500,", claimed);
    }

    [Fact]
    public void LevelCameraFollowsTheEngine()
    {
        // The camera starts tilted slightly down, and moving the engine to (30, 5, -10) is
        // expected to turn its forward to +x.
        Assert.Contains("forward (0.00, -0.16, 0.99)", Run("load Level1", "wait 0.1", "show Camera"));
        Engine.Find("Engine").transform.position = new Vector3(30, 5, -10);
        Assert.Contains("forward (1.00, 0.00, 0.00)", Run("wait 0.1", "show Camera"));
    }

    [Fact]
    public void RewardedVideoPaysFreeCoins()
    {
        string coins = Run("load LevelSelection", "LevelSelection GetFreeCoins", "prefs");
        Assert.Contains("[ad] rewardedVideo", coins);
        Assert.Contains("TotalMoney 500,", coins);
    }
}
