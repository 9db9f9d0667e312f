/*
 * Tests of the home scene, each starting through Driver.Start from an emptied save folder and
 * reset shared state, then feeding typed lines (clicks, keys, waits, ad links, network state) and
 * checking printed lines, active objects, label texts and the saved PlayerModel. Printed lines
 * tagged [android], [sound], [url], [scene], [quit] and [leaderboard] stand for platform calls, so
 * several tests compare those lines in order. Because Driver swaps the console writer and static
 * Common fields, the tests rely on the assembly-wide setting that turns off parallel runs.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class HomeTests
{
    [Fact]
    public void StartReadsSettingsPrimesTheSaveAndRunsAdsAndSounds()
    {
        // LANG is switched to a Chinese locale only around Driver.Start, where the home page first
        // loads, and restored in finally so later tests see the old value; the isMph check below
        // is made under this locale.
        string lang = Environment.GetEnvironmentVariable("LANG");
        Environment.SetEnvironmentVariable("LANG", "zh_CN.UTF-8");
        try
        {
            // These options are stored before the home page loads; the checks below expect the
            // joystick option and bike 2 read into Common, and the ad counter of 5 at 1 with an
            // interstitial shown.
            Driver.Start(null, () => { GameStatus.SetJoystickStatus("True"); GameStatus.SetCurrentMoto(2); Common.showADTimes = 5; });
        }
        finally
        {
            Environment.SetEnvironmentVariable("LANG", lang);
        }
        Driver.Do("ad http://ads.example/game", "wait 5");
        Assert.Equal("Player", Driver.Save().name);
        Assert.Equal((true, 2, false, 1), (Common.isJoystick, Common.currentMoto, Common.isMph, Common.showADTimes));
        // Only [android] and [sound] lines are kept, trimmed of any trailing carriage return;
        // comparing the whole array checks the order and that no other line of those kinds was
        // printed.
        Assert.Equal(new[] { "[android] showAdmob", "[android] ShowInterstitialAd", "[sound] home", "[sound] effect" },
            Regex.Matches(Driver.Printed, @"^\[(android|sound)\].*$", RegexOptions.Multiline).Select(m => m.Value.TrimEnd()).ToArray());
        Assert.Equal("icon", Driver.Obj("Icon").GetComponent<UITexture>().mainTexture.name);
    }

    [Fact]
    public void HomeButtonsOpenLinksHelpAndTheRide()
    {
        Driver.Start();
        // Only lines starting with [ are kept, so an exact array of two [url] lines also proves
        // that RecommandSmallBtn did nothing with no ad set and that Play, clicked while help was
        // open, printed no [scene] line.
        string printed = Driver.Do("click MoroGame", "click RateUs", "click RecommandSmallBtn", "click Help", "click Play");
        Assert.Equal(new[] { "[url] http://www.games.example/moregames/", "[url] market://details?id=com.example.racinggame" },
            printed.Split('\n').Where(l => l.StartsWith("[")).Select(l => l.Trim()).ToArray());
        Driver.Do("click HelpPlane");
        Assert.False(Driver.Active("HelpPlane"));
        printed = Driver.Do("ad http://ads.example/small", "click RecommandSmallBtn", "click Play");
        Assert.Contains("[url] http://ads.example/small", printed);
        Assert.Contains("[scene] GamePlay", printed);
    }

    [Fact]
    public void BackKeyOpensTheQuitDialog()
    {
        Driver.Start();
        Driver.Do("key Escape");
        Assert.True(Driver.Active("QuitPlane") && Common.isSetting);
        string printed = Driver.Do("click Try", "click Cancel");
        Assert.False(Driver.Active("QuitPlane") || Common.isSetting);
        // printed gathers both rounds; the check below expects the big ad's link opened exactly
        // twice once the ad is set, and Exit to print [quit].
        printed += Driver.Do("ad http://ads.example/big", "key F12", "click RecommandBiglBtn", "click Try", "click Exit");
        Assert.Equal("bigIcon", Driver.Obj("RecommandBiglBtn").GetComponent<UITexture>().mainTexture.name);
        Assert.Equal(2, Regex.Matches(printed, @"\[url\] http://ads.example/big").Count);
        Assert.Contains("[quit]", printed);
    }

    [Fact]
    public void BikeSelectionBrowsesRenamesAndStarts()
    {
        // Runs under German culture, where the decimal separator is a comma, so the bonus texts
        // below check that numbers come out as under the invariant culture Driver.Reset sets.
        Driver.Start(settings: () => CultureInfo.CurrentCulture = new CultureInfo("de-DE"));
        Driver.Do("click SelectMoto", "click Right", "click Right");
        Assert.True(Driver.Active("Moto3") && !Driver.Active("Moto1") && Driver.Active("Lock"));
        Assert.Equal(("Score Bonus: 20%", "Coins Bonus: 10%", "5000", "UNLOCK"), (Driver.Text("ScoreBonus"), Driver.Text("CoinsBonus"),
            Driver.Text("UnlockPrice/Label"), Driver.Text("Start/Label")));
        // Going back saves the typed name, while the current bike stays 0 although the locked bike
        // 3 was on show.
        Driver.Do("type NameInput Rider", "click Back");
        Assert.True(Driver.Active("HomePagePlane") && !Driver.Active("MotoPlane"));
        Assert.Equal(("Rider", 0), (Driver.Save().name, GameStatus.GetCurrentMoto()));
        Driver.Do("click SelectMoto");
        Assert.True(Driver.Active("Moto1") && !Driver.Active("Left") && !Driver.Active("ScoreBonus"));
        Assert.Equal("START", Driver.Text("Start/Label"));
        Assert.Contains("[scene] GamePlay", Driver.Do("click Start"));
    }

    /// <summary>
    /// Bike 2's price is 2000: 2500 coins leave 500 after the unlock, while 1999, one short, leaves
    /// flags and coins unchanged and the label at UNLOCK.
    /// </summary>
    [Theory]
    [InlineData(2500, true)]
    [InlineData(1999, false)]
    public void UnlockingABikeTakesItsPriceInCoins(int coins, bool unlocks)
    {
        Driver.Start(Driver.Player(coins));
        string printed = Driver.Do("click SelectMoto", "click Right", "click Start");
        Assert.Equal(unlocks ? "Unlocked" : "Lack of coins", Driver.Text("Warning"));
        Assert.Equal((unlocks ? "1#1#0#0#0#0#0#" : "1#0#0#0#0#0#0#", unlocks ? 500 : coins), (Driver.Save().unlockMoto, Driver.Save().totalCoins));
        Assert.Equal(unlocks, printed.Contains("[android] UnlockEvent UnlockMoto2"));
        Assert.Equal(unlocks ? "START" : "UNLOCK", Driver.Text("Start/Label"));
    }

    [Fact]
    public void RoadSelectionShowsLockedRoadsAndStartsAnOpenOne()
    {
        Driver.Start();
        Driver.Do("click SelectRoad", "click Right");
        Assert.Equal(("kuang_2", "Desert", "Lv.3 Unlock"), (Driver.Obj("Scene").GetComponent<UISprite>().spriteName, Driver.Text("SceneName"), Driver.Text("UnlockLv")));
        Assert.Contains("Start is disabled", Driver.Do("click Start"));
        // The typed name is saved on Left as well, not only on Back.
        Driver.Do("type NameInput Rider", "click Left");
        Assert.Equal(("City", "Rider"), (Driver.Text("SceneName"), Driver.Save().name));
        Assert.Contains("[scene] GamePlay", Driver.Do("click Start"));
    }

    [Theory]
    [InlineData(3, true)]
    [InlineData(2, false)]
    public void RoadUnlocksWhenTheLevelReachesIt(int level, bool unlocks)
    {
        // Level 3 reaches Desert's unlock level, so merely viewing it sets the second flag of
        // unlockScene, makes it current (index 1, counted from 0) and prints the unlock event;
        // level 2 changes none of these.
        Driver.Start(Driver.Player(level: level));
        string printed = Driver.Do("click SelectRoad", "click Right", "click Back");
        Assert.Equal((unlocks ? "1#1#0#0#0#" : "1#0#0#0#0#", unlocks ? 1 : 0), (Driver.Save().unlockScene, GameStatus.GetCurrentScene()));
        Assert.Equal(unlocks, printed.Contains("[android] UnlockEvent UnlockScene2"));
    }

    [Fact]
    public void SettingsToggleAndAreReadAtTheNextStart()
    {
        Driver.Start();
        string printed = Driver.Do("click Setting", "click Sound", "click Vibrate", "click VisualAngle", "click LeftAndRight");
        Assert.Contains("[sound] stop", printed);
        Assert.Equal(("pause_btn_sound_close", "pause_btn_shake_off", "sitting_btn_video_normal"), (Driver.Obj("Sound").GetComponent<UIButton>().normalSprite,
            Driver.Obj("Vibrate").GetComponent<UIButton>().normalSprite, Driver.Obj("VisualAngle").GetComponent<UIButton>().normalSprite));
        Assert.True(Driver.Active("Finger") && !Driver.Obj("Grv").GetComponent<TweenRotation>().enabled);
        Driver.Do("click Close");
        Assert.False(Driver.Active("SettingPlane") || Common.isSetting);
        // Loading the home page again without Driver.Start keeps the save folder, so Common is
        // filled from the options these clicks stored, joystick included.
        PlayerLoop.Load("HomePage");
        Assert.Equal((false, false, false, true), (Common.isSound, Common.isVibrat, Common.gameVisualAngle, Common.isJoystick));
    }

    [Fact]
    public void LeaderboardWarnsOfflineAndLoadsTheTopTen()
    {
        Driver.Start();
        Driver.Do("offline", "click Rank");
        Assert.Equal("No network", Driver.Text("Warning"));
        Assert.False(Driver.Active("RankPlane"));
        Driver.Do("online", "click Rank", "wait 1");
        Assert.True(Driver.Active("Loading") && !Driver.Active("RankItem"));
        Driver.Do("wait 5");
        Assert.Equal(Enumerable.Range(1, 10).Select(i => i.ToString()), Enumerable.Range(1, 10).Select(i => Driver.Text("Row" + i + "/Rank")));
        Assert.Equal("954717", Driver.Text("Row1/Score"));
        Driver.Do("click Close");
        Assert.False(Driver.Active("RankPlane") || Common.isSetting);
        // Each load draws new steps; five loads all but surely show a row above the one before if the steps do not add up.
        for (int load = 0; load < 5; load++)
        {
            // Driver.Start empties the save each pass, so every pass loads the board afresh; the
            // six-second wait covers the one plus five seconds above.
            Driver.Start();
            Driver.Do("click Rank", "wait 6");
            int[] scores = Enumerable.Range(1, 10).Select(i => int.Parse(Driver.Text("Row" + i + "/Score"))).ToArray();
            Assert.Equal(scores.OrderByDescending(s => s), scores);
        }
    }

    [Fact]
    public void LeaderboardRowsSitAroundTheBestScore()
    {
        // A best of 60000 differs from the ride score of 100, so the row marked You shows which of
        // the two is ranked.
        Driver.Start(Driver.Player(best: 60000, score: 100));
        Driver.Do("click Rank", "wait 6");
        int[] ranks = Enumerable.Range(1, 10).Select(i => int.Parse(Driver.Text("Row" + i + "/Rank"))).ToArray();
        int[] scores = Enumerable.Range(1, 10).Select(i => int.Parse(Driver.Text("Row" + i + "/Score"))).ToArray();
        int you = Array.FindIndex(Enumerable.Range(1, 10).Select(i => Driver.Text("Row" + i + "/Name")).ToArray(), n => n == "You");
        // Ranks run as ten consecutive numbers and You's index is (rank − 1) % 10, so a page
        // starts just after a multiple of ten: rank 3457 puts You at index 6 of rows 3451 to 3460.
        Assert.Equal(Enumerable.Range(ranks[0], 10), ranks);
        Assert.InRange(ranks[you], 3001, 4000);
        Assert.Equal((60000, (ranks[you] - 1) % 10), (scores[you], you));
        Assert.Equal(scores.OrderByDescending(s => s), scores);
        // You's row has a green name and a score in size 30, and exactly nine of the ten rank
        // labels are white.
        Assert.Equal((Color.green, 30), (Driver.Obj("Row" + (you + 1) + "/Name").GetComponent<UILabel>().color,
            Driver.Obj("Row" + (you + 1) + "/Score").GetComponent<UILabel>().fontSize));
        Assert.Equal(9, Enumerable.Range(1, 10).Count(i => Driver.Obj("Row" + i + "/Rank").GetComponent<UILabel>().color.Equals(Color.white)));
    }

    [Fact]
    public void BikePreviewCameraFitsBetweenThePanelCorners()
    {
        Driver.Start();
        Driver.Do("click SelectMoto");
        Camera preview = Driver.Obj("MotoCamera").GetComponent<Camera>();
        // The corners (-1, 1.2, 5) and (1, -0.8, 5) as the 60 degree main camera sees them on 800 x 480.
        float half = 5 * MathF.Tan(MathF.PI / 6), width = half * 800 / 480;
        // half ≈ 2.887 and width ≈ 4.811 are the half view sizes at depth 5, so corner x −1 maps
        // to (1 − 1/4.811)/2 ≈ 0.396 and y −0.8 to (1 − 0.8/2.887)/2 ≈ 0.361; the span of 2 covers
        // 0.208 by 0.346 of the screen, and the orthographic size equals that height, all within
        // 0.0001.
        Assert.Equal(new[] { (1 - 1 / width) / 2, (1 - 0.8f / half) / 2, 1 / width, 1 / half, 1 / half },
            new[] { preview.rect.x, preview.rect.y, preview.rect.width, preview.rect.height, preview.orthographicSize }, (a, b) => Math.Abs(a - b) < 1e-4);
    }
}
