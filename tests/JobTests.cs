/*
 * Each fact starts the game afresh with Play.Start, which resets the engine and clears the static
 * fields of the game and plugin assemblies. It then drives the game through Play's console
 * commands, taps and holds, and checks what the engine drew (Engine.Drawn), what it logged
 * (Engine.Log) and the state of the game's singletons and PlayerPrefs. Every Play.Run also fails
 * the test if any log entry starts with Error. Because all this state is static and shared,
 * Play.cs turns off parallel test runs, and each test relies only on what its own Play.Start sets
 * up. Cash starts at 5000 and the garage's first car is Oldie, and several expected numbers below
 * build on both.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of the list in the design, played from a fresh start.
public class JobTests
{
    [Fact]
    public void SplashShowsTheLogoAndLoadingThenTheMenu()
    {
        // Sixty frames, fewer than Play.Start's default of 70, stop while the splash still shows
        // the logo; the next two waits step it on to the loading text and then to level 1, the
        // menu.
        Play.Start(frames: 60);
        Assert.Contains(Engine.Drawn, d => d.Image == "logo");
        Play.Run("wait 1");
        Assert.True(Play.Shows("Loading: 90%"));
        Play.Run("wait 1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(Play.Shows("Play"));
    }

    [Fact]
    public void MainMenuOpensTheGarageOptionsLinksAndTheExitPrompt()
    {
        Play.Start();
        Play.Run("click Play", "wait 60");
        Car oldie = Garage.Instance.Cars[0];
        Assert.True(Play.Shows("Race"));
        // The menu camera is expected at Oldie's position plus (0, 2, -6). Dotting the difference
        // with Vector3.one adds its three components, so what is checked is that their sum is
        // below 0.01.
        Assert.True(Vector3.Dot(MenuCamera.Instance.transform.position - oldie.transform.position - new Vector3(0, 2, -6), Vector3.one) < 0.01f);
        Play.Run("click Back", "click Options");
        Assert.True(Play.Shows("Sound"));
        // With no screen open over the main menu, back raises the exit prompt. Back inside the
        // prompt returns to the menu.
        Play.Run("click Back", "click Rate", "click More Games", "back");
        Assert.True(Play.Logged("Open URL: http://localhost/rate") && Play.Logged("Open URL: http://localhost/more-games"));
        Assert.True(Play.Shows("Do you want to exit?"));
        Play.Run("click Back");
        Assert.True(Play.Shows("Play"));
        // Exit in the prompt sets Engine.QuitRequested through Application.Quit.
        Play.Run("back", "click Exit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void OptionsAreKeptInPlayerPrefs()
    {
        Play.Start();
        Play.Run("click Options", "click Sound", "click Music");
        // Tilt is found by its image, not by text, so it is tapped rather than clicked.
        Play.Tap("tilt");
        Assert.Contains(Engine.Drawn, d => d.Kind == "Toggle(off)" && d.Text == "Sound");
        // The prefs are read with a default of 1, so the expected 0 proves that Sound and Music
        // were written, not merely missing.
        Assert.Equal(0, PlayerPrefs.GetInt(PlayerPrefsKeys.Sound, 1));
        Assert.Equal(0, PlayerPrefs.GetInt(PlayerPrefsKeys.Music, 1));
        Assert.Equal((int)PlayerControlType.Tilt, PlayerPrefs.GetInt(PlayerPrefsKeys.ControlType));
    }

    [Fact]
    public void GarageUnlocksAndUpgradesACar()
    {
        Play.Start();
        Play.Run("click Play", "click >");
        // After > the garage shows the second car, Sprinter, still locked: its $3000 shows and
        // Race does not. Cash goes from 5000 to 2000 after the unlock and to 1000 after one
        // upgrade. That upgrade also raises the shown speed from 115 to 122 km/h and stores level
        // 1 under sprinter_speed.
        Assert.True(Play.Shows("$3000") && !Play.Shows("Race"));
        Play.Tap("unlock");
        Assert.True(Play.Shows("$2000") && Play.Shows("Race") && Play.Shows("115 km/h"));
        Play.Tap("upgrade");
        Assert.True(Play.Shows("$1000") && Play.Shows("122 km/h"));
        Assert.Equal(1, PlayerPrefs.GetInt("sprinter_speed"));
        Play.Run("click Store");
        Assert.True(Play.Shows("10,000 cash"));
    }

    [Fact]
    public void StoreBuysThroughBillingAndAnswersUnpaid()
    {
        Play.Start();
        Play.Run("click Play", "click Store");
        // Play.Start clears GoogleIAB.paid along with every other static, so billing answers
        // unpaid. The request shows Purchasing..., then Purchase failed. in place of the pack
        // list, and cash stays at 5000. Back and 120 frames of waiting return to the list.
        Play.Tap("buy");
        Assert.True(Play.Shows("Purchasing...") && Play.Logged("Google billing: purchase cash_10000"));
        Play.Run("wait 1");
        Assert.True(Play.Shows("Purchase failed.") && !Play.Shows("10,000 cash"));
        Play.Run("click Back", "wait 120");
        Assert.True(Play.Shows("10,000 cash") && Play.Shows("Store"));
        Assert.Equal(5000, StoreManager.Instance.Cash);
    }

    [Fact]
    public void ARaceStartsWithTheChosenTypeTimeAndCar()
    {
        Play.Start();
        // Level 2 is the race scene. The player drives the selected first car, Oldie, and the
        // clock starts at 120.0 s.
        Play.Race("Two Way", "Night");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(GameType.TwoWay, GameInfo.Instance.GameType);
        Assert.Equal(TimeOfDay.Night, GameInfo.Instance.TimeOfDay);
        Assert.Equal("Oldie", Play.Player.Name);
        Assert.True(Play.Shows("120.0 s") && Play.Shows("Pause"));
    }

    [Fact]
    public void RaceDrivesByKeyboardAmongTrafficWithTheCameraFollowing()
    {
        // Editor mode makes Application.platform LinuxEditor. After W and then D are held through
        // the key command, the player must be faster than 20 and over half a unit right of lane
        // 2's centre. Every spawned road part must lie less than 400 ahead of it, and the follow
        // camera must sit more than 2 above and more than 5 behind.
        Play.Start(editor: true);
        Play.Race("One Way");
        Play.Run("key W 360", "key D 30");
        Assert.True(Play.Player.Speed > 20f);
        Assert.True(Play.Player.transform.position.x > Track.Instance.GetLanePosition(2) + 0.5f);
        Assert.NotEmpty(Track.Instance.SpawnedTraffic);
        Assert.All(Track.Instance.SpawnedParts, p => Assert.True(p.transform.position.z < Play.Player.transform.position.z + 400));
        Vector3 camera = Play.Find<GameCamera>().transform.position - Play.Player.transform.position;
        Assert.True(camera.y > 2f && camera.z < -5f);
        Assert.True(Play.Logged("Sound: engine (loop)"));
    }

    [Fact]
    public void HudShowsSpeedDistanceScoreTimeDurabilityAndBonuses()
    {
        Play.Start();
        Play.Race("One Way");
        Play.Hold("accelerator", 400);
        GameManager game = GameManager.Instance;
        // After 400 frames on the accelerator, the HUD shows 096 km/h, padded to three digits, and
        // the High speed bonus. Distance is z times 0.001, in km with one decimal, and the score
        // is shown as a whole number. The time has fallen from 120 to below 114, and the
        // durability bar is 290 wide.
        Assert.True(Play.Shows("096 km/h") && Play.Shows("High speed"));
        Assert.True(Play.Shows((Play.Player.transform.position.z * 0.001f).ToString("#0.0") + " km"));
        Assert.True(game.Score > 0 && Play.Shows(game.Score.ToString("#0")));
        Assert.True(game.RemainingTime < 114 && Play.Shows(game.RemainingTime.ToString("#0.0") + " s"));
        Assert.Contains(Engine.Drawn, d => d.Image == "durability" && d.Rect.width == 290);
    }

    [Fact]
    public void CrashCostsDurabilityBySpeedAndEndsTheRaceAtNone()
    {
        Play.Start();
        Play.Race("One Way");
        // The van rams at 15 above the player's speed and takes 25 of the 100 durability, as the
        // bands in RuleTests give, with the crash sound and a Sparks clone. A second ram at 40
        // takes the rest and ends the race on the Total score screen.
        Play.RamPlayer(15);
        Play.Run("wait 5");
        Assert.Equal(75, Play.Player.Durability);
        Assert.True(Play.Logged("Sound: crash"));
        Assert.Contains(Engine.objects, o => o.name == "Sparks(Clone)");
        Play.RamPlayer(40);
        Play.Run("wait 5");
        Assert.Equal(0, Play.Player.Durability);
        Assert.True(GameManager.Instance.GameOver && Play.Shows("Total score"));
    }

    [Fact]
    public void PauseFreezesTheRaceAndLeadsBackRestartOrToTheMenu()
    {
        Play.Start();
        Play.Race("One Way");
        Play.Hold("accelerator", 60);
        Play.Run("click Pause");
        float z = Play.Player.transform.position.z, time = GameManager.Instance.RemainingTime;
        Play.Run("wait 30");
        // Pause sets timeScale to 0, so for 30 frames neither z nor RemainingTime changes; Return
        // lets both move again.
        Assert.True(Play.Shows("Paused") && Time.timeScale == 0);
        Assert.Equal(z, Play.Player.transform.position.z);
        Assert.Equal(time, GameManager.Instance.RemainingTime);
        Play.Run("click Return", "wait 10");
        Assert.True(Play.Player.transform.position.z > z && GameManager.Instance.RemainingTime < time);
        // Back toggles the pause: the first back pauses, the second resumes with Pause shown and
        // timeScale 1, and the third pauses again.
        Play.Run("back", "back");
        Assert.True(!GameManager.Instance.Paused && Time.timeScale == 1 && Play.Shows("Pause") && !Play.Shows("Paused"));
        Play.Run("back");
        Assert.True(Play.Shows("Paused"));
        Play.Run("click Restart");
        // Restart puts the clock back to 120 and the player back to z 0, each checked to one
        // decimal place. Leaving through Menu then shows Resume and an AdMob interstitial.
        Assert.Equal(120, GameManager.Instance.RemainingTime, 1);
        Assert.Equal(0, Play.Player.transform.position.z, 1);
        Play.Run("click Pause", "click Menu", "wait 120");
        Assert.True(Play.Shows("Resume") && Play.Logged("AdMob: interstitial shown"));
    }

    [Fact]
    public void GameOverShowsTheScoresAddsTheCashAndSubmitsAfterSignIn()
    {
        Play.Start();
        Play.Race("One Way");
        Play.Hold("accelerator", 300);
        // Setting RemainingTime just above 0 ends the race on the next wait. The rounded score
        // then shows with N/A, the earned $score and the new total $5000+score, which is also the
        // stored cash. Submit Score signs in to Play Games first, reports the score and then
        // disappears.
        GameManager.Instance.RemainingTime = 0.01f;
        Play.Run("wait 1");
        int score = Mathf.RoundToInt(GameManager.Instance.Score);
        Assert.True(score > 0 && Play.Shows(score.ToString()) && Play.Shows("N/A"));
        Assert.True(Play.Shows("$" + score) && Play.Shows("$" + (5000 + score)));
        Assert.Equal(5000 + score, StoreManager.Instance.Cash);
        Play.Run("click Submit Score", "wait 1");
        Assert.True(Play.Logged("Play Games: signing in") && Play.Logged("Score " + score + " submitted"));
        Assert.False(Play.Shows("Submit Score"));
        Play.Run("click Restart");
        Assert.False(GameManager.Instance.GameOver);
    }

    [Fact]
    public void LeaderboardsSignInAndListTheSubmittedScoreOfTheirMode()
    {
        Play.Start();
        // Two clicks in successive frames sign in and show the leaderboards only once.
        Play.TapTwice("Leaderboards");
        Assert.True(Play.Logged("Play Games: signing in"));
        Assert.Equal(1, Engine.Log.Count(l => l.Contains("Play Games: leaderboards shown")));
        Play.Race("Two Way");
        Play.Hold("accelerator", 300);
        GameManager.Instance.RemainingTime = 0.01f;
        Play.Run("wait 1", "click Submit Score", "click Menu", "click Back", "click High Scores", "click Two Way");
        // The Social stub filters reported scores by board id and ranks them from 1 under Local
        // User. So the Two Way board lists the submitted score as rank 1, and the One Way board
        // shows Player but no Local User entry.
        Assert.True(Play.Shows("1") && Play.Shows("Local User") && Play.Shows(GameManager.Instance.Score.ToString("#0")));
        Play.Run("click Back", "click One Way");
        Assert.True(Play.Shows("Player") && !Play.Shows("Local User"));
    }

    [Fact]
    public void SharingRewardsCashOnceAndTheTeaserBlinksUntilBothAreDone()
    {
        Play.Start();
        // The teaser drawn at (40, 500) blinks while a share is still undone, and each share pays
        // 5000 once. Facebook takes cash from 5000 to 10000 and hides its button. Two quick
        // Twitter clicks post once, raising cash to 15000. With both shares done, the teaser is
        // gone after 60 frames.
        Assert.Contains(Engine.Drawn, d => d.Rect.x == 40 && d.Rect.y == 500);
        Play.Run("click Share on Facebook", "wait 1");
        Assert.Equal(10000, StoreManager.Instance.Cash);
        Assert.False(Play.Shows("Share on Facebook"));
        Play.TapTwice("Share on Twitter");
        Assert.Equal(1, Engine.Log.Count(l => l.StartsWith("Twitter: posted")));
        Assert.Equal(15000, StoreManager.Instance.Cash);
        Play.Run("wait 60");
        Assert.DoesNotContain(Engine.Drawn, d => d.Rect.x == 40 && d.Rect.y == 500);
    }

    [Fact]
    public void AdsShowBannersAndInterstitialsAndTheMoreGamersBannerOpensItsLink()
    {
        // In 150 frames the menu banner, an interstitial and both More Gamers banner sizes are
        // requested. Tapping 10 units inside the drawn More Gamers banner opens its link and logs
        // the analytics click.
        Play.Start(frames: 150);
        Assert.True(Play.Logged("AdMob: banner menu-banner") && Play.Logged("AdMob: interstitial shown"));
        Assert.True(Play.Logged("More Gamers: banner Square requested") && Play.Logged("More Gamers: banner Smart requested"));
        Rect banner = Engine.Drawn.First(d => d.Image != null && d.Image.StartsWith("More Gamers")).Rect;
        Play.Run("tap " + (banner.x + 10) + " " + (banner.y + 10));
        Assert.True(Play.Logged("Open URL: http://localhost/more-gamers") && Play.Logged("Analytics: More Gamers click"));
    }

    [Fact]
    public void ResumeStartsTheSameRaceAgain()
    {
        Play.Start();
        // Sprinter is unlocked and raced One on One at Night, then left through Menu. Resume must
        // reload level 2 with the same car, a rival and the night setting.
        Play.Run("click Play", "click >");
        Play.Tap("unlock");
        Play.Run("click Race", "click One on One", "click Night");
        Play.Hold("accelerator", 60);
        Play.Run("click Pause", "click Menu", "wait 2");
        Assert.True(Play.Shows("Resume") && Play.Shows("Race"));
        Play.Run("click Resume");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal("Sprinter", Play.Player.Name);
        Assert.True(Car.OpponentInstance && GameInfo.Instance.TimeOfDay == TimeOfDay.Night);
    }

    [Fact]
    public void ProgressOutlivesARestartOfTheProgram()
    {
        // Both starts load the same temporary file through PlayerPrefs.UseFile. The stub's SetInt
        // changes only memory, so what the second start reads proves the game called Save. The
        // file can be deleted right away because UseFile has already read it. Cash 2000 is 5000
        // less the 3000 unlock, and Sound stays off.
        string file = Path.GetTempFileName();
        Play.Start(prefsFile: file);
        Play.Run("click Play", "click >");
        Play.Tap("unlock");
        Play.Run("click Back", "click Options", "click Sound");
        Play.Start(prefsFile: file);
        File.Delete(file);
        Assert.Equal(2000, StoreManager.Instance.Cash);
        Play.Run("click Options");
        Assert.Contains(Engine.Drawn, d => d.Kind == "Toggle(off)" && d.Text == "Sound");
        Play.Run("click Back", "click Play");
        Assert.True(Play.Shows("Race") && Play.Shows("115 km/h"));
    }

    [Theory]
    [InlineData(false, true, false)]
    [InlineData(true, true, true)]
    public void PlatformDependentObjectsStayOnTheirPlatforms(bool editor, bool touchControls, bool editorObject)
    {
        // Application.platform is LinuxEditor only when editor is true. The hint object is
        // inactive while PlatformDependent is added and given LinuxEditor, and is then activated;
        // it stays active only on that platform. The touch Accelerator stays active on both
        // platforms.
        Play.Start(editor);
        Play.Race("One Way");
        GameObject keyboardHint = new GameObject("Keyboard hint");
        keyboardHint.SetActive(false);
        keyboardHint.AddComponent<PlatformDependent>().Platforms.Add(RuntimePlatform.LinuxEditor);
        keyboardHint.SetActive(true);
        Assert.Equal(editorObject, keyboardHint.activeSelf);
        Assert.Equal(touchControls, Play.Find<Accelerator>().gameObject.activeSelf);
    }

    /// <summary>
    /// Marker is a component that implements IMarker, used by the GetInterface test below.
    /// </summary>
    public interface IMarker { }
    public class Marker : MonoBehaviour, IMarker { }

    [Fact]
    public void GetInterfaceFindsComponentsByInterfaceOnly()
    {
        Play.Start();
        // GetInterface and GetInterfaces find the Marker through IMarker. Asked for a class type,
        // Marker or even the object's own Menu, they return null or nothing, and the Marker case
        // logs that it is not an actual interface.
        Marker marker = Menu.Instance.gameObject.AddComponent<Marker>();
        Assert.Same(marker, Menu.Instance.GetInterface<IMarker>());
        Assert.Equal(new IMarker[] { marker }, Menu.Instance.GetInterfaces<IMarker>());
        Assert.Null(Menu.Instance.GetInterface<Marker>());
        Assert.Empty(Menu.Instance.GetInterfaces<Menu>());
        Assert.True(Play.Logged("Marker: is not an actual interface!"));
    }
}
