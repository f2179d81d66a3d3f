/*
 * Checks the results scene, LevelComplet, which is opened with prefs describing how the level
 * ended (LevelEnd, health, time, fuel, distance, mode, Level and each mode's unlock progress).
 * Tests then read star objects, text values, bar animators, saved prefs and the active scene,
 * advancing simulated time with "wait" commands to follow the count-up. The cases cover star
 * bands, unlock progress, game-over reasons, the counting and coin animations, the buttons, the
 * rating prompt and the Intro scene's timed load.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultsTests : SceneTest
{
    /// <summary>
    /// The three star slots each have a filled and an empty object, and a slot shows one or the
    /// other.
    /// </summary>
    static readonly string[] StarNames = { "Star1", "Star2", "Star3", "NoStar1", "NoStar2", "NoStar3" };
    /// <summary>
    /// activeSelf reads the object's own flag whatever its parents are, so stars and texts are
    /// checked even when their dialogue is hidden behind the rating prompt.
    /// </summary>
    static bool Set(string name) => Obj(name).activeSelf;
    /// <summary>
    /// Joins the set star objects in fixed order, for example "Star1 Star2 NoStar3" for two stars.
    /// </summary>
    static string Stars => string.Join(" ", StarNames.Where(Set));

    [Fact]
    public void ACompletedLevelGivesStarsAndMovesItsModesProgress()
    {
        // Level 13 in mode 2 is jeep level 3, equal to the stored progress of 3, so finishing it
        // raises the progress to 4.
        Open("LevelComplet", "LevelEnd=complete", "health=50.0", "time=2.0", "fuel=30.0", "mode=2", "Level=13", "unlocking_jeep_pref=3");
        Assert.Equal("Star1 Star2 NoStar3", Stars);
        Assert.True(Set("CompleteText"));
        Assert.False(Set("GameOverText") || Set("TimesUpText"));
        Assert.Equal(4, PlayerPrefs.GetInt("unlocking_jeep_pref"));
    }

    [Fact]
    public void StarsHaveThreeBands()
    {
        // Each case seeds health at its number minus 25 with time and fuel held at 1 and 5, and
        // the expected stars change between 99 and 100 and between 199 and 200: one star below the
        // first edge, two up to 199, three at 200.
        foreach (var (health, stars) in new[] { (99, "Star1 NoStar2 NoStar3"), (100, "Star1 Star2 NoStar3"), (199, "Star1 Star2 NoStar3"), (200, "Star1 Star2 Star3") })
        {
            Open("LevelComplet", "LevelEnd=complete", "health=" + (health - 25) + ".0", "time=1.0", "fuel=5.0");
            Assert.Equal(stars, Stars);
        }
    }

    [Fact]
    public void ProgressMovesOnlyForTheNewestLevelOfTheModeAndStopsAtTen()
    {
        foreach (var (mode, key) in new[] { (1, "unlocking_truck_pref"), (2, "unlocking_jeep_pref"), (3, "unlocking_tractor_pref"), (4, "unlocking_bike_pref") })
            foreach (var (level, progress, after) in new[] { (5, 5, 6), (5, 6, 6), (4, 5, 5), (10, 10, 10) })
            {
                // Levels are numbered across modes as (mode - 1) * 10 + level, so bike level 5 is
                // Level 35. Progress moves by one only when the finished level equals the stored
                // progress; an older level leaves it, and at 10 it stays 10.
                Open("LevelComplet", "LevelEnd=complete", "mode=" + mode, "Level=" + ((mode - 1) * 10 + level), key + "=" + progress);
                Assert.Equal(after, PlayerPrefs.GetInt(key));
            }
        // Level 5 is a truck level but the mode is 2, so neither the truck nor the jeep progress
        // moves.
        Open("LevelComplet", "LevelEnd=complete", "mode=2", "Level=5", "unlocking_truck_pref=5", "unlocking_jeep_pref=0");
        Assert.Equal((5, 0), (PlayerPrefs.GetInt("unlocking_truck_pref"), PlayerPrefs.GetInt("unlocking_jeep_pref")));
    }

    [Fact]
    public void AGameOverShowsItsReason()
    {
        var reasons = new[] { "TimesUpText", "FuelText", "HealthText", "FallText" };
        // Codes 1 to 4 pick the reason texts in order, so code 2 shows only FuelText; code 0
        // selects nothing and shows no reason.
        for (var code = 0; code <= 4; code++)
        {
            Open("LevelComplet", "LevelEnd=GameOver", "timeUp=" + code, "mode=1", "Level=1", "unlocking_truck_pref=1");
            Assert.Equal(reasons.Where((r, i) => i == code - 1), reasons.Where(Set));
            Assert.True(Set("GameOverText") && Shown("HomeButton") && Shown("RefreshButton"));
            // A game over gives no stars and no Next button, leaves the unlock progress and the
            // distance value untouched.
            Assert.False(Set("CompleteText") || Shown("NextButton"));
            Assert.Equal("", Stars);
            Assert.Equal(1, PlayerPrefs.GetInt("unlocking_truck_pref"));
            Assert.Equal("", Text("DistanceValue"));
        }
    }

    [Fact]
    public void TheResultsCountUpThenShowTheButtons()
    {
        Open("LevelComplet", "LevelEnd=complete", "distance=12.3", "time=2.0", "health=50.0", "fuel=30.0", "TotalCoins=100.0");
        var cash = int.Parse(Text("CashValue"));
        Assert.InRange(cash, 200, 500);
        // A distance of 12.3 is shown as 13, so it is rounded up; the other values are whole
        // already.
        Assert.Equal(new[] { "13", "2", "50", "30" }, new[] { "Distance", "Time", "Health", "Fuel" }.Select(n => Text(n + "Value")));
        // The total gains the shown values plus the random cash award: 100 + 13 + 2 + 50 + 30 +
        // cash.
        Assert.Equal(100f + 13 + 2 + 50 + 30 + cash, PlayerPrefs.GetFloat("TotalCoins"));
        Do("wait 0.98");
        // By 0.98 s the distance bar's animation has started but its count is still empty; it
        // reads 5 at 1.0 s and 130 one second later, ten times the shown distance.
        Assert.True(Get<Animator>("DistanceBar").GetBool("BarEnabled"));
        Assert.Equal("", Text("DistanceCount"));
        Do("wait 0.02");
        Assert.Equal("5", Text("DistanceCount"));
        // The bars run one after another, and the buttons come only after the last one.
        Assert.False(Get<Animator>("TimeBar").GetBool("BarEnabled") || Shown("HomeButton"));
        Do("wait 1.0");
        Assert.Equal("130", Text("DistanceCount"));
        Assert.True(Get<Animator>("TimeBar").GetBool("BarEnabled"));
        Do("wait 10");
        Assert.Equal(new[] { "130", "20", "50", "30", cash.ToString() }, new[] { "Distance", "Time", "Health", "Fuel", "Cash" }.Select(n => Text(n + "Count")));
        Assert.True(Shown("HomeButton") && Shown("RefreshButton") && Shown("NextButton"));
        Assert.Equal("300", Text("Coins"));
    }

    [Fact]
    public void TheCoinCounterCountsOneAFrame()
    {
        Open("LevelComplet", "LevelEnd=GameOver");
        // From 1 to 11 in 0.2 s is ten steps, so each simulated frame advances time by 0.02 s.
        Assert.Equal("1", Text("Coins"));
        Do("wait 0.2");
        Assert.Equal("11", Text("Coins"));
        Assert.True(Get<AudioSource>("Coins").isPlaying);
    }

    [Fact]
    public void TheButtonsLoadTheirScenesAndTheRatingIsAskedFor()
    {
        foreach (var (click, scene) in new[] { ("homeButton_OnClickListener", "Home"), ("RefreshButton_OnClickListener", "GamePlay"), ("NextButton_OnClickListener", "ModeSelection") })
        {
            Open("LevelComplet", "LevelEnd=GameOver", "Level=1");
            Do("Results " + click);
            Assert.Equal(scene, Scene);
        }
        // With fresh prefs the rating prompt comes up in place of the results.
        Open("LevelComplet", "LevelEnd=GameOver");
        Assert.True(Shown("RateDialog"));
        Assert.False(Shown("ResultDialogue"));
        Do("Results RateDialogYesButton_YesButton_OnClickListener");
        Assert.Equal(1, PlayerPrefs.GetInt("rate"));
        Assert.True(Shown("ResultDialogue"));
        Assert.False(Shown("RateDialog"));
        Open("LevelComplet", "LevelEnd=GameOver");
        Do("Results RateDialogNoButton_NoButton_OnClickListener");
        // No closes the prompt without storing a rate answer.
        Assert.False(Shown("RateDialog") || PlayerPrefs.HasKey("rate"));
        Assert.True(Shown("ResultDialogue"));
    }

    [Fact]
    public void TheRatingIsAskedForOnOneVisitInThree()
    {
        // The visit counter cycles 0, 1, 2, 0, and the prompt is asked for only on the visit where
        // it reads 0.
        foreach (var (count, asked, next) in new[] { (0, true, 1), (1, false, 2), (2, false, 0) })
        {
            Open("LevelComplet", "LevelEnd=GameOver", "Rate_us_bool_manager=" + count);
            Assert.Equal((asked, !asked), (Shown("RateDialog"), Shown("ResultDialogue")));
            Assert.Equal(next, PlayerPrefs.GetInt("Rate_us_bool_manager"));
        }
    }

    [Fact]
    public void TheIntroLoadsTheGameOnSkipOrByItself()
    {
        Open("Intro");
        Do("Intro Skip");
        Assert.Equal("GamePlay", Scene);
        Open("Intro");
        // Without a skip, the Intro loads GamePlay at exactly 50 s.
        Do("wait 49.9");
        Assert.Equal("Intro", Scene);
        Do("wait 0.1");
        Assert.Equal("GamePlay", Scene);
    }
}
