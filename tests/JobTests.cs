/*
 * Plays the game through text commands sent by Play.Do, one scenario per test, and checks the
 * results in PlayerPrefs, the active scene, the shown objects and the captured console output.
 * Each test gets a fresh world from the Play constructor, which resets PlayerLoop, points
 * PlayerPrefs at a new temporary file and starts the program, so each one begins at the main menu
 * with first-run values. A "wait" after each scene change gives the load time to finish before
 * anything is checked.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each thing the game does, each played from the start through the host.</summary>
public class JobTests : Play
{
    [Fact]
    public void FirstRunWritesDefaultsOnceAndKeepsOneInstance()
    {
        // The temporary prefs file is new, so these are the first-run defaults: 200 cash, a level
        // 8 time of 80 and a 0.2 speed bar.
        Assert.Equal(200, Cash);
        Assert.Equal(0, PlayerPrefs.GetInt("Level1Locked"));
        // Enumerable.Range(2, 14) covers levels 2 through 15, so only level 1 starts unlocked (0)
        // and the other fourteen hold 1.
        Assert.All(Enumerable.Range(2, 14), n => Assert.Equal(1, PlayerPrefs.GetInt("Level" + n + "Locked")));
        Assert.Equal(80, PlayerPrefs.GetInt("Level8Time"));
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("MaxSpeedFillAmount"));

        // Leaving the menu and coming back must leave exactly one GlobalGameObject, not one per
        // visit.
        Do("click MainMenu PlayButtonPressed", "wait 1", "click SelectLevel BackButtonPressed", "wait 1");
        Assert.Equal("Menu", Scene);
        Assert.Single(PlayerLoop.allObjects, o => o.name == "GlobalGameObject");

        // A non-default amount is saved before the restart; reading 75 afterwards shows the second
        // start does not write the defaults again.
        PlayerPrefs.SetInt("CurrentAmount", 75);
        PlayerPrefs.Save();
        PlayerLoop.Reset();
        PlayerPrefs.path = PlayerPrefs.path; // a new run reads the file again
        Program.Start();
        Assert.Equal(75, Cash);
    }

    [Fact]
    public void SoundManagerPlaysClickAndUpgradeClipsAcrossScenes()
    {
        ToGarage();
        var sound = Get<AudioSource>("SoundManager");
        // The clicks on the way to the garage leave the Click clip loaded; an upgrade must swap in
        // Upgrade and play it.
        Assert.Equal("Click", sound.clip.name);
        Do("click Garage MaxSpeedUpgradeButtonPressed");
        Assert.Equal("Upgrade", sound.clip.name);
        Assert.True(sound.isPlaying);
        // SoundManager must stay single after the two scene loads on the way to the garage.
        Assert.Single(PlayerLoop.allObjects, o => o.name == "SoundManager");
    }

    [Fact]
    public void MusicPlaysInMenusPausesWhileDrivingAndResumesOnPauseAndResults()
    {
        // Music is expected on in the menus, off in the Game scene, on while paused and on the
        // LevelFailed screen.
        Assert.True(MusicPlays);
        ToGame();
        Assert.False(MusicPlays);
        Do("click ScriptManager PauseButtonPressed");
        Assert.True(MusicPlays);
        Do("click ScriptManager ResumeButtonPressed");
        Assert.False(MusicPlays);
        Screen("LevelFailed");
        Assert.True(MusicPlays);
        Assert.Single(PlayerLoop.allObjects, o => o.name == "MusicManager");
    }

    [Fact]
    public void MainMenuButtonsAndEscapeQuitPopup()
    {
        // These buttons are checked through the console text that Play captures in output.
        Do("click MainMenu RateUsButtonPressed", "click MainMenu MoreGameButtonPressed", "click MainMenu PrivacyPolicyButtonPressed");
        Assert.Contains("rate the game", output.ToString());
        Assert.Contains("more games", output.ToString());
        Assert.Contains("privacy policy", output.ToString());

        // Escape must open the quit popup and also show an interstitial, seen as its console text.
        Do("key escape");
        Assert.True(Shown("QuitPopUp"));
        Assert.Contains("interstitial", output.ToString());
        Do("click PopupCanvas NoButtonPressed");
        Assert.False(Shown("QuitPopUp"));
        Do("key escape", "click PopupCanvas YesButtonPressed");
        Assert.True(Application.hasQuit);

        // Reset puts Application.hasQuit back to false, which PlayerLoop.Run checks before each
        // frame; the restarted program must then navigate normally.
        PlayerLoop.Reset();
        Program.Start();
        Do("click MainMenu PlayButtonPressed", "wait 1");
        Assert.Equal("SelectLevel", Scene);
    }

    [Fact]
    public void LevelSelectOpensUnlockedLevelsOnly()
    {
        // Level 2 is locked by default, so its button must keep the player in SelectLevel, show
        // Level Locked and write no LevelSelected key.
        Do("click MainMenu PlayButtonPressed", "wait 1", "click SelectLevel LevelButtonPressed 2", "wait 1");
        Assert.Equal("SelectLevel", Scene);
        Assert.Equal("Level Locked", Heading);
        Assert.False(PlayerPrefs.HasKey("LevelSelected"));

        Do("click SelectLevel LevelButtonPressed 1", "wait 1");
        Assert.Equal("ModifyTukTuk", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelSelected"));
    }

    [Fact]
    public void GarageColourPaintsBodyAndIsKeptOnReturn()
    {
        ToGarage();
        // Colour index 3 must give the Green material and be stored as BodyMaterial 3, so it is
        // applied again after leaving and re-entering the garage.
        Do("click Garage ChangeRikshaColourButtonPressed 3");
        Assert.Equal("Green", Get<Renderer>("TukTukBody").material.name);
        Assert.Equal(3, PlayerPrefs.GetInt("BodyMaterial"));

        Do("click Garage BackButtonPressed", "wait 1", "click SelectLevel LevelButtonPressed 1", "wait 1");
        Assert.Equal(3, PlayerPrefs.GetInt("BodyMaterial"));
        Assert.Equal("Green", Get<Renderer>("TukTukBody").material.name);
    }

    [Fact]
    public void GarageUpgradesCostFiftyAndBarsComeBack()
    {
        ToGarage();
        // Four upgrades at 50 each spend the whole 200, and each raises its stat one step, for
        // example MaxSpeed to 60.
        Do("click Garage MaxSteerAngleModificationButtonPressed", "click Garage MaxSpeedUpgradeButtonPressed",
            "click Garage MaxBrakeTorqueUpgradeButtonPressed", "click Garage MaxEngineTorqueUpgradeButtonPressed");
        Assert.Equal("Upgrade Sucessful", Heading);
        Assert.Equal(0, Cash);
        Assert.Equal(50, PlayerPrefs.GetFloat("MaxSteerAngles"));
        Assert.Equal(60, PlayerPrefs.GetFloat("MaxSpeed"));
        Assert.Equal(1500, PlayerPrefs.GetFloat("MaxBreakTorque"));
        Assert.Equal(1500, PlayerPrefs.GetFloat("MaxEngineTorque"));

        // With 0 cash a fifth upgrade is refused and MaxSpeed stays at 60.
        Do("click Garage MaxSpeedUpgradeButtonPressed");
        Assert.Equal("Not Enough Amount", Heading);
        Assert.Equal(60, PlayerPrefs.GetFloat("MaxSpeed"));

        Do("click Garage BackButtonPressed", "wait 1", "click SelectLevel LevelButtonPressed 1", "wait 1");
        // After the garage reloads, each bar must show 0.4, compared to three decimal places.
        Assert.All(new[] { "SpeedBar", "EngineBar", "BrakesBar", "SteeringBar" }, bar => Assert.Equal(0.4f, Get<Image>(bar).fillAmount, 3));
    }

    [Fact]
    public void GarageNavigatesAndShowsCash()
    {
        ToGarage();
        Assert.Equal("200 $", Get<Text>("Cash").text);
        Do("click Garage BackButtonPressed", "wait 1");
        Assert.Equal("SelectLevel", Scene);
        Do("click SelectLevel LevelButtonPressed 1", "wait 1", "key escape", "wait 1");
        Assert.Equal("SelectLevel", Scene);
        Do("click SelectLevel LevelButtonPressed 1", "wait 1", "click Garage NextButtonPressed", "wait 1");
        Assert.Equal("Game", Scene);
    }

    [Fact]
    public void RewardedVideoShowsAtNoCashAndPaysFifty()
    {
        // Zero cash is written after the constructor's first start, so the garage reads 0 and
        // offers the video; watching it adds 50.
        PlayerPrefs.SetInt("CurrentAmount", 0);
        ToGarage();
        Assert.True(Shown("VideoButton"));
        Do("click Garage ShowVideoButtonPressed");
        Assert.Equal(50, Cash);
        Assert.Equal("Congratulations!", Heading);
        Assert.Equal("50 $", Get<Text>("Cash").text);
    }

    [Fact]
    public void LoadingPausesMusicRestoresTimeAndLoadsTheGame()
    {
        ToGame();
        // Pause sets timeScale to 0; restarting from the pause panel must reload Game with
        // timeScale back at 1 and the music still off.
        Do("click ScriptManager PauseButtonPressed", "click ScriptManager RestartButtonPressed", "wait 1");
        Assert.Equal("Game", Scene);
        Assert.Equal(1, Time.timeScale);
        Assert.False(MusicPlays);
    }

    [Fact]
    public void LevelStartShowsColourLevelTimeHelloAndCash()
    {
        // Level 4 is unlocked by hand because only level 1 starts open; colour 2 must show as Red,
        // only Level4 is active and the stopwatch holds 70.
        PlayerPrefs.SetInt("Level4Locked", 0);
        ToGarage(4);
        Do("click Garage ChangeRikshaColourButtonPressed 2", "click Garage NextButtonPressed", "wait 1");
        Assert.Equal("Red", Get<Renderer>("TukTukBody").material.name);
        Assert.True(Shown("Level4"));
        Assert.False(Shown("Level1"));
        Assert.Equal(70, GameObject.Find("ScriptManager").GetComponent<Game_Manager>().StopWatchTime);
        Assert.Equal("Hello!", Heading);
        Assert.Equal("200 $", Get<Text>("Cash").text);
    }

    [Fact]
    public void PickupSeatsPassengerAndStartsTheRide()
    {
        ToGame();
        // After 2 s at the stop the waiting bar must be below 0.7; by 5 s the controls hide and
        // the passenger walks, and by 8 s, the wait PickUp uses, the passenger sits on Seat.
        Do("move TukTuk Stop", "wait 2");
        Assert.True(Get<Image>("WaitingTime").fillAmount < 0.7f);
        Do("wait 3");
        Assert.False(Shown("Controls"));
        Assert.Equal("Walk", Get<Animation>("Passenger").playing);
        Do("wait 3");
        var passenger = Any("Passenger");
        Assert.Equal("Seat", passenger.transform.parent.name);
        Assert.True((passenger.transform.position - Any("Seat").transform.position).magnitude < 0.01f);
        Assert.True(Shown("Controls"));
        Assert.False(Get<Rigidbody>("TukTuk").isKinematic);
        Assert.True(Shown("Destination"));
        Assert.True(Shown("StopWatch"));
        Assert.Equal(Any("Destination").transform, Get<LookAtTargetController>("Arrow").Target);
        Assert.False(Shown("Stop"));
    }

    [Fact]
    public void DropWalksPassengerOutAndCompletesTheLevel()
    {
        ToGame();
        PickUp();
        // 5.5 s at the destination must walk the passenger out to FinalSpot with the engine off;
        // the check 0.1 s later shows it stays off, and 4 more seconds reach LevelComplete with
        // level 2 unlocked.
        Do("move TukTuk Destination", "wait 5.5");
        Assert.Equal("Walk", Get<Animation>("Passenger").playing);
        Assert.False(Shown("StopWatch"));
        Assert.Equal("FinalSpot", Any("Passenger").transform.parent.name);
        Assert.False(Get<RCCCarControllerV2>("TukTuk").engineRunning);
        Do("wait 0.1");
        Assert.False(Get<RCCCarControllerV2>("TukTuk").engineRunning);
        Do("wait 4");
        Assert.Equal("LevelComplete", Scene);
        Assert.Equal(0, PlayerPrefs.GetInt("Level2Locked"));
    }

    [Fact]
    public void TimerCountsDownAndFailsTheLevel()
    {
        ToGame();
        PickUp();
        // The timer text begins with the remaining seconds followed by a space, so its first token
        // is parsed before and after a 2 s wait.
        var before = float.Parse(Get<Text>("Timer").text.Split(' ')[0]);
        Do("wait 2");
        Assert.True(float.Parse(Get<Text>("Timer").text.Split(' ')[0]) < before - 2);
        Do("wait 35");
        Assert.Equal("LevelFailed", Scene);
    }

    [Fact]
    public void CrashKillsEngineAndFailsTheLevel()
    {
        ToGame();
        // Hitting the obstacle must stop the engine at once, fail the level after 4 s and charge
        // 50 of the 200.
        Do("move TukTuk Obstacle");
        Assert.False(Get<RCCCarControllerV2>("TukTuk").engineRunning);
        Do("wait 4");
        Assert.Equal("LevelFailed", Scene);
        Assert.Equal(150, Cash);
    }

    [Fact]
    public void PauseFreezesAndResumeUndoes()
    {
        ToGame();
        // Escape must pause the same way as the pause button: panel shown, timeScale 0 and an
        // interstitial logged; leaving for the menu must restore timeScale 1.
        Do("key escape");
        Assert.True(Shown("PausePanel"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("interstitial", output.ToString());
        Do("click ScriptManager ResumeButtonPressed");
        Assert.False(Shown("PausePanel"));
        Assert.Equal(1, Time.timeScale);
        Do("click ScriptManager PauseButtonPressed", "click ScriptManager MainMenuButtonPressed", "wait 1");
        Assert.Equal("Menu", Scene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CameraButtonCyclesThreeViewsAndWraps()
    {
        ToGame();
        // The first view is listed again at the end, so the fourth pass checks that three clicks
        // wrap back to FollowCamera; Distinct gives the three names, and exactly the current one
        // must be shown.
        string[] views = { "FollowCamera", "ChaseCamera", "TopCamera", "FollowCamera" };
        for (int i = 0; i < views.Length; i++)
        {
            Assert.Equal(new[] { views[i] }, views.Distinct().Where(Shown));
            Do("click ScriptManager CameraViewChangeButtonPressed");
        }
    }

    [Fact]
    public void LevelCompleteScreenPaysAndMovesOn()
    {
        // Screen jumps straight to the result screen, so the level and colour that level select
        // and the garage would store are written by hand; a completed level pays 50, making 250.
        PlayerPrefs.SetInt("LevelSelected", 1);
        PlayerPrefs.SetInt("BodyMaterial", 1);
        Screen("LevelComplete");
        Assert.Equal(250, Cash);
        Assert.True(MusicPlays);
        Do("click LevelComplete PlayNextLevelButtonPressed", "wait 1");
        Assert.Equal(2, PlayerPrefs.GetInt("LevelSelected"));
        Assert.True(Shown("Level2"));
        Screen("LevelComplete");
        Do("click LevelComplete ReplayButtonPressed", "wait 1");
        Assert.True(Shown("Level2"));
        Screen("LevelComplete");
        Do("click LevelComplete MainMenuButtonPressed", "wait 1");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void LevelFailedScreenChargesAndMovesOn()
    {
        PlayerPrefs.SetInt("LevelSelected", 1);
        // A failed level charges 50, leaving 150.
        Screen("LevelFailed");
        Assert.Equal(150, Cash);
        Do("click LevelFailed MoreGamesButtonPressed");
        Assert.Contains("more games", output.ToString());
        Do("click LevelFailed ReplayButtonPressed", "wait 1");
        Assert.Equal("Game", Scene);
        Screen("LevelFailed");
        Do("click LevelFailed MainMenuButtonPressed", "wait 1");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void CamerasFollowTheTaxi()
    {
        ToGame();
        // Precision 1 compares to one decimal place: the follow camera must sit 10 units behind
        // the taxi at z 40, and after 3 s the chase camera at x 30 and z 70.
        Do("move TukTuk 0 0 50", "wait 1");
        Assert.Equal(40, Any("FollowCamera").transform.position.z, 1);
        Do("click ScriptManager CameraViewChangeButtonPressed", "move TukTuk 30 0 80", "wait 3");
        var chase = Any("ChaseCamera").transform.position;
        Assert.Equal(30, chase.x, 1);
        Assert.Equal(70, chase.z, 1);
    }

    [Fact]
    public void PropsTurnAndWheelsFollowSpeed()
    {
        ToGame();
        // Rotations are compared as Euler-angle strings: the fan must turn over time, the cylinder
        // only about y, the sign only about z, and a front wheel about x once the taxi moves.
        var fan = Any("Fan").transform.rotation;
        Do("wait 0.5", "move TukTuk 0 0 1");
        Assert.NotEqual(fan.eulerAngles.ToString(), Any("Fan").transform.eulerAngles.ToString());
        Assert.Equal(0, Any("Cylinder").transform.eulerAngles.z);
        Assert.NotEqual(0, Any("Cylinder").transform.eulerAngles.y);
        Assert.Equal(0, Any("Sign").transform.eulerAngles.y);
        Assert.NotEqual(0, Any("Sign").transform.eulerAngles.z);
        Assert.NotEqual(0, Any("FrontWheel").transform.localEulerAngles.x);
    }

    [Fact]
    public void TimedObjectsActivateDeactivateAndDestroy()
    {
        ToGame();
        // At 4 s the banner is shown and the balloon not yet; by 5.5 s they swap; by 8.5 s the
        // firework is hidden and its spark has no parent; by 10.5 s the crate is hidden too.
        Do("wait 4");
        Assert.False(Shown("Balloon"));
        Assert.True(Shown("Banner"));
        Do("wait 1.5");
        Assert.True(Shown("Balloon"));
        Assert.False(Shown("Banner"));
        Do("wait 3");
        Assert.False(Shown("Firework"));
        Assert.Null(Any("Spark").transform.parent);
        Assert.True(Shown("Crate"));
        Do("wait 2");
        Assert.False(Shown("Crate"));
    }
}
