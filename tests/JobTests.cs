/*
 * xUnit tests drive the game scripts only through Program.Main and Program.Press, as the example's
 * command line would, and then check PlayerPrefs, the fields the scene builder wired and the lines
 * printed to the console. Each test's console output is caught in its own writer, so the Count
 * helper can tally the lines printed by the ad stubs, OpenURL and Quit. PlayerPrefs and the Unity
 * ad state live in static stubs and outlast a test, which is why the constructor resets them.
 * Several tests call Main more than once and rely on PlayerPrefs set by an earlier call still
 * being there.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The jobs run through the example's scenes; each test starts from empty PlayerPrefs and no Unity ad ready.
public class JobTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test counts only its own output.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// The Unity ad state is static and can still be ready from an earlier test. It is shown here,
    /// before the output is captured, so its line does not count in this test; an ad initialized
    /// but not yet ready is left as it is.
    /// </summary>
    public JobTests()
    {
        PlayerPrefs.DeleteAll();
        if (Advertisement.IsReady())
            Advertisement.Show();
        // Redirected last, so lines printed during the reset above are not counted.
        Console.SetOut(output);
    }

    /// <summary>
    /// First match on an active object, or null when none exists.
    /// </summary>
    static T Find<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }

    /// <summary>
    /// Uses each child's own activeSelf, not activeInHierarchy, so the result does not depend on
    /// whether the parent is shown.
    /// </summary>
    static Transform[] Shown(GameObject parent)
    {
        return Enumerable.Range(0, parent.transform.childCount).Select(parent.transform.GetChild).Where(t => t.gameObject.activeSelf).ToArray();
    }

    /// <summary>
    /// Splitting on '\n' leaves any '\r' at line ends, which does not affect StartsWith.
    /// </summary>
    int Count(string start)
    {
        return output.ToString().Split('\n').Count(line => line.StartsWith(start));
    }

    [Fact]
    public void PlayShowsLoadingAndOpensGarage()
    {
        Program.Main(new[] { "Menu" });
        // Taken before the press: loading Garage clears the object list, but this reference still
        // shows the flag the press set.
        GameObject loading = Find<MenuManager>()._Loading;
        Program.Press("Play_Button");
        Assert.True(loading.activeSelf);
        Assert.Equal("Garage", Program.scene);
    }

    [Fact]
    public void WebPagesOpenTheStoreAndPrivacyPages()
    {
        // The two later words are pressed in order, each followed by a frame.
        Program.Main(new[] { "Menu", "More_Games_Button", "Privacy" });
        Assert.Contains("OpenURL: https://play.google.com/store/apps/developer?id=Sample+Studio", output.ToString());
        Assert.Contains("OpenURL: http://privacy.sample-studio.example/", output.ToString());
    }

    [Fact]
    public void QuitOnlyOnTheSecondPressAndMenuResetsTheGuard()
    {
        Program.Main(new[] { "Menu", "Game_Quit" });
        Assert.Equal(0, Count("Quit:"));
        Program.Press("Game_Quit");
        Assert.Equal(1, Count("Quit:"));
        // Reopening Menu builds a new MenuManager, so the first press after it must not quit and
        // the count stays at 1.
        Program.Main(new[] { "Menu", "Game_Quit" });
        Assert.Equal(1, Count("Quit:"));
    }

    [Fact]
    public void MenuShowsEachInterstitialOnce()
    {
        Program.Main(new[] { "Menu", "Privacy" });
        Assert.Equal(1, Count("AdMob:"));
        Assert.Equal(1, Count("Chartboost:"));
    }

    [Fact]
    public void FirstVisitOwnsTheFirstVehicleAndRaisesTheOtherCosts()
    {
        // Both values are stored as ints before Garage opens and wakes.
        Program.Main(new[] { "TotalEarning=300", "Auto=2", "Garage" });
        Garage_Manager garage = Find<Garage_Manager>();
        Assert.Equal(1, PlayerPrefs.GetInt("AutoMobile00"));
        Assert.Equal(1000, PlayerPrefs.GetInt("CostAutoMobile1"));
        Assert.Equal(0, PlayerPrefs.GetInt("Auto"));
        Assert.Equal("300", garage._TotalEarning.text);
        Assert.True(garage._Next.GetComponent<Button>().interactable);
        Assert.False(garage._Buy.activeSelf);
        // If no active script declares a public Garage method, this reopens the scene; the cost
        // must not be raised a second time.
        Program.Press("Garage");
        Assert.Equal(1000, PlayerPrefs.GetInt("CostAutoMobile1"));
    }

    [Fact]
    public void BrowseShowsTheNextAndPreviousVehicleAndStopsAtTheEnds()
    {
        Program.Main(new[] { "Garage", "P" });
        Garage_Manager garage = Find<Garage_Manager>();
        Assert.Equal("AutoMobile0", Assert.Single(Shown(garage._Container)).name);
        // From vehicle 0, N, N and N stop at vehicle 2 of 3, and P goes back to 1, which is not
        // owned and costs 1000.
        Program.Main(new[] { "Garage", "N", "N", "N", "P" });
        garage = Find<Garage_Manager>();
        Assert.Equal("AutoMobile1", Assert.Single(Shown(garage._Container)).name);
        Assert.Equal("1000", garage._Curent_Auto_Price.text);
        Assert.False(garage._Next.GetComponent<Button>().interactable);
        Assert.True(garage._Buy.activeSelf);
    }

    [Fact]
    public void WatchThisEarns500OnlyWhenAUnityAdOrAdMobInterstitialShows()
    {
        // The three presses expect +500 from a Unity ad, +500 from an AdMob interstitial, and then
        // nothing once neither is ready.
        Program.Main(new[] { "Garage", "WatchThis" });
        Assert.Equal(500, PlayerPrefs.GetInt("TotalEarning"));
        Assert.Equal(1, Count("Unity Ads:"));
        Program.Press("WatchThis");
        Assert.Equal(1000, PlayerPrefs.GetInt("TotalEarning"));
        Assert.Equal(1, Count("AdMob:"));
        Program.Press("WatchThis");
        Assert.Equal(1000, PlayerPrefs.GetInt("TotalEarning"));
        Assert.Equal("1000", Find<Garage_Manager>()._TotalEarning.text);
    }

    [Fact]
    public void BuyPaysTheCostAndOwnsTheVehicle()
    {
        // An exact cost of 1000 leaves 0; the next test starts one short at 999.
        Program.Main(new[] { "TotalEarning=1000", "Garage", "N", "_Buy_Auto" });
        Garage_Manager garage = Find<Garage_Manager>();
        Assert.Equal(0, PlayerPrefs.GetInt("TotalEarning"));
        Assert.Equal(1, PlayerPrefs.GetInt("AutoMobile11"));
        Assert.False(garage._Buy.activeSelf);
        Assert.True(garage._Next.GetComponent<Button>().interactable);
    }

    [Fact]
    public void BuyWithTooLittleDoesNothing()
    {
        Program.Main(new[] { "TotalEarning=999", "Garage", "N", "_Buy_Auto" });
        Assert.Equal(999, PlayerPrefs.GetInt("TotalEarning"));
        Assert.Equal(0, PlayerPrefs.GetInt("AutoMobile11"));
    }

    [Fact]
    public void NextStoresTheVehicleAndBackOpensMenu()
    {
        // N selects vehicle 1, which Next stores in Auto.
        Program.Main(new[] { "Garage", "N", "Next" });
        Assert.Equal(1, PlayerPrefs.GetInt("Auto"));
        Assert.Equal("EpisodeSelection", Program.scene);
        Program.Main(new[] { "Garage", "Back" });
        Assert.Equal("Menu", Program.scene);
    }

    [Fact]
    public void EpisodeStartShowsTheChosenVehicleAndAimsAtAPickupStop()
    {
        // Mixes int and string prefs; the episode is expected to clear GameOver to "" and
        // pausemenu to 0.
        Program.Main(new[] { "Auto=2", "GameOver=Crashed", "pausemenu=1", "Episode1" });
        GameManager game = Find<GameManager>();
        Assert.Equal("AutoMobile2", Assert.Single(Shown(game._Limos)).name);
        Assert.Equal("", PlayerPrefs.GetString("GameOver"));
        Assert.Equal(0, PlayerPrefs.GetInt("pausemenu"));
        // Assert.Same checks that the target is the pickup's own Transform, not just one with the
        // same name.
        Assert.Same(Assert.Single(Shown(game._Pickup_Stops)), Find<LookTar>()._Tar);
    }

    [Fact]
    public void SetDropStopShowsADropStopAndAimsAtIt()
    {
        Program.Main(new[] { "Episode1", "Set_Drop_Stop" });
        Assert.Same(Assert.Single(Shown(Find<GameManager>()._Drop_Stops)), Find<LookTar>()._Tar);
    }

    [Fact]
    public void PauseFreezesWithAUnityAdThenTheAdMobInterstitialAndContinueResumes()
    {
        Program.Main(new[] { "Episode1", "_Pause" });
        GameObject pauseScreen = Find<GameManager>()._Pause_Screen;
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("pausemenu"));
        Assert.True(pauseScreen.activeSelf);
        Assert.Equal(1, Count("Unity Ads:"));
        // Continue is expected to undo each change the pause made.
        Program.Press("_Continue");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, PlayerPrefs.GetInt("pausemenu"));
        Assert.False(pauseScreen.activeSelf);
        Program.Press("_Pause");
        Assert.Equal(1, Count("AdMob:"));
    }

    [Fact]
    public void RestartAndMenuResumeTimeAndLeaveTheEpisode()
    {
        Program.Main(new[] { "Episode1", "_Pause" });
        GameObject loading = Find<GameManager>().Loading;
        Program.Press("_Restart");
        Assert.Equal(1, Time.timeScale);
        Assert.True(loading.activeSelf);
        // Restart reloads Episode1, so its GameManager and Loading are new objects.
        Assert.NotSame(loading, Find<GameManager>().Loading);
        Program.Press("_Pause");
        Program.Press("_Menu");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Menu", Program.scene);
    }

    [Fact]
    public void MissionCompletedUnlocksTheNextEpisodeAndShowsTheEarnings()
    {
        // Episode 19 of 19 unlocked is completed, so 20 unlocks and unityAd steps from 1 to 2.
        Program.Main(new[] { "GameOver=MissionCompleted", "CurrentEpisode=19", "UnlockedEpisodes=19", "TotalEarning=700", "Earning=200", "unityAd=1", "GameOver" });
        GameOver gameOver = Find<GameOver>();
        Assert.True(gameOver._Episode_Completed.activeSelf);
        Assert.Equal(1, Count("Chartboost:"));
        Assert.Equal(20, PlayerPrefs.GetInt("UnlockedEpisodes"));
        Assert.True(gameOver.Next.interactable);
        Assert.Equal("700", gameOver._Total_Earning.text);
        Assert.Equal("200", gameOver.Earning.text);
        Assert.Equal(2, PlayerPrefs.GetInt("unityAd"));
    }

    [Fact]
    public void NoUnlockPast20OrAfterAReplayedEpisode()
    {
        Program.Main(new[] { "GameOver=MissionCompleted", "CurrentEpisode=20", "UnlockedEpisodes=20", "GameOver" });
        Assert.Equal(20, PlayerPrefs.GetInt("UnlockedEpisodes"));
        Assert.False(Find<GameOver>().Next.interactable);
        // GameOver is still MissionCompleted from the first call; replaying episode 2 with 5
        // unlocked leaves 5.
        Program.Main(new[] { "CurrentEpisode=2", "UnlockedEpisodes=5", "GameOver" });
        Assert.Equal(5, PlayerPrefs.GetInt("UnlockedEpisodes"));
    }

    [Fact]
    public void CrashedShowsTheFailedPanelAndNextOnlyWhenALaterEpisodeIsUnlocked()
    {
        Program.Main(new[] { "GameOver=Crashed", "CurrentEpisode=3", "UnlockedEpisodes=3", "GameOver" });
        GameOver gameOver = Find<GameOver>();
        Assert.True(gameOver._Episode_Failed.activeSelf);
        Assert.Equal(1, Count("Chartboost:"));
        Assert.False(gameOver.Next.interactable);
        // UnlockedEpisodes is still 3, so at episode 2 a later episode is unlocked.
        Program.Main(new[] { "CurrentEpisode=2", "GameOver" });
        Assert.True(Find<GameOver>().Next.interactable);
    }

    [Fact]
    public void AnotherGameOverValueShowsNoPanelAndNoAd()
    {
        Program.Main(new[] { "GameOver=Quit", "GameOver" });
        // The panels are hidden objects, and FindObjectsOfType skips inactive ones, so an empty
        // result means neither was shown.
        Assert.Empty(Object.FindObjectsOfType<GameObject>().Where(o => o.name.StartsWith("_Episode_")));
        Assert.Equal(0, Count("Chartboost:") + Count("Unity Ads:"));
    }

    [Fact]
    public void UnityAdStepsFrom2To0AndOtherValuesStay()
    {
        // A value of 2 is expected to become 0, while 3 stays unchanged.
        Program.Main(new[] { "unityAd=2", "GameOver" });
        Assert.Equal(0, PlayerPrefs.GetInt("unityAd"));
        Program.Main(new[] { "unityAd=3", "GameOver" });
        Assert.Equal(3, PlayerPrefs.GetInt("unityAd"));
    }

    [Fact]
    public void ResultsScreenShowsAUnityAdThatAnEarlierSceneLeftReady()
    {
        // Opening Garage first leaves a Unity ad ready through the scene change, and the results
        // screen is expected to show it instead of a Chartboost ad.
        Program.Main(new[] { "GameOver=Crashed", "Garage", "GameOver" });
        Assert.Equal(1, Count("Unity Ads:"));
        Assert.Equal(0, Count("Chartboost:"));
    }

    [Fact]
    public void ResultsScreenLeavesToTheNextEpisodeEpisode1OrMenu()
    {
        // Next episode is expected to raise CurrentEpisode from 3 to 4 and open Episode1.
        Program.Main(new[] { "CurrentEpisode=3", "GameOver", "_Next_Episode" });
        Assert.Equal(4, PlayerPrefs.GetInt("CurrentEpisode"));
        Assert.Equal("Episode1", Program.scene);
        Program.Main(new[] { "GameOver", "Restart" });
        Assert.Equal("Episode1", Program.scene);
        Program.Main(new[] { "GameOver", "Menu" });
        Assert.Equal("Menu", Program.scene);
    }
}
