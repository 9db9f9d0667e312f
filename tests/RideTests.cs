/*
 * Tests of the ride scene: most reach a started ride with Driver.Ride, always with the traffic
 * controller's component disabled, then step frames by typed waits or PlayerLoop.Frame and check
 * the bike, camera, traffic cars, road segments and what the ride leaves in labels and save. Place
 * and CrashAhead set traffic up directly, writing a car's lane, position, rotation and flags so a
 * test decides where it meets the bike. Static state such as MotoControl.currentSpeed,
 * Common.isCrash and Common.gameLevel outlives a scene, and every test begins with Driver.Start.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RideTests
{
    /// <summary>Puts a traffic car on the road as CarControl would, straight in its lane.</summary>
    static CarAI Place(int index, int lane, float z)
    {
        CarAI car = Driver.Get<CarControl>().cars[index];
        car.roadway = lane;
        car.isTurn = false;
        // Lanes 1, 2 and 3 sit at x −2, 0 and 2; the rotation (0, 1, 0, 0) turns the car half
        // round about the y axis.
        car.transform.position = new Vector3((lane - 2) * 2f, CarControl.initCarY, z);
        car.transform.rotation = new Quaternion(0, 1, 0, 0);
        car.renderer.enabled = car.GetComponent<BoxCollider>().enabled = car.isEnable = true;
        return car;
    }

    static void CrashAhead()
    {
        // Lane 2 is x = 0, where the bike stays unless steered, so car 0 five units ahead is run
        // into; frames run until the crash flag rises.
        Place(0, 2, MotoControl.currentPostion.z + 5);
        while (!Common.isCrash) PlayerLoop.Frame();
    }

    [Fact]
    public void RideStartsWithReadyGoTheModeTipAndTheCamera()
    {
        Driver.Start();
        Common.showADTimes = 5;
        string printed = Driver.Do("click Play", "wait 0.5");
        Assert.Contains("[android] ShowInterstitialAd", printed);
        // At 0.5 s Ready shows with the tilt tip, the joystick option being off by default, and
        // control is not yet given; Go follows by 1.5 s and control at 2.2 s, the wait Driver.Ride
        // uses.
        Assert.True(Driver.Text("ReadyAndGo") == "Ready" && Driver.Active("ControlTip2") && !Common.isControl);
        Assert.Equal((77f, 200f), (Camera.main.fieldOfView, Camera.main.farClipPlane));
        Driver.Do("wait 1");
        Assert.Equal("Go", Driver.Text("ReadyAndGo"));
        Driver.Do("wait 0.7");
        Assert.True(Common.isControl && !Driver.Active("ReadyAndGo"));
    }

    [Fact]
    public void RidingSpeedsUpScoresAndShowsTheDashboard()
    {
        Driver.Start();
        MotoControl bike = Driver.Ride(false);
        Driver.Do("wait 4.5");
        Assert.InRange(MotoControl.currentSpeed, 18, 21);
        Assert.Equal(2, MotoControl.gear);
        // The label converts currentSpeed by 3.6 and 0.6213712 into miles per hour, truncated
        // after adding 0.001: a speed of 19 gives 68.4, then 42.50, shown as 42.
        Assert.Equal(((int)(MotoControl.currentSpeed * 3.6f * 0.6213712f + 0.001f)).ToString(), Driver.Text("Speed"));
        Assert.Equal(("Mph", "x2", "Level-1"), (Driver.Text("Unit"), Driver.Obj("Gear").GetComponent<UISprite>().spriteName, Driver.Text("Level")));
        Assert.True(int.Parse(Driver.Text("PlayUI/Score")) > 0 && Driver.Obj("Needle").transform.localEulerAngles.z > 180);
        Assert.Equal(bike.transform.position.z - 3, Camera.main.transform.position.z, 3);
        Assert.NotEqual(0f, Driver.Obj("FrontWheel").transform.localEulerAngles.x);
    }

    /// <summary>
    /// Touch mode steers to the touched side; tilt mode steers right on a tilt of 0.5 and ignores a
    /// touch, leaving x at 0 once rounded to three decimals.
    /// </summary>
    [Theory]
    [InlineData(true, "touch left", -1)]
    [InlineData(true, "touch right", 1)]
    [InlineData(false, "tilt 0.5", 1)]
    [InlineData(false, "touch left", 0)]
    public void BikeSteersByTheChosenControlMode(bool touchMode, string input, int side)
    {
        Driver.Start(null, () => GameStatus.SetJoystickStatus(touchMode.ToString()));
        MotoControl bike = Driver.Ride(false);
        Assert.True(Driver.Active(touchMode ? "ControlTip1" : "ControlTip2"));
        Driver.Do(input, "wait 2");
        Assert.Equal(side, Math.Sign(Math.Round(bike.transform.position.x, 3)));
        Assert.InRange(bike.transform.position.x, -3, 3);
    }

    [Fact]
    public void TrafficIsPlacedAheadHiddenBehindTheBikeAndPlacedAgain()
    {
        Driver.Start();
        Driver.Do("click Play", "wait 0.1");
        CarAI[] cars = Driver.Get<CarControl>().cars;
        Assert.All(cars, c => Assert.True(c.isEnable && c.renderer.enabled && c.transform.position.z >= 60 && new[] { -2f, 0, 2 }.Contains(c.transform.position.x)));
        // Turn direction 0 moves to the lower lane and 1 to the higher, as the lane-change test
        // shows, so a turning car in lane 1 must head up, one in lane 3 down, one in lane 2 either
        // way.
        Assert.All(cars.Where(c => c.isTurn), c => Assert.Equal(c.roadway == 1 ? 1 : c.roadway == 3 ? 0 : c.turnDirection, c.turnDirection));
        Assert.Equal(cars.Any(c => c.isTurn), Driver.Active("BeCareful"));
        cars[0].transform.position = new Vector3(0, 1, -31);
        // The last car placed has driven on since: the next one goes ahead of where it is now.
        cars[9].transform.position += new Vector3(0, 0, 100);
        // The first frame only hides car 0, switching off its flag, renderer and collider; the
        // next frame places it again, 45 or more ahead of car 9.
        PlayerLoop.Frame();
        Assert.False(cars[0].isEnable || cars[0].renderer.enabled || cars[0].GetComponent<BoxCollider>().enabled);
        PlayerLoop.Frame();
        Assert.True(cars[0].isEnable && cars[0].transform.position.z >= cars[9].transform.position.z + 45);
    }

    [Fact]
    public void CarChangesLaneBlinkingItsSignal()
    {
        Driver.Start();
        Driver.Ride(false).enabled = false;
        CarAI car = Place(0, 2, MotoControl.currentPostion.z + 20);
        car.isTurn = true;
        car.turnDirection = 0;
        car.startToTurnDistance = 30;
        var shown = Enumerable.Range(0, 30).Select(i => { PlayerLoop.Frame(); return car.renderer.material.mainTexture.name; }).ToArray();
        Assert.Contains("car1Black_left", shown);
        // Skipping the leading plain textures, a later plain one means the signal went off again
        // after lighting, so it blinked.
        Assert.Contains("car1Black", shown.SkipWhile(n => n == "car1Black").ToArray());
        Driver.Do("wait 3");
        Assert.Equal((1, -2f, false, "car1Black"), (car.roadway, car.transform.position.x, car.isTurn, car.renderer.material.mainTexture.name));
    }

    /// <summary>
    /// The car at z 50 plans a turn and the other sits 2 ahead. It gives up when the other drives
    /// straight in its target lane; both give up when the other, in that lane, turns into the car's
    /// lane; only the car yields when both head for the same lane; both go on when the other moves
    /// into the lane the car leaves.
    /// </summary>
    [Theory]
    [InlineData(1, 1, 2, false, 0, false, false)]
    [InlineData(1, 1, 2, true, 0, false, false)]
    [InlineData(2, 0, 1, false, 0, false, false)]
    [InlineData(3, 0, 1, true, 1, false, true)]
    [InlineData(2, 1, 1, true, 1, true, true)]
    public void CarGivesWayWhenItsLaneChangeWouldCollide(int lane, int direction, int otherLane, bool otherTurns, int otherDirection, bool turns, bool otherStillTurns)
    {
        Driver.Start();
        Driver.Do("click Play");
        CarAI car = Place(0, lane, 50), other = Place(1, otherLane, 52);
        car.isTurn = true;
        car.turnDirection = direction;
        other.isTurn = otherTurns;
        other.turnDirection = otherDirection;
        car.gameObject.SendMessage("SolveCarTrunConflict");
        Assert.Equal((turns, otherStillTurns), (car.isTurn, other.isTurn));
    }

    [Fact]
    public void CarsThatTouchArePushedApart()
    {
        Driver.Start();
        Driver.Ride(false).enabled = false;
        CarAI back = Place(0, 1, 50), front = Place(3, 1, 52);
        PlayerLoop.Frame();
        // Both in lane 1 and 2 apart, one frame must push the front car to exactly (4 + 12) / 2 +
        // 1 = 9 ahead of the back one, to three decimals.
        Assert.Equal((4 + 12) / 2f + 1, front.transform.position.z - back.transform.position.z, 3);
    }

    [Fact]
    public void RoadSegmentsLeapAheadAndShowTheChosenRoad()
    {
        Driver.Start(null, () => GameStatus.SetCurrentScene(2));
        Driver.Ride(false);
        GameObject[] segments = Driver.Get<RoadManger>().segments;
        Assert.All(segments, s => Assert.Equal("Road3", s.GetComponent<Renderer>().material.mainTexture.name));
        // Road index 2, counted from 0, is the third road, Road3. The three segments sit 100
        // apart; five seconds on, the one at 0 has moved to 300, 100 beyond the farthest, while
        // the others stay.
        Assert.Equal(new[] { 200f, 0, 100 }, segments.Select(s => s.transform.position.z));
        Driver.Do("wait 5");
        Assert.Equal(new[] { 200f, 300, 100 }, segments.Select(s => s.transform.position.z));
    }

    [Fact]
    public void PassingACarRaisesBonusLabelsAndPays()
    {
        Driver.Start();
        Driver.Ride(false);
        Place(0, 1, MotoControl.currentPostion.z + 10);
        string printed = Driver.Do("wait 2");
        GameObject label = Driver.Obj("Bonus/Bonus1(Clone)");
        Assert.Equal(("+20", -200f), (label.GetComponent<UILabel>().text, label.GetComponent<TweenPosition>().from.x));
        Assert.Contains("[sound] coins", printed);
        // The ride's own PlayerModel sits in PlayUI's private player field, read by reflection;
        // passing one car counts 30 experience there.
        PlayerModel ride = (PlayerModel)typeof(PlayUI).GetField("player", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Driver.Get<PlayUI>());
        Assert.Equal(30, ride.playerExp);
    }

    [Fact]
    public void LevelRisesWithTheDistanceAndSpeedsUp()
    {
        Driver.Start();
        // A level distance of 10 brings level 2 within a second, raising maxSpeed to 37;
        // Driver.Reset returned gameLevel to 1 beforehand.
        Driver.Ride(false).levelDistance = 10;
        Driver.Do("wait 1");
        Assert.Equal((2, "Level-2", 37f), (Common.gameLevel, Driver.Text("Level"), MotoControl.maxSpeed));
        Assert.True(Driver.Active("SpeedUp") && Driver.Active("Lights"));
        Driver.Do("wait 3");
        Assert.False(Driver.Active("SpeedUp"));
    }

    [Fact]
    public void CameraTiltsDownInTheTunnelAndBackOut()
    {
        Driver.Start();
        // Frames are stepped until the bike passes z = 81 and then 121, so each one-second wait
        // starts from a known point on the road.
        MotoControl bike = Driver.Ride(false);
        while (bike.transform.position.z < 81) PlayerLoop.Frame();
        Driver.Do("wait 1");
        Assert.InRange(Camera.main.transform.localEulerAngles.x, 33, 34);
        while (bike.transform.position.z < 121) PlayerLoop.Frame();
        Driver.Do("wait 1");
        Assert.InRange(Camera.main.transform.localEulerAngles.x, 47, 48);
    }

    [Fact]
    public void PauseHoldsTheRideUntilGoOnThenReplayAndMainMenu()
    {
        Driver.Start();
        MotoControl bike = Driver.Ride(false);
        Driver.Do("click PauseBtn");
        float z = bike.transform.position.z;
        Driver.Do("wait 2", "click Sound", "click Vibrate");
        // While paused, two seconds leave the bike's z unchanged with timeScale 0, and the pause
        // panel's Sound and Vibrate buttons store their options off at once.
        Assert.Equal((z, 0f, false, false), (bike.transform.position.z, Time.timeScale, GameStatus.GetSoundStatus(), GameStatus.GetVibrateStatus()));
        Assert.Equal("pause_btn_sound_close", Driver.Obj("PausePlane/Sound").GetComponent<UIButton>().normalSprite);
        Driver.Do("click GoOn", "wait 1");
        Assert.True(bike.transform.position.z > z && !Driver.Active("PausePlane") && !Common.isPause);
        Driver.Do("key Escape");
        Assert.True(Common.isPause && Driver.Active("PausePlane"));
        Assert.Contains("[scene] GamePlay", Driver.Do("click Replay"));
        Assert.Equal((1, 1f, false), (Common.showADTimes, Time.timeScale, Common.isPause));
        Assert.Contains("[scene] HomePage", Driver.Do("wait 2.2", "key F12", "click MainMenu"));
        Assert.Equal((2, 1f, false, 1), (Common.showADTimes, Time.timeScale, Common.isPause, Common.gameLevel));
    }

    [Fact]
    public void CrashShakesVibratesSavesTheBestAndShowsGameOverLater()
    {
        Driver.Start();
        Driver.Ride(false);
        Driver.Do("wait 1");
        CrashAhead();
        Assert.Equal(0, MotoControl.currentSpeed);
        Vector3 shaken = Camera.main.transform.position;
        Driver.Do("wait 0.5");
        Assert.NotEqual(shaken.ToString(), Camera.main.transform.position.ToString());
        Assert.Contains("[vibrate]", Driver.Printed);
        // The best score is saved right after the crash, before the game over panel; it appears
        // 2.1 s after the crash with NewRecord, the old best being 0.
        Assert.True(Driver.Save().bestSocre > 0 && !Driver.Active("GameOverPlane"));
        Driver.Do("wait 1.6");
        Assert.True(Driver.Active("GameOverPlane") && Driver.Active("NewRecord"));
    }

    [Fact]
    public void GameOverCountsUpThenSubmitsAndSavesOnMenu()
    {
        Driver.Start(Driver.Player(100, best: 1000000));
        Driver.Ride(false);
        CrashAhead();
        Driver.Do("wait 2.1");
        Assert.False(Driver.Active("Menu") || Driver.Active("Replay") || Driver.Active("Submit"));
        Driver.Do("wait 5");
        PlayerModel ride = Driver.Save();
        Assert.True(Driver.Active("Menu") && Driver.Active("Replay") && Driver.Active("Submit") && Driver.Active("GameOver"));
        Assert.Equal(("+" + ride.coins, ((int)ride.score).ToString(), "1000000"), (Driver.Text("GameOverPlane/Coins"), Driver.Text("GameOverPlane/Score"), Driver.Text("Best")));
        string printed = Driver.Do("click Submit", "click Menu");
        Assert.Contains("[leaderboard] 1000000", printed);
        Assert.Contains("[scene] HomePage", printed);
        Assert.Equal((100 + ride.coins, 20), (Driver.Save().totalCoins, Driver.Save().playerTotalExp));
    }

    [Fact]
    public void GameOverCarriesExperiencePastALevelUp()
    {
        // From 190 experience the ride's gain passes the level-up: the panel shows lv.2, and on
        // Replay the save holds level 2 with only 10 left over.
        Driver.Start(Driver.Player(exp: 190));
        Driver.Ride(false);
        CrashAhead();
        Driver.Do("wait 6");
        Assert.Equal("lv.2", Driver.Text("GameOverPlane/Lv"));
        Driver.Do("click Replay");
        Assert.Equal((2, 10), (Driver.Save().playerLevel, Driver.Save().playerTotalExp));
    }

    [Theory]
    [InlineData(true, 26.9f, 15)]
    [InlineData(true, 26.5f, 5)]
    [InlineData(false, 26.9f, 15)]
    [InlineData(false, 26.5f, 5)]
    public void RideCoinsFollowTheShownSpeed(bool mph, float speed, int coins)
    {
        Driver.Start();
        Driver.Do("click Play");
        Driver.Get<MotoControl>().enabled = false;
        Common.isMph = mph;
        // With the controller off this speed stays fixed. Through the factor 3.6, 26.9 shows as 96
        // km/h or 60 mph and 26.5 as 95 or 59; either unit gives 15 coins against 5 on top of 50.
        MotoControl.currentSpeed = speed;
        Driver.Do("wait 1.5");
        Driver.Get<PlayUI>().gameObject.SendMessage("GameOver");
        Assert.Equal(50 + coins, Driver.Save().coins);
    }
}
