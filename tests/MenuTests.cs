/*
 * Checks menu scene 0 through MainMenuController: the locks and ad panels it shows from saved
 * flags, which scene LoadLevel picks for a level, and the survival, rate and reward buttons. It
 * also covers the player's reward calls and two lerp transformers.
 */
using System.Linq;
using AdvancedUtilities.LerpTransformers;
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
    MainMenuController Menu
    {
        get { return Get<MainMenuController>(); }
    }

    [Fact]
    public void MenuOpensWithLocksAdFlagsAndAdPanels()
    {
        PlayerPrefs.SetInt("questscleared", 3);
        PlayerPrefs.SetInt("adss_pause", 1);
        Load(0);
        // Locks open up to the cleared count, so 3 cleared opens index 3 but not index 4; an
        // unfinished tutorial keeps story and survival locked.
        Assert.False(On("LevelLocks[3]"));
        Assert.True(On("LevelLocks[4]"));
        Assert.True(On("StoryLock") && On("SurvivalLock") && Menu.TutorialAnimator.enabled);
        // Loading resets adss_pause to 0, and adss_clear rises to 1 by two seconds.
        Assert.Equal(0, PlayerPrefs.GetInt("adss_pause"));
        Assert.Equal(0, PlayerPrefs.GetInt("adss_clear"));
        Wait(2);
        Assert.Equal(1, PlayerPrefs.GetInt("adss_clear"));
        // No ad panel shows at two seconds, one shows by four, and one shows again within eight
        // after hiding.
        Assert.DoesNotContain(Menu.AdPanels, p => p.activeSelf);
        Wait(2);
        Assert.Single(Menu.AdPanels, p => p.activeSelf);
        Menu.AdPanels.ToList().ForEach(p => p.SetActive(false));
        Wait(8);
        Assert.Single(Menu.AdPanels, p => p.activeSelf);
    }

    [Fact]
    public void MenuWithTutorialDoneLeavesTheLocksOff()
    {
        PlayerPrefs.SetInt("tutorial", 1);
        Load(0);
        Assert.False(On("LevelLocks[0]"));
        Assert.True(On("LevelLocks[1]"));
        Assert.False(On("StoryLock") || On("SurvivalLock") || Menu.TutorialAnimator.enabled);
    }

    [Theory]
    [InlineData(3, 3)]
    [InlineData(4, 2)]
    [InlineData(10, 4)]
    public void LoadLevelFillsTheBarAndLoadsTheQuestsScene(int level, int scene)
    {
        Load(0);
        Menu.LoadLevel(level);
        Assert.True(On("LoadingPanel"));
        Wait(0.5f);
        // The bar is partly filled at half a second and the scene is active by one second: level 3
        // gives scene 3, level 4 gives scene 2, and level 10 gives scene 4 with questmainnew saved
        // as 0.
        Assert.InRange(Menu.ImageToFill.fillAmount, 0.1f, 0.6f);
        Wait(0.5f);
        Assert.Equal(scene, Scene);
        Assert.Equal(level == 10 ? 0 : level, PlayerPrefs.GetInt("questmainnew"));
    }

    [Fact]
    public void LoadSurvivalLoadsTheTownWhereTooLittleCashShowsTheLowCashPanel()
    {
        Load(0);
        Menu.LoadSurvival();
        Wait(3);
        Assert.Equal("MainTown", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Player.PlayerUpgradeSystem(0);
        // A fresh save lacks the cash, so the upgrade is refused and health stays at 100.
        Assert.True(On("LowCashPanel"));
        Assert.Equal(100f, PlayerPrefs.GetFloat("playerhealth"));
    }

    [Fact]
    public void RateAsksTheStoreForTheGamesPage()
    {
        Load(0);
        // Cleared first so that only this call's id can match.
        Singleton<AppstoreHandler>.Instance.OpenedAppId = null;
        Menu.Rate();
        Assert.Matches(@"^com\.\w+\.\w+\.\w+$", Singleton<AppstoreHandler>.Instance.OpenedAppId);
        Assert.Same(Menu.Clip, Menu.Audio.LastPlayed);
    }

    [Fact]
    public void RewardRaisesTheVideoFlagOnlineAndShowsTheFailureOffline()
    {
        Load(0);
        // Online, the video flag is raised; offline, the failure panel shows and closes within 2.1
        // seconds.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Menu.reward();
        Assert.Equal(1, PlayerPrefs.GetInt("adss_rewardVideo"));
        Assert.False(On("RewardFailedPanel"));
        Application.internetReachability = NetworkReachability.NotReachable;
        Menu.reward();
        Assert.True(On("RewardFailedPanel"));
        Wait(2.1f);
        Assert.False(On("RewardFailedPanel"));
    }

    [Fact]
    public void Reward2MarksTheVideoAsTheSwordsRepair()
    {
        Load(1);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // reward2 also saves isswordhealth as 1; offline, reward leaves the flag at 0.
        Player.reward2();
        Assert.Equal(1, PlayerPrefs.GetInt("isswordhealth"));
        Assert.Equal(1, PlayerPrefs.GetInt("adss_rewardVideo"));
        Application.internetReachability = NetworkReachability.NotReachable;
        PlayerPrefs.SetInt("adss_rewardVideo", 0);
        Player.reward();
        Assert.Equal(0, PlayerPrefs.GetInt("adss_rewardVideo"));
        Assert.True(On("RewardFailedPanel"));
    }

    [Fact]
    public void LerpTransformersEaseOrKeepTheProgress()
    {
        // 0.5 squared is 0.25, and the do-nothing transformer returns its input.
        Assert.Equal(0.25f, new DelegateLerpTransformer(t => t * t).Process(0.5f));
        Assert.Equal(0.3f, new DoNothingLerpTransformer().Process(0.3f));
    }
}
