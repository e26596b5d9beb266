/*
 * Plays races through held and released buttons and simulated waits, then checks the readouts, the
 * car and camera objects, the pause and game-over screens, and what Player and CarManager keep.
 * Race leads from the menu to map 0's race in the chosen mode, and DriveToOver holds the throttle
 * until the fuel runs out. Numbers such as the speeds 110 and 143 or the score 400 follow from the
 * first car's stats and the run lengths the tests choose. Start called partway through a test
 * checks what survives a new start of the app.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class RaceTests : GameTest
{
    // From the garage to the race on map 0 and the chosen mode.
    void Race(params string[] choice)
    {
        // Closes the sign-in panel, goes from the garage to the map view and on to its mode page,
        // where the clicks in choice pick a mode; with no clicks the default mode is kept.
        Run("click btnPlay", "click btnSignClose", "click CarsView/btnNext", "click MapView/btnNext");
        Run(choice);
        // One second lets the race scene load and start.
        Run("click MapView/btnPlay", "wait 1");
    }

    // Throttle held until the tank is empty and the game-over screen opens.
    void DriveToOver()
    {
        Run("down btnThrottleW");
        // The loop stops as soon as the over panel shows, or after 400 waits of half a second,
        // which is 200 seconds of game time.
        for (int i = 0; i < 400 && !Shown("OverView", "Panel"); i++)
        {
            Run("wait 0.5");
        }
    }

    static Vector3 At(string view, string name)
    {
        return Find(view, name).transform.position;
    }

    static string Speed()
    {
        return Text("GameInfoView", "txtCurrentSpeed");
    }

    [Fact]
    public void MapSelectMovesTheHighlightsBuysMap1AndPlaysTheChosenMapAndMode()
    {
        // 1000 plus the 2000 from btnGetFree gives exactly the 3000 that map 1 costs.
        Player.Coins = 1000;
        Run("click btnPlay", "click btnSignClose", "click CarsView/btnNext");
        Assert.Equal("3000", Text("MapView", "txtMapPrice1"));
        Assert.True(Shown("MapView", "btnLocked1"));
        Run("click btnMap1");
        // Selecting a map moves the highlight image onto its button.
        Assert.Equal(At("MapView", "btnMap1"), At("MapView", "imgMapbg"));
        Run("click MapView/btnGetFree");
        Assert.Equal("3000", Text("MapView", "txtPlayerCoin"));
        Run("click btnLocked1");
        // Paying leaves 0 coins, shown on both the map and garage views, and map 1's lock is gone.
        Assert.Equal("解锁成功", Text("TipView", "txtMessage"));
        Assert.Equal("0", Text("MapView", "txtPlayerCoin"));
        Assert.Equal("0", Text("CarsView", "txtPlayerCoin"));
        Assert.False(Shown("MapView", "btnLocked1"));
        // Once unlocked, map 1 has a mode page, and picking mode 2 moves the second highlight onto
        // its button.
        Run("click MapView/btnNext", "click btnType2");
        Assert.True(Shown("MapView", "imgType"));
        Assert.Equal(At("MapView", "btnType2"), At("MapView", "imgMapbg2"));
        Run("click MapView/btnPlay", "wait 1");
        // Playing loads the Map1 object and the race's controls.
        Assert.Contains(Runtime.RootObjects, go => go.name == "Map1");
        Assert.True(Shown("GameView", "btnThrottleW"));
        Start();
        // The unlock and the spent coins are saved.
        Assert.True(Player.Map1);
        Assert.Equal(0, Player.Coins);
    }

    [Fact]
    public void BuyingMap1ShortOfCoinsSpendsNothingAndALockedMapHasNoModePage()
    {
        // One coin short of map 1's price of 3000.
        Player.Coins = 2999;
        Run("click btnPlay", "click btnSignClose", "click CarsView/btnNext", "click btnMap1", "click btnLocked1");
        Assert.Equal("钻石不足", Text("TipView", "txtMessage"));
        Assert.True(Shown("ShopView", "Panel"));
        Assert.Equal(2999, Player.Coins);
        Assert.False(Player.Map1);
        Run("click ShopView/btnBack", "click MapView/btnNext");
        // A locked map opens no mode page, and next leaves its lock in place.
        Assert.False(Shown("MapView", "imgType"));
        Assert.True(Shown("MapView", "btnLocked1"));
    }

    [Fact]
    public void DrivingMovesTheReadoutAndTheCarAndTheControlSettingPicksThePedals()
    {
        // Control setting 2 swaps the W pedals for the A pedals.
        Run("click btnSet", "pick dropControl 2", "click SetView/btnClose");
        Race();
        Assert.True(Shown("GameView", "btnThrottleA"));
        Assert.False(Shown("GameView", "btnThrottleW"));
        Run("down btnThrottleA", "wait 1");
        // After one second of throttle the readout shows 15 in gear 1.
        Assert.Equal("15", Speed());
        Assert.Equal("1", Text("GameInfoView", "txtCurrentGear"));
        Run("wait 9");
        // After 10 seconds the speed holds at the car's top speed of 110 in gear 3, and the
        // high-speed mark shows with its value between 3 and 4.
        Assert.Equal("110", Speed());
        Assert.Equal("3", Text("GameInfoView", "txtCurrentGear"));
        Assert.True(Shown("GameInfoView", "imgHighSpeed"));
        Assert.InRange(double.Parse(Text("GameInfoView", "txtHighSpeed")), 3, 4);
        Assert.NotEqual("0", Text("GameInfoView", "txtDis"));
        Assert.NotEqual("0", Text("GameInfoView", "txtScore"));
        Run("up btnThrottleA", "wait 2");
        // Two seconds off the throttle lose only 10 to 11.
        Assert.InRange(int.Parse(Speed()), 99, 100);
        Assert.False(Shown("GameInfoView", "imgHighSpeed"));
        Run("down btnBrakeA", "wait 1");
        // One second of braking brings the speed to 55 to 60 and the gear down to 2; five more
        // seconds stop the car, while the high-speed text keeps its value.
        Assert.InRange(int.Parse(Speed()), 55, 60);
        Assert.Equal("2", Text("GameInfoView", "txtCurrentGear"));
        string high = Text("GameInfoView", "txtHighSpeed");
        Run("wait 5");
        Assert.Equal("0", Speed());
        Assert.Equal(high, Text("GameInfoView", "txtHighSpeed"));
        // The car object is a root, so passing its name twice to At reads the root's own position,
        // and steering left lowers its x.
        float x = At("Car0(Clone)", "Car0(Clone)").x;
        Run("down btnSteerLeft", "wait 0.5");
        Assert.True(At("Car0(Clone)", "Car0(Clone)").x < x);
    }

    [Fact]
    public void SpeedPassesMaxSpeedOnlyWithNitroWhileItsBarLasts()
    {
        Race();
        Image bar = Find("GameView", "imgFull").GetComponent<Image>();
        // 20 seconds are enough to reach the top speed of 110.
        Run("down btnThrottleW", "wait 20");
        Assert.Equal("110", Speed());
        Run("down btnFull", "wait 2");
        // 143 is 110 times 1.3, and two seconds of nitro use between 30 and 50 percent of the bar.
        Assert.Equal("143", Speed());
        Assert.InRange(bar.fillAmount, 0.5f, 0.7f);
        Run("wait 4");
        // Four more seconds drain the bar, and from then on the speed stays at 110 though btnFull
        // is still held.
        Assert.Equal(0, bar.fillAmount);
        for (int i = 0; i < 4; i++)
        {
            Run("wait 0.5");
            Assert.Equal("110", Speed());
        }
        Run("up btnThrottleW", "wait 2");
        // Two seconds without throttle then drop the speed to 99 or 100, as without nitro.
        Assert.InRange(int.Parse(Speed()), 99, 100);
        // With btnFull released the bar refills, reaching 0.15 to 0.25 after 4 seconds.
        Run("down btnThrottleW", "up btnFull", "wait 4");
        Assert.Equal("110", Speed());
        Assert.InRange(bar.fillAmount, 0.15f, 0.25f);
    }

    [Fact]
    public void PauseShowsTheRaceWhileTimeStandsAndResumeRestartAndQuitWork()
    {
        Race();
        Run("down btnThrottleW", "wait 20", "click btnPause");
        // The pause screen copies the race readouts, and its high-speed text adds "SEC" to the
        // race's value.
        Assert.Equal(Text("GameInfoView", "txtScore"), Text("PauseView", "txtScore"));
        Assert.Equal("0.5KM", Text("PauseView", "txtDistance"));
        Assert.Equal("0", Text("PauseView", "txtMiss"));
        Assert.Equal(Text("GameInfoView", "txtHighSpeed") + "SEC", Text("PauseView", "txtHightSpeed"));
        string time = Text("GameInfoView", "txtTime");
        // Time stands while paused, so five seconds leave the race clock unchanged; after resume
        // it moves on.
        Run("wait 5");
        Assert.Equal(time, Text("GameInfoView", "txtTime"));
        Run("click btnResume", "wait 2");
        Assert.False(Shown("PauseView", "Panel"));
        Assert.NotEqual(time, Text("GameInfoView", "txtTime"));
        // Restarting from the pause screen closes it and resets score and speed to 0.
        Run("click btnPause", "click btnShowRestart", "click btnYesRestart", "wait 1");
        Assert.False(Shown("PauseView", "Panel"));
        Assert.Equal("0", Text("GameInfoView", "txtScore"));
        Assert.Equal("0", Speed());
        // The quit prompt can be cancelled, and confirming it returns to the menu.
        Run("click btnPause", "click btnShowQuit", "wait 1");
        Assert.True(Shown("PauseView", "imgQuit"));
        Run("click btnNoQuit");
        Assert.False(Shown("PauseView", "imgQuit"));
        Run("click btnShowQuit", "click btnYesQuit", "wait 1");
        Assert.StartsWith("[MenuView]", Screen());
    }

    [Fact]
    public void GameOverShowsTheSummaryKeepsBestAndCoinsAndItsButtonsWork()
    {
        // Mode 2 is chosen, so the best score checked later is Score2.
        Race("click btnType2");
        DriveToOver();
        // The over panel opens first, its summary image shows only one second later, and the race
        // controls are hidden.
        Assert.False(Shown("OverView", "imgOver"));
        Assert.False(Shown("GameView", "Panel"));
        Run("wait 1");
        Assert.True(Shown("OverView", "imgOver"));
        // A full tank in this mode yields score 400, distance 4 and coins 40, one tenth of the
        // score, and the coins are added to the Player at once.
        Assert.Equal("400", Text("OverView", "txtScore"));
        Assert.Equal("40", Text("OverView", "txtCoins"));
        Assert.Equal("400", Text("OverView", "txtHightScore"));
        Assert.Equal("4", Text("OverView", "txtDistance"));
        Assert.Equal(40, Player.Coins);

        // The revive: the Android side answers the reward video.
        Find("OverView", "OverView").GetComponent<OverView>().ZjzFuhuo("fuhuo");
        Assert.False(Shown("OverView", "Panel"));
        Run("wait 10");
        // After ten seconds the distance has gone on from 4.
        Assert.Equal("4.31", Text("GameInfoView", "txtDis"));
        DriveToOver();
        Run("wait 1");
        // The revived run carries its score on to 800 and its coins to 80, yet Player.Coins ends
        // at 80, not 120, so only the 40 earned after the revive are added.
        Assert.Equal("800", Text("OverView", "txtScore"));
        Assert.Equal("80", Text("OverView", "txtCoins"));
        Assert.Equal(80, Player.Coins);

        // A restart begins a new run at score 0.
        Run("click btnRestart", "wait 1");
        Assert.Equal("0", Text("GameInfoView", "txtScore"));
        DriveToOver();
        // This restart after a game over opens the recommended car view, whose btnNext starts the
        // next race.
        Run("wait 1", "click btnRestart");
        Assert.True(Shown("RecoCarView", "Panel"));
        Run("click RecoCarView/btnNext", "wait 1");
        DriveToOver();
        Run("wait 1", "click btnMenu", "wait 1");
        Assert.StartsWith("[MenuView]", Screen());
        Run("click btnPlay", "click CarsView/btnNext");
        // The best score of mode 2 is shown on the mode page.
        Assert.Equal("800", Text("MapView", "txtTypeScore2"));
        Start();
        Assert.Equal(800, Player.Score2);
        // 80 from the revived run plus 40 from each of the two later runs makes 160, all saved.
        Assert.Equal(160, Player.Coins);
    }

    [Fact]
    public void TheBestScoreIsKeptOnlyWhenBeaten()
    {
        // A stored best above the 400 this run reaches.
        Player.Score0 = 1000;
        Race();
        DriveToOver();
        Run("wait 1");
        Assert.Equal("400", Text("OverView", "txtScore"));
        Assert.Equal("1000", Text("OverView", "txtHightScore"));
        Assert.Equal(1000, Player.Score0);
        Assert.Equal(40, Player.Coins);
    }

    [Fact]
    public void TheRecommendedCarUnlocksWithCoinsOrIsTriedForOneRunAndNextRaces()
    {
        Race();
        DriveToOver();
        Run("wait 1", "click btnMoreCar");
        // The recommended car is found by matching its shown price to a car in CarManager.
        Car car = CarManager.Instance.cars.First(c => c.price.ToString() == Text("RecoCarView", "txtPrice"));
        // 40 coins do not cover it, so the shop opens and nothing is spent.
        Run("click btnUnlock");
        Assert.Equal("钻石不足", Text("TipView", "txtMessage"));
        Assert.True(Shown("ShopView", "Panel"));
        Assert.Equal(40, Player.Coins);
        // btnWatch starts a race in the recommended car as a trial, spawning its model as the
        // current car.
        Run("click ShopView/btnBack", "click btnWatch", "wait 1");
        Assert.Contains(Runtime.RootObjects, go => go.name == "Car" + car.id + "(Clone)");
        Assert.Equal(car.id, CarManager.Instance.currentCar.id);
        DriveToOver();
        Run("wait 1");
        // When the trial run ends, the current car is the first car again and the recommended one
        // stays locked.
        Assert.Equal(0, CarManager.Instance.currentCar.id);
        Assert.True(car.Locked);

        Run("click btnMoreCar");
        car = CarManager.Instance.cars.First(c => c.price.ToString() == Text("RecoCarView", "txtPrice"));
        // btnNext skips the offer and races the first car from score 0.
        Run("click RecoCarView/btnNext", "wait 1");
        Assert.Equal("0", Text("GameInfoView", "txtScore"));
        Assert.Contains(Runtime.RootObjects, go => go.name == "Car0(Clone)");
        DriveToOver();
        Run("wait 1", "click btnMoreCar");
        car = CarManager.Instance.cars.First(c => c.price.ToString() == Text("RecoCarView", "txtPrice"));
        // Exactly the price, so the unlock spends the coins down to 0 and starts a race in that
        // car; after a new start the car is unlocked and still current.
        Player.Coins = car.price;
        Run("click btnUnlock", "wait 1");
        Assert.Contains(Runtime.RootObjects, go => go.name == "Car" + car.id + "(Clone)");
        Start();
        Assert.False(CarManager.Instance.cars[car.id].Locked);
        Assert.Equal(car.id, CarManager.Instance.currentCar.id);
        Assert.Equal(0, Player.Coins);
    }

    [Fact]
    public void ATrialEndedFromThePauseScreenGivesBackTheOwnedCar()
    {
        Race();
        DriveToOver();
        Run("wait 1", "click btnMoreCar", "click btnWatch", "wait 1");
        // isTry marks the car as a trial.
        Assert.True(CarManager.Instance.currentCar.isTry);
        // Restarting from the pause screen ends the trial and brings back Car0.
        Run("click btnPause", "click btnShowRestart", "click btnYesRestart", "wait 1");
        Assert.Contains(Runtime.RootObjects, go => go.name == "Car0(Clone)");
        DriveToOver();
        // Quitting a trial race from the pause screen also ends it: the garage shows the first
        // car's top speed of 110, and after a new start the current car is 0.
        Run("wait 1", "click btnMoreCar", "click btnWatch", "wait 1", "click btnPause", "click btnShowQuit", "click btnYesQuit", "wait 1", "click btnPlay");
        Assert.Equal("110", Text("CarsView", "txtMaxSpeed"));
        Start();
        Assert.Equal(0, CarManager.Instance.currentCar.id);
    }

    [Fact]
    public void WithMirrorsOnTheProbeFollowsTheCameraMirroredOffItStays()
    {
        Race();
        Run("down btnThrottleW", "wait 5");
        // Five seconds of throttle carry the camera forward to a positive z.
        Vector3 cam = At("Main Camera", "Main Camera");
        Assert.True(cam.z > 0);
        // With mirrors on, the probe sits at the camera's position mirrored in the y = 0 plane.
        Assert.Equal(new Vector3(cam.x, -cam.y, cam.z), At("Reflection Probe", "Reflection Probe"));
        // After mirrors are turned off from the pause screen's settings, the probe stays where it
        // was while the camera goes more than 10 further forward.
        Run("click btnPause", "click btnShowSet", "click btnMirrors", "click btnCloseSet", "click btnResume");
        Vector3 probe = At("Reflection Probe", "Reflection Probe");
        Run("wait 2");
        Assert.True(At("Main Camera", "Main Camera").z > cam.z + 10);
        Assert.Equal(probe, At("Reflection Probe", "Reflection Probe"));
        Run("click btnPause", "click btnShowRestart", "click btnYesRestart", "down btnThrottleW", "wait 5");
        Assert.True(At("Main Camera", "Main Camera").z > 0);
        // After a restart with mirrors off, the probe stays at the origin.
        Assert.Equal(Vector3.zero, At("Reflection Probe", "Reflection Probe"));
    }
}
