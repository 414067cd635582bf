/*
 * Each test starts the game through Play.Start and checks a rule that the JobTests rest on: crash
 * damage, upgrade and lock prefs, lane geometry, track and traffic streaming, traffic and rival
 * behaviour, garage, store and cash, bonuses, scoring, menu navigation, sharing and steering.
 * Several tests reach past the UI: they set PlayerPrefs, move cars, spawn traffic with Play.Spawn
 * or ram the player with Play.RamPlayer. One invokes a private TrafficCar coroutine by reflection.
 * Each then runs frames and reads the resulting state. Some facts call Play.Start twice, and each
 * call gives a fresh world for a second case.
 */
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on, related cases grouped.
public class RuleTests
{
    /// <summary>
    /// RamPlayer launches a van from 4.4 behind at the player's velocity plus the given speed, so
    /// speed is the closing speed. Damage rises in bands: 1 costs nothing, 4 costs 5, 10 costs 10,
    /// 15 costs 25, 25 costs 50 and 35 costs all 100. The race is over exactly when durability
    /// reaches 0.
    /// </summary>
    [Theory]
    [InlineData(1, 100)]
    [InlineData(4, 95)]
    [InlineData(10, 90)]
    [InlineData(15, 75)]
    [InlineData(25, 50)]
    [InlineData(35, 0)]
    public void CollisionDamageFollowsTheSpeedBands(float speed, float durability)
    {
        Play.Start();
        Play.Race("One Way");
        Play.RamPlayer(speed);
        Play.Run("wait 20");
        Assert.Equal(durability, Play.Player.Durability);
        Assert.Equal(durability == 0, GameManager.Instance.GameOver);
    }

    [Fact]
    public void UpgradeLevelsAndLocksComeFromPlayerPrefs()
    {
        // Only 30 frames run before the prefs are set and 40 after, which adds up to the default
        // 70. Both cars must come out unlocked, Oldie with oldie_locked at 1. With oldie_speed at
        // 2, the speed level is 2 and AbsoluteSpeed settles near 34 after 420 frames of
        // accelerating.
        Play.Start(frames: 30);
        PlayerPrefs.SetInt("oldie_locked", 1);
        PlayerPrefs.SetInt("sprinter_locked", 0);
        PlayerPrefs.SetInt("oldie_speed", 2);
        Play.Run("wait 40");
        Assert.False(Garage.Instance.Cars[0].Locked);
        Assert.False(Garage.Instance.Cars[1].Locked);
        Play.Race("One Way");
        Play.Hold("accelerator", 420);
        Assert.Equal(2, Play.Player.SpeedLevel);
        Assert.InRange(Play.Player.AbsoluteSpeed, 33.9f, 34.2f);
    }

    [Fact]
    public void TrackLanesSitAroundTheMiddleAndACarTakesTheNearest()
    {
        Play.Start();
        Play.Race("One Way");
        Track track = Track.Instance;
        // Lanes are 3.2 apart and symmetric about x 0 (-4.8, -1.6, 1.6, 4.8), compared after
        // rounding to one decimal. GetCarLane picks the nearest lane: -0.1 gives lane 1 and 0.1
        // gives lane 2. 3.5 gives lane 3, being 1.3 from 4.8 against 1.9 from 1.6. -10, beyond the
        // road, gives lane 0.
        Assert.Equal(new[] { -4.8f, -1.6f, 1.6f, 4.8f }, Enumerable.Range(0, 4).Select(i => Mathf.RoundToInt(track.GetLanePosition(i) * 10) / 10f));
        foreach (float[] xLane in new[] { new[] { -0.1f, 1 }, new[] { 0.1f, 2 }, new[] { 3.5f, 3 }, new[] { -10f, 0 } })
        {
            Play.Player.transform.position = new Vector3(xLane[0], 0, 0);
            Assert.Equal((int)xLane[1], track.GetCarLane(Play.Player));
        }
    }

