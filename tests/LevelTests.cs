/*
 * Checks the level-wide UI flow: the intro, pause and resume, level complete and failed, moving
 * between scenes, the car input panels and the timed health bars. Each test loads its own scene,
 * because the level number decides unlock values and logged events.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : SceneTest
{
    [Fact]
    public void IntroShowsTheTitleThenTheTutorialWithTimeRunning()
    {
        // The title shows for up to 5 s, and the tutorial panel and FadePanel appear between 5 and
        // 10 s, with timeScale at 1 throughout.
        Load(1);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Active("levelTitle"));
        Wait(5);
        Assert.False(Active("levelTitle"));
        Assert.False(Active("Tutorial_Intro_Panel"));
        Wait(5);
        Assert.True(Active("Tutorial_Intro_Panel") && Active("FadePanel"));
    }

    [Fact]
    public void PauseStopsTimeAndResumeStartsIt()
    {
        Load(1);
        // Pausing logs interstitial 3 and a PauseClicked event, stops time, hides the controls and
        // turns off the car camera's listener; resuming reverses each of these.
        string log = Log(() => Send("UIController", "PauseGame"));
        Assert.Contains("interstitial 3", log);
        Assert.Contains("Level1: PauseClicked", log);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Active("controls") || C<AudioListener>("CarCamera").enabled);
        Assert.True(Active("PausePanel"));

        Send("UIController", "ResumeGame");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Active("controls") && C<AudioListener>("CarCamera").enabled);
        Assert.False(Active("PausePanel"));
    }

    [Fact]
    public void LevelCompleteUnlocksTheNextLevelUnlessAHigherOneIsStored()
    {
        // Completing build index 4 stores 4 + 1 = 5 over a stored 2, but a stored 8 is kept
        // because it is higher.
        PlayerPrefs.SetInt("LevelsUnlocked", 2);
        Load(4);
        string log = Log(() => Send("UIController", "LevelComplete"));
        Assert.Contains("interstitial 4", log);
        Assert.Contains("LevelProgression Completed=4", log);
        Assert.False(Active("InGameUI"));
        Assert.True(Active("LevelCompletePanel"));
        Assert.Equal(5, PlayerPrefs.GetInt("LevelsUnlocked"));

        PlayerPrefs.SetInt("LevelsUnlocked", 8);
        Load(4);
        Send("UIController", "LevelComplete");
        Assert.Equal(8, PlayerPrefs.GetInt("LevelsUnlocked"));
    }

    [Fact]
    public void LevelFailedShowsThePanelAfterItsDelay()
    {
        Load(1);
        string log = Log(() =>
        {
            // The argument 1 appears as Failed=1; the panel shows between 0.9 and 1.1 s after the
            // call.
            Send("GameManager", "LevelFailed", 1);
            Wait(0.9f);
            Assert.False(Active("LevelFailedPanel"));
            Wait(0.2f);
        });
        Assert.True(Active("LevelFailedPanel"));
        Assert.False(Active("InGameUI"));
        Assert.Contains("interstitial 5", log);
        Assert.Contains("LevelProgression Failed=1", log);
    }

    [Fact]
    public void NextLevelReturnsToTheMenuWithLevelSelection()
    {
        Load(1);
        // From scene 1, the loading screen shows until the menu loads between 10.9 and 11.1 s,
        // with selectionshow set; from scene 10, the menu is already loaded by 9.1 s.
        Send("UIController", "LoadNextLevel");
        Wait(10.9f);
        Assert.Equal(1, Scene);
        Assert.True(Active("loading"));
        Wait(0.2f);
        Assert.Equal(0, Scene);
        Assert.True(MainMenuController.selectionshow);

        Load(10);
        Send("UIController", "LoadNextLevel");
        Wait(9.1f);
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void RestartReloadsTheLevelAndMainMenuLeavesIt()
    {
        Load(3);
        // After one hit and a restart, a frame later the same scene is reloaded and Tree1 is back
        // at full health of 8.
        Send("Tree1", "GetHit");
        Send("UIController", "Restart");
        Wait(Engine.frameTime);
        Assert.Equal(3, Scene);
        Assert.Equal(8f, C<TreeHealth>("Tree1").treeHealth);

        MainMenuController.selectionshow = true;
        // Going to the menu loads scene 0 at once and clears selectionshow.
        Send("UIController", "GoToMainMenu");
        Assert.Equal(0, Scene);
        Assert.False(MainMenuController.selectionshow);
    }

    [Fact]
    public void DriveInputSwapsTheCarPanels()
    {
        Load(1);
        // Each call swaps which car control panel is shown, in both directions.
        Send("UIController", "ChangeDriveInput");
        Assert.True(Active("buttonUI_Car"));
        Assert.False(Active("steerUI_Car"));
        Send("UIController", "ChangeDriveInput");
        Assert.True(Active("steerUI_Car"));
        Assert.False(Active("buttonUI_Car"));
    }

    [Fact]
    public void HealthBarsShowTheFillForFiveSeconds()
    {
        Load(1);
        // Each fill is the value over the maximum: 6/8 = 0.75 for trees, 6/10 = 0.6 for stone and
        // 2/8 = 0.25 for fences; all three bars hide between 4.9 and 5.1 s.
        Send("UIController", "ShowTreeHealth", 6);
        Send("UIController", "ShowStoneHealth", 6);
        Send("UIController", "ShowFenceHealth", 2);
        Assert.Equal(0.75f, C<Image>("treeHealthSlider").fillAmount);
        Assert.Equal(0.6f, C<Image>("stoneHealthSlider").fillAmount);
        Assert.Equal(0.25f, C<Image>("fenceHealthSlider").fillAmount);
        Wait(4.9f);
        Assert.True(Active("TreeHealth") && Active("StoneHealth") && Active("FenceHealth"));
        Wait(0.2f);
        Assert.False(Active("TreeHealth") || Active("StoneHealth") || Active("FenceHealth"));
    }

    [Fact]
    public void ALaterHitKeepsTheBarUp()
    {
        Load(1);
        // A second hit 3 s after the first restarts the 5 s timer, so the bar is still up at 6 s
        // and shows 8/10 = 0.8; it hides by 5.1 s after the second hit.
        Send("Rock", "GetHit");
        Wait(3);
        Send("Rock", "GetHit");
        Wait(3);
        Assert.True(Active("StoneHealth"));
        Assert.Equal(0.8f, C<Image>("stoneHealthSlider").fillAmount);
        Wait(2.1f);
        Assert.False(Active("StoneHealth"));
    }
}
