/*
 * Checks the main menu in scene 0: locking and unlocking levels, maps and quality buttons from
 * stored preferences, panel transitions, delayed level loading, outside links, the exit button and
 * rewarded-ad unlocks. Preferences written in one step are read back only on the next Load(0),
 * which is why several tests reload the menu mid-test.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// Locked levels and the current quality choice show up as buttons that cannot be clicked.
    /// </summary>
    static bool Interactable(string name) => C<Button>(name).interactable;

    [Fact]
    public void MenuStartOpensUnlockedLevelsAndPlaysTheIntro()
    {
        // With wiped preferences, only Level1 is open, Map2 is locked and HighQ cannot be pressed,
        // while the play button and fade panel show.
        Load(0);
        Wait(0.2f);
        Assert.True(Interactable("Level1"));
        Assert.False(Interactable("Level2"));
        Assert.False(Interactable("Map2"));
        Assert.False(Interactable("HighQ"));
        Assert.True(Active("PlayBtn") && Active("FadePanel"));

        // Seven unlocked levels open up to Level7 and Map2; Graphics 0 disables LowQ and enables
        // HighQ; selectionshow hides the play button and fade panel.
        PlayerPrefs.SetInt("LevelsUnlocked", 7);
        PlayerPrefs.SetInt("Graphics", 0);
        MainMenuController.selectionshow = true;
        Load(0);
        Wait(0.2f);
        Assert.True(Interactable("Level7"));
        Assert.False(Interactable("Level8"));
        Assert.True(Interactable("Map2"));
        Assert.False(Interactable("LowQ"));
        Assert.True(Interactable("HighQ"));
        Assert.False(Active("PlayBtn") || Active("FadePanel"));
    }

    [Fact]
    public void PlayButtonShowsLoadingThenTheSnowLevels()
    {
        Load(0);
        string log = Log(() =>
        {
            // Hints change about every 2 s while loading; about 7 s after the press, the level
            // panel shows the snow levels and the loading screen is gone.
            Send("MainMenu", "PlayButton");
            Wait(2.1f);
            Assert.True(Active("loading"));
            Assert.Equal("Chop trees for wood.", C<Text>("hints").text);
            Wait(2.1f);
            Assert.Equal("Mine rocks for stone.", C<Text>("hints").text);
            Wait(3);
        });
        Assert.Contains("MainMenu:PlayClicked", log);
        Assert.Contains("interstitial 1", log);
        Assert.True(Active("LSPanel") && Active("SnowLevels"));
        Assert.False(Active("MMPanel") || Active("ForestLevels") || Active("loading"));

        // From the map panel to the snow levels, back to the maps, then to the forest levels.
        Load(0);
        Send("MainMenu", "MMToMS");
        Wait(1.1f);
        // MapType 1 opens the snow levels, and 0 opens the forest levels.
        Send("MainMenu", "MapType", 1);
        Wait(7);
        Send("MainMenu", "LSToMS");
        Wait(1.1f);
        Assert.True(Active("Map1"));
        Send("MainMenu", "MapType", 0);
        Wait(7);
        Assert.True(Active("LSPanel") && Active("ForestLevels"));
        Assert.False(Active("SnowLevels"));
    }

    [Fact]
    public void PanelTransitionsSwapThePanels()
    {
        Load(0);
        // Each transition swaps its panels in about a second.
        Send("MainMenu", "MMToMS");
        Wait(1.2f);
        Assert.True(Active("MSPanel") && Active("Map1"));
        Assert.False(Active("MMPanel") || Active("PlayBtn"));

        Send("MainMenu", "MMToLS");
        Wait(1.1f);
        Send("MainMenu", "LSToMS");
        Wait(1.1f);
        Assert.True(Active("MSPanel"));
        Assert.False(Active("LSPanel") || Active("ForestLevels"));

        Send("MainMenu", "BackToMM");
        Wait(1.1f);
        Assert.True(Active("MMPanel"));
        Assert.False(Active("MSPanel") || Active("LSPanel"));
    }

    [Fact]
    public void LoadLevelLoadsTheSceneAfterSixteenSeconds()
    {
        Load(0);
        string log = Log(() =>
        {
            // The scene switches between 15.9 and 16.1 s after the call with the loading screen up
            // until then, and the call logs interstitial 2 and hides the banner.
            Send("MainMenu", "LoadLevel", 2);
            Wait(15.9f);
            Assert.Equal(0, Scene);
            Assert.True(Active("loading"));
            Wait(0.2f);
        });
        Assert.Contains("interstitial 2", log);
        Assert.Contains("banner hidden", log);
        Assert.Equal(2, Scene);
        Assert.NotNull(O("GameManager"));
    }

    [Fact]
    public void SettingsAndQualityAreStoredAndAppliedAtTheNextStart()
    {
        Load(0);
        Send("MainMenu", "Settings");
        Assert.True(Active("SettingsPanel"));
        // A second call to Settings closes the panel again.
        Send("MainMenu", "Settings");
        Assert.False(Active("SettingsPanel"));

        // LowQ stores Graphics 0, which the next load shows by disabling LowQ; HighQ stores 1 and
        // disables itself at once.
        Send("MainMenu", "LowQ");
        Assert.Equal(0, PlayerPrefs.GetInt("Graphics"));
        Load(0);
        Assert.False(Interactable("LowQ"));
        Assert.True(Interactable("HighQ"));
        Send("MainMenu", "HighQ");
        Assert.Equal(1, PlayerPrefs.GetInt("Graphics"));
        Assert.False(Interactable("HighQ"));
    }

    [Fact]
    public void OutsideLinksOpenTheirUrls()
    {
        Load(0);
        string log = Log(() =>
        {
            // The log must hold both store links, the privacy page, two events and four
            // ButtonSound lines (Split gives one more piece than there are matches), and
            // CallRateUsPanel shows RateUsPanel.
            Send("MainMenu", "More");
            Send("MainMenu", "Rate");
            Send("MainMenu", "PrivatePolicy");
            Send("MainMenu", "VegasMafia");
            Send("MainMenu", "CallRateUsPanel");
        });
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer", log);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details", log);
        Assert.Contains("OpenURL http://mivenor.example/privacy.html", log);
        Assert.Contains("MainMenu:MoreApps", log);
        Assert.Contains("MainMenu:RateUsClicked", log);
        Assert.Equal(5, log.Split("MainMenu plays ButtonSound").Length);
        Assert.True(Active("RateUsPanel"));
    }

    [Fact]
    public void ExitQuitsAndTurnsTheButtonOffForHalfASecond()
    {
        Load(0);
        // The exit button goes off at the quit and comes back on between 0.4 and 0.6 s later.
        Assert.Contains("Application.Quit", Log(() => Send("MainMenu", "YouWantToExitHomeButton")));
        Assert.False(Interactable("ExitBtn"));
        Wait(0.4f);
        Assert.False(Interactable("ExitBtn"));
        Wait(0.2f);
        Assert.True(Interactable("ExitBtn"));
    }

    [Fact]
    public void OnlyAFinishedRewardedAdUnlocksALevel()
    {
        Load(0);
        // ShowAd before any ad is ready, and after a skipped ad, leaves the count at its default
        // of 1; a finished ad unlocks exactly one more level, Level2.
        Send("MainMenu", "ShowAd");
        Advertisement.MakeReady("rewardedVideo", ShowResult.Skipped);
        Send("MainMenu", "ShowAd");
        Assert.False(Interactable("Level2"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelsUnlocked", 1));

        Advertisement.MakeReady("rewardedVideo", ShowResult.Finished);
        Send("MainMenu", "ShowAd");
        Assert.True(Interactable("Level2"));
        Assert.False(Interactable("Level3"));
        Assert.Equal(2, PlayerPrefs.GetInt("LevelsUnlocked"));
    }

    [Fact]
    public void RewardsStopOneShortOfAllLevels()
    {
        // At 9 levels, a reward does not unlock the tenth, so the stored count stays 9.
        PlayerPrefs.SetInt("LevelsUnlocked", 9);
        Load(0);
        Send("MainMenu", "RewardComplete");
        Assert.Equal(9, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.False(Interactable("Level10"));
    }

    [Fact]
    public void UnlockAllOpensEveryLevel()
    {
        Load(0);
        // Unlocking all levels stores 10 and opens Level10.
        Send("MainMenu", "UnlockedAllLevels");
        Assert.Equal(10, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.True(Interactable("Level10"));
    }
}