    [Fact]
    public void TrackKeepsRoadAndTrafficAroundThePlayer()
    {
        Play.Start();
        Play.Race("One Way");
        Play.Hold("accelerator", 360);
        Track track = Track.Instance;
        float z = Play.Player.transform.position.z;
        // Sorted by z, each road part must start where the one before ends (its z plus its
        // TrackPart Length), to three decimals. The spawned road must reach SpawnAheadDistance
        // past the player, and the first part must end no more than DespawnDistance behind it.
        // Every spawned part and car must still be parented under PartParent or TrafficParent, so
        // the lists and the scene agree.
        GameObject[] parts = track.SpawnedParts.OrderBy(p => p.transform.position.z).ToArray();
        for (int i = 1; i < parts.Length; i++)
            Assert.Equal(parts[i - 1].transform.position.z + parts[i - 1].GetComponent<TrackPart>().Length, parts[i].transform.position.z, 3);
        Assert.True(track.SpawnedLength >= z + track.SpawnAheadDistance);
        Assert.True(parts[0].transform.position.z + parts[0].GetComponent<TrackPart>().Length + track.DespawnDistance >= z);
        Assert.Equal(track.SpawnedParts.Count, Engine.objects.Count(o => o.transform.parent == track.PartParent.transform));
        Assert.NotEmpty(track.SpawnedTraffic);
        Assert.All(track.SpawnedTraffic, t => Assert.True(t.transform.position.z + track.TrafficDespawnDistance >= z));
        Assert.Equal(track.SpawnedTraffic.Count, Engine.objects.Count(o => o.transform.parent == track.TrafficParent.transform));
    }

    [Fact]
    public void TwoWayTrafficDrivesTheOtherWayOnTheLeftUprightAndNeverTurnsIntoIt()
    {
        Play.Start();
        Play.Race("Two Way");
        int oncoming = 0;
        // Twelve rounds of 60 accelerating frames sample the traffic. Each car's direction must
        // match its side: x below 0 means ReverseDirection. Its model must stay upright, with its
        // up axis dotted with world up above 0.9, which allows about 26 degrees of tilt. At least
        // one oncoming car must be seen.
        for (int i = 0; i < 12; i++)
        {
            Play.Hold("accelerator", 60);
            foreach (Car car in Track.Instance.SpawnedTraffic.Select(t => t.GetComponent<Car>()))
            {
                Assert.Equal(car.transform.position.x < 0, car.ReverseDirection);
                if (car.ReverseDirection) oncoming++;
                Assert.True(Vector3.Dot(car.Model.transform.rotation * Vector3.up, Vector3.up) > 0.9f);
            }
        }
        Assert.True(oncoming > 0);
    }

    [Fact]
    public void TimeAndModeObjectsAndBrakeLightsFollowTheRace()
    {
        Play.Start();
        Play.Race("Two Way", "Night");
        // For a Two Way race at Night, Sun and Median Barrier must be inactive, while Street
        // Lights and Oncoming Lane Signs are active. Brake lights rest at alpha 0.7 and go above
        // 0.95 while braking.
        Assert.Equal(new[] { false, true, false, true }, new[] { "Sun", "Street Lights", "Median Barrier", "Oncoming Lane Signs" }.Select(n => Engine.objects.First(o => o.name == n).activeSelf));
        Play.Run("wait 2");
        Assert.Equal(0.7f, Play.Player.BrakeLights[0].renderer.material.color.a, 2);
        Play.Hold("brake", 30);
        Assert.True(Play.Player.BrakeLights[1].renderer.material.color.a > 0.95f);
    }

