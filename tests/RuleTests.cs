/*
 * Checks the edge rules the features depend on: upgrade caps, refilling the wait when the taxi
 * leaves a zone early, negative cash after a failure, when the video button stays hidden, and the
 * activator's reload entry.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Activator = UnityStandardAssets.Utility.TimedObjectActivator;

/// <summary>The rules and branches that the game's features rest on.</summary>
public class RuleTests : Play
{
    [Fact]
    public void UpgradesStopAtTheirCapsWithoutCharging()
    {
        PlayerPrefs.SetInt("CurrentAmount", 1000);
        ToGarage();
        // 22 clicks are made, but those past the caps are refused without charge, so only 18 are
        // charged: 1000 − 18 × 50 = 100.
        for (int i = 0; i < 6; i++)
            Do("click Garage MaxSteerAngleModificationButtonPressed", "click Garage MaxSpeedUpgradeButtonPressed");
        for (int i = 0; i < 5; i++)
            Do("click Garage MaxBrakeTorqueUpgradeButtonPressed", "click Garage MaxEngineTorqueUpgradeButtonPressed");
        Assert.Equal("Fully Upgrated", Heading);
        Assert.Equal(90, PlayerPrefs.GetFloat("MaxSteerAngles"));
        Assert.Equal(100, PlayerPrefs.GetFloat("MaxSpeed"));
        Assert.Equal(3000, PlayerPrefs.GetFloat("MaxBreakTorque"));
        Assert.Equal(3000, PlayerPrefs.GetFloat("MaxEngineTorque"));
        Assert.Equal(1000 - 18 * 50, Cash);
        Assert.Equal(1, PlayerPrefs.GetFloat("SteeringAngleFillAmount"));
        Assert.Equal(1, Get<Image>("BrakesBar").fillAmount, 3);
    }

    [Fact]
    public void LeavingAStopOrDropZoneEarlyRefillsTheWait()
    {
        ToGame();
        var game = GameObject.Find("ScriptManager").GetComponent<Game_Manager>();
        // Leaving the stop after 2 s must reset StayTime and the bar to 1 and hide the waiting
        // display; the same holds at the destination, where a later 3 s stay still leaves the
        // passenger seated.
        Do("move TukTuk Stop", "wait 2", "move TukTuk 0 0 0", "wait 0.1");
        Assert.Equal(1, game.StayTime);
        Assert.Equal(1, Get<Image>("WaitingTime").fillAmount);
        Assert.False(Shown("WaitingTimeContainer"));
        Assert.True(Shown("Stop"));

        PickUp();
        Do("move TukTuk Destination", "wait 3", "move TukTuk 0 0 0", "wait 0.1");
        Assert.Equal(1, game.StayTime);
        Assert.Equal(1, Get<Image>("WaitingTime").fillAmount);
        Do("move TukTuk Destination", "wait 3");
        Assert.Equal("Seat", Any("Passenger").transform.parent.name);
    }

    [Fact]
    public void CashBelowZeroAfterAFailureIsResetByTheGame()
    {
        // 20 − 50 leaves −30 after the failure; replaying must set cash back to 0.
        PlayerPrefs.SetInt("CurrentAmount", 20);
        PlayerPrefs.SetInt("LevelSelected", 1);
        PlayerPrefs.SetInt("BodyMaterial", 1);
        Screen("LevelFailed");
        Assert.Equal(-30, Cash);
        Do("click LevelFailed ReplayButtonPressed", "wait 1");
        Assert.Equal(0, Cash);
    }

    [Fact]
    public void VideoButtonStaysHiddenWithCashOrWithoutAVideo()
    {
        ToGarage();
        Assert.False(Shown("VideoButton"));
        PlayerPrefs.SetInt("CurrentAmount", 0);
        // With no video ready, the button must stay hidden even at zero cash; the 0.1 s wait gives
        // the garage time to react.
        GameObject.Find("AdsInAppManager").GetComponent<AdsInAppManager>().rewardedVideoReady = false;
        Do("wait 0.1");
        Assert.False(Shown("VideoButton"));
    }

    [Fact]
    public void ActivatorReloadEntryReloadsTheLoadedScene()
    {
        var menu = GameObject.Find("MainMenu");
        var reloader = new GameObject("Reloader");
        // The object stays inactive while the activator is added, so its entries are set before it
        // wakes on SetActive(true).
        reloader.SetActive(false);
        reloader.AddComponent<Activator>().entries.entries = new[] { new Activator.Entry { action = Activator.Action.ReloadLevel, delay = 2 } };
        reloader.SetActive(true);
        Do("wait 1.9");
        // At 1.9 s the original MainMenu still exists; by 2.1 s the reload has destroyed it, and
        // the reloaded Menu has a MainMenu of its own.
        Assert.True(menu);
        Do("wait 0.2");
        Assert.False(menu);
        Assert.Equal("Menu", Scene);
        Assert.True(Shown("MainMenu"));
    }
}