    // Starts TrafficCar's own lane change on a car, as a close player would.
    private static void Turn(Car car)
    {
        // Turn is looked up by name, and its returned IEnumerator is run as a coroutine on the
        // same TrafficCar. If that private method is renamed, GetMethod gives null; if it gains
        // parameters, Invoke throws.
        TrafficCar traffic = car.GetComponent<TrafficCar>();
        traffic.StartCoroutine((IEnumerator)typeof(TrafficCar).GetMethod("Turn", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(traffic, null));
    }

    [Fact]
    public void TrafficTurnsIntoAFreeLaneAndBrakesForACarAhead()
    {
        Play.Start();
        Play.Race("Two Way");
        // A traffic car starts in lane 2 at z 40. After the turn it must end in lane 3, the free
        // lane on its own side, not lane 1 on the oncoming side. A car with no controller is then
        // placed 15 ahead, which must make it brake above 0.9 and stay more than 2 below its
        // MaximumSpeed.
        Car car = Play.Spawn(new Vector3(Track.Instance.GetLanePosition(2), 0, 40), CarControlType.Traffic);
        Play.Run("wait 1");
        Turn(car);
        Play.Run("wait 90");
        Assert.Equal(3, Track.Instance.GetCarLane(car));
        Play.Spawn(car.transform.position + Vector3.forward * 15);
        Play.Run("wait 30");
        Assert.True(car.Brakes > 0.9f && car.AbsoluteSpeed < car.MaximumSpeed - 2);
    }

    [Fact]
    public void TheRivalLeavesABlockedLaneAndCatchesUpFromFarBehind()
    {
        Play.Start();
        // The rival starts in lane 1, and a car placed 25 ahead of it must push it into another
        // lane within 60 frames. Put 100 behind, it is less than 41 behind one wait later, with a
        // top speed twice the player's. Put 1000 ahead, its top speed falls below 0.45 of the
        // player's within 360 frames.
        Play.Race("One on One");
        Play.Hold("accelerator", 120);
        Car rival = Car.OpponentInstance;
        Assert.Equal(1, Track.Instance.GetCarLane(rival));
        Play.Spawn(rival.transform.position + Vector3.forward * 25);
        Play.Run("wait 60");
        Assert.NotEqual(1, Track.Instance.GetCarLane(rival));
        rival.transform.position = Play.Player.transform.position - Vector3.forward * 100;
        Play.Run("wait 1");
        Assert.True(rival.transform.position.z > Play.Player.transform.position.z - 41);
        Assert.Equal(Play.Player.MaximumSpeed * 2, rival.MaximumSpeed, 1);
        rival.transform.position = Play.Player.transform.position + Vector3.forward * 1000;
        Play.Run("wait 360");
        Assert.True(rival.MaximumSpeed < Play.Player.MaximumSpeed * 0.45f);
    }

    [Fact]
    public void GarageSwitchesRoundAndUpgradesUpToTheMaximum()
    {
        Play.Start();
        // From car 0, < gives index 1 and > then gives 0 again, so the selection wraps round, and
        // 0 is stored under GarageSelectedCar; the default of -1 proves the key was written.
        Play.Run("click Play", "click <");
        Assert.Equal(1, Garage.Instance.CurrentCarIndex);
        Play.Run("click >");
        Assert.Equal(0, Garage.Instance.CurrentCarIndex);
        Assert.Equal(0, PlayerPrefs.GetInt(PlayerPrefsKeys.GarageSelectedCar, -1));
        // Tap hits the first drawn upgrade image. Five taps raise speed to the maximum of 5, after
        // which its button is gone, so the sixth tap raises acceleration and three buttons remain.
        // Four more taps take acceleration to 5 and spend the 5000 starting cash down to 0.
        for (int i = 0; i < 6; i++) Play.Tap("upgrade");
        Car oldie = Garage.Instance.CurrentCar;
        Assert.Equal(new[] { 5, 1, 0, 0 }, new[] { oldie.SpeedLevel, oldie.AccelerationLevel, oldie.HandlingLevel, oldie.BrakesLevel });
        Assert.Equal(3, Engine.Drawn.Count(d => d.Image == "upgrade"));
        for (int i = 0; i < 4; i++) Play.Tap("upgrade");
        Assert.Equal(0, StoreManager.Instance.Cash);
        Assert.DoesNotContain(Engine.Drawn, d => d.Image == "upgrade");
        Assert.Equal(5, PlayerPrefs.GetInt("oldie_acceleration"));
    }

    [Fact]
    public void FundsAreNeverSpentBeyondTheCashAndPaidPurchasesAddTheirPack()
    {
        Play.Start();
        // With 5000 cash, removing 5001 is refused, while 4000 goes through and leaves 1000 saved
        // in the Cash pref. With only 1000, the unlock control is drawn as unlock (not enough
        // cash), and tapping it leaves the car locked.
        Assert.False(StoreManager.Instance.RemoveFunds(5001));
        Assert.True(StoreManager.Instance.RemoveFunds(4000));
        Assert.Equal(1000, PlayerPrefs.GetInt(PlayerPrefsKeys.Cash));
        Play.Run("click Play", "click >");
        Play.Tap("unlock (not enough cash)");
        Assert.True(Garage.Instance.CurrentCar.Locked);
        // Play.Start clears GoogleIAB.paid with all the other statics, so it is set here to get a
        // paid answer. The click at (940, 320) buys a pack worth 50000, taking cash from 1000 to
        // 51000.
        GoogleIAB.paid = true;
        Play.Run("click Store");
        Engine.Click = new Vector2(940, 320);
        Play.Run("wait 3");
        Assert.True(Play.Shows("Purchase complete!"));
        Assert.Equal(51000, StoreManager.Instance.Cash);
        // Once billing is marked unsupported, buying shows the not-supported message, and the
        // message is still shown after Back.
        StoreManager.Instance.AndroidBillingSupported = false;
        Play.Run("wait 120");
        Play.Tap("buy");
        Assert.True(Play.Shows("Billing is not supported on this device."));
        Play.Run("click Back");
        Assert.True(Play.Shows("Billing is not supported on this device."));
    }

    // Clears the road of traffic and spawns no more.
    private static Track NoTraffic()
    {
        Track track = Track.Instance;
        track.TrafficSpawnAheadDistance = -10000;
        // Destroy leaves the list as it is, so the list is also cleared to keep SpawnedTraffic
        // matching the scene.
        foreach (GameObject t in track.SpawnedTraffic) Object.Destroy(t);
        track.SpawnedTraffic.Clear();
        return track;
    }

    [Fact]
    public void BonusesCountOnlyUnderTheirRules()
    {
        Play.Start();
        Play.Race("One on One");
        // The road is cleared and filled by hand: a car in lane 3 at z 40, an oncoming car in lane
        // 0 at z 60, and the rival moved to lane 0, 30 behind. After 240 frames, one overtake must
        // count, InfrontOfOpponent must lie between 0.1 and 4, and no Opposite bonus may accrue.
        // Sixty more frames must leave Overtakes at 1, so a passed car counts once.
        Track track = NoTraffic();
        track.SpawnedTraffic.Add(Play.Spawn(new Vector3(track.GetLanePosition(3), 0, 40)).gameObject);
        Car oncoming = Play.Spawn(new Vector3(track.GetLanePosition(0), 0, 60));
        oncoming.ReverseDirection = true;
        track.SpawnedTraffic.Add(oncoming.gameObject);
        Car.OpponentInstance.transform.position = new Vector3(track.GetLanePosition(0), 0, -30);
        Play.Hold("accelerator", 240);
        GameManager game = GameManager.Instance;
        Assert.Equal(1, game.Overtakes);
        Assert.InRange(game.InfrontOfOpponent, 0.1f, 4f);
        Assert.Equal(0, game.Opposite);
        Play.Hold("accelerator", 60);
        Assert.Equal(1, game.Overtakes);

        Play.Start();
        Play.Race("Two Way");
        // In Two Way, the player drives in lane 0, the oncoming side, on an empty road. Opposite
        // must stay 0 for the first 120 frames and reach 1.5 to 3 after 180 more. With no rival,
        // InfrontOfOpponent stays 0.
        Play.Player.transform.position = new Vector3(NoTraffic().GetLanePosition(0), 0, 0);
        Play.Hold("accelerator", 120);
        Assert.Equal(0, GameManager.Instance.Opposite);
        Play.Hold("accelerator", 180);
        Assert.InRange(GameManager.Instance.Opposite, 1.5f, 3f);
        Assert.Equal(0, GameManager.Instance.InfrontOfOpponent);
    }

    [Fact]
    public void TimeRunsOutIntoOneGameOverThatPaysTheScore()
    {
        Play.Start();
        Play.Race("One Way");
        Play.Hold("accelerator", 240);
        GameManager game = GameManager.Instance;
        // Setting RemainingTime to 0.05 must end the race within four waits and leave the time at
        // exactly 0. The score must equal the weighted sum of distance, high speed and overtakes,
        // and the leaderboard button holds it rounded. Cash gains the score times ScoreFactor,
        // rounded. Sixty more frames must change neither distance nor cash, so game over stops the
        // race and pays only once.
        game.RemainingTime = 0.05f;
        Play.Run("wait 4");
        float score = game.Distance * game.DistanceFactor + game.Highspeed * game.HighspeedFactor + game.Overtakes * game.OvertakesFactor;
        Assert.True(game.GameOver && game.RemainingTime == 0 && score > 0);
        Assert.Equal(score, game.Score, 3);
        Assert.Equal(Mathf.RoundToInt(score), GameOverLeaderboardsButton.Score);
        Assert.Equal(5000 + Mathf.RoundToInt(score * game.ScoreFactor), StoreManager.Instance.Cash);
        float distance = game.Distance;
        Play.Run("wait 60");
        Assert.Equal(distance, game.Distance);
        Assert.Equal(5000 + Mathf.RoundToInt(score * game.ScoreFactor), StoreManager.Instance.Cash);
    }

    [Fact]
    public void MenuDrawsOnlyTheActiveScreenAndBackReturnsToIt()
    {
        Play.Start();
        Play.Run("click Options");
        // With Options active, the main menu's Play is not drawn. Activating an unknown screen
        // logs a message and leaves Options active.
        Assert.False(Play.Shows("Play"));
        Menu.Instance.Activate("Nowhere");
        Assert.True(Play.Logged("No menu screen found with name Nowhere."));
        Assert.Equal("Options", Menu.Instance.ActiveMenuScreen.name);
        // Play.Run fails on any log entry starting with Error, and clearing the log here keeps the
        // entries logged so far out of that check. Back from Options raises the exit prompt and
        // hides Options; back again returns to Options.
        Engine.Log.Clear();
        Play.Run("back");
        Assert.True(Play.Shows("Do you want to exit?") && !Play.Shows("Sound"));
        Play.Run("back");
        Assert.True(Play.Shows("Sound"));
    }

    [Fact]
    public void ASharePaysOnceEvenWhenTappedTwiceBeforeItsAnswer()
    {
        Play.Start();
        // Two Facebook clicks before the answer open the share dialog twice, yet cash rises by
        // 5000 only once, to 10000. Twitter's login dialog is called directly first. After it, the
        // Twitter share still posts and pays once, to 15000, and its button is hidden.
        Play.TapTwice("Share on Facebook");
        Assert.Equal(2, Engine.Log.Count(l => l.StartsWith("Facebook: share dialog")));
        Assert.Equal(10000, StoreManager.Instance.Cash);
        TwitterAndroid.showLoginDialog(false);
        Play.Run("wait 2", "click Share on Twitter");
        Assert.True(Play.Logged("Twitter: posted"));
        Assert.Equal(15000, StoreManager.Instance.Cash);
        Assert.False(Play.Shows("Share on Twitter"));
    }

    [Fact]
    public void TouchArrowsAndTiltSteerTheCar()
    {
        Play.Start();
        Play.Race("One Way");
        // Holding the right arrow for 30 frames at speed must move the player more than 0.3 right
        // of lane 2.
        Play.Hold("accelerator", 120);
        Play.Hold("right", 30);
        Assert.True(Play.Player.transform.position.x > Track.Instance.GetLanePosition(2) + 0.3f);

        Play.Start();
        Play.Run("click Options");
        Play.Tap("tilt");
        Play.Run("click Back");
        Play.Race("One Way");
        // With tilt chosen in Options, the tilt -0.14 command must steer the player more than 0.3
        // left of lane 2, and the left arrow is not drawn.
        Play.Run("tilt -0.14");
        Play.Hold("accelerator", 120);
        Assert.True(Play.Player.transform.position.x < Track.Instance.GetLanePosition(2) - 0.3f);
        Assert.DoesNotContain(Engine.Drawn, d => d.Image == "left");
    }

    [Fact]
    public void TurnLightsBlinkInTheirOwnColourEvenOnACarWithOnlyALeftOne()
    {
        Play.Start(editor: true);
        Play.Race("One Way");
        // The left light is made green at alpha 0; after key A it must still be r 0 and g 1, so
        // blinking keeps the light's own colour.
        Play.Player.LeftTurnLight.renderer.material.color = new Color(0, 1, 0, 0);
        Play.Run("key A 20");
        Color left = Play.Player.LeftTurnLight.renderer.material.color;
        Assert.True(left.r == 0 && left.g == 1);
        Play.Player.RightTurnLight = null;
        // With RightTurnLight null, steering both ways must log no error, which Play.Run checks.
        Play.Run("key D 20", "key A 20");
    }
}
