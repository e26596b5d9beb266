/*
 * Drives the garage, main menu, settings, sign-in, bonus draw and shop through clicked buttons,
 * and checks the shown texts, the Player's saved fields and the calls made toward the Android
 * side. Most tests reach the garage first through Garage. Several call Start partway through to
 * prove that a value survives a new start of the app, which holds because the test's folder and
 * PlayerPrefs file are kept between starts. Stats joins the four stat texts of the shown car so
 * one string compares them all, for example "110 8 4 3" for the first car.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : GameTest
{
    /// <summary>
    /// Entering the garage opens the sign-in panel, so btnSignClose must follow btnPlay before any
    /// garage button can be used.
    /// </summary>
    void Garage()
    {
        Run("click btnPlay", "click btnSignClose");
    }

    static string Tip()
    {
        return Text("TipView", "txtMessage");
    }

    /// <summary>
    /// Reads the body colour of the car model shown in the garage, which the colour buttons change
    /// before anything is paid.
    /// </summary>
    static Color CarColor()
    {
        return CarsView.Instance.CurrCarObj.GetComponent<PlayShare>().bodyMaterial.GetColor("_DiffuseColor");
    }

    /// <summary>
    /// The order is top speed, brake, fuel and acceleration, separated by spaces.
    /// </summary>
    static string Stats()
    {
        return Text("CarsView", "txtMaxSpeed") + " " + Text("CarsView", "txtBrake") + " " + Text("CarsView", "txtMaxFuel") + " " + Text("CarsView", "txtAcc");
    }

    [Fact]
    public void TheMainMenuOpensTheGarageSettingsAndMoreAndReachesTheAndroidSide()
    {
        // btnGetFree on the menu is what makes the garage show 2000 coins at the end of this test.
        Run("click btnGetFree", "click btnSet");
        Assert.True(Shown("SetView", "imgSet"));
        Run("click SetView/btnClose", "click btnMore");
        Assert.Equal("MORE", Text("ShareView", "txtTitle"));
        Assert.False(Shown("ShareView", "btnYes"));
        // Each of these menu buttons makes one call toward Android, in click order; btnRank and
        // btnLevel each submit the score 0 before opening their board.
        Run("click ShareView/btnClose", "click btnRate", "click btnShare", "click btnRank", "click btnLevel", "click btnExit");
        Assert.Equal(new[] { "lc.lcsdk.U3dCall.RateGame()", "lc.lcsdk.U3dCall.ShareOther()",
            "lc.lcsdk.U3dCall.submitScore(YOUR_LEADERBOARD_ID, 0)", "lc.lcsdk.U3dCall.ShowLeaderboardsRequested()",
            "lc.lcsdk.U3dCall.submitScore(YOUR_LEADERBOARD_ID, 0)", "lc.lcsdk.U3dCall.ShowAchievementsRequested()",
            "com.kdivs.KdTool.exit()" }, Android);
        Run("click btnPlay");
        // Opening the garage hides the menu.
        Assert.False(Shown("MenuView", "btnPlay"));
        Assert.Equal("110 8 4 3", Stats());
        Assert.Equal("2000", Text("CarsView", "txtPlayerCoin"));
    }

    [Fact]
    public void CarsStepRoundAndABoughtCarIsUnlockedForItsPrice()
    {
        Garage();
        // From the first car, next shows the second car, priced at 5000 and still locked.
        Run("click btnNextCar");
        Assert.Equal("115 9 4 4", Stats());
        Assert.Equal("5000", Text("CarsView", "txtCarCoin"));
        Assert.True(Shown("CarsView", "objLock"));
        // With 0 coins the purchase fails, the shop opens on its diamond page and the car stays
        // locked.
        Run("click btnBuyCar");
        Assert.Equal("钻石不足", Tip());
        Assert.True(Shown("ShopView", "imgShopDiamond"));
        Assert.True(Shown("CarsView", "objLock"));
        Assert.Equal(0, Player.Coins);
        // Three free grants of 2000 give 6000, and buying the 5000 car leaves the 1000 checked
        // below.
        Run("click ShopView/btnBack", "click btnGetFree", "click btnGetFree", "click btnGetFree", "click btnBuyCar");
        Assert.Equal("解锁成功", Tip());
        Assert.False(Shown("CarsView", "objLock"));
        Assert.Equal("1000", Text("CarsView", "txtPlayerCoin"));
        // After a new start the garage opens on the bought car, so both the selection and the
        // unlock are kept.
        Start();
        Garage();
        Assert.Equal("115 9 4 4", Stats());
        Assert.False(Shown("CarsView", "objLock"));
        // Stepping back twice from the second car wraps past the first car to the last one, and
        // stepping forward from there wraps to the first car again.
        Run("click btnPreCar", "click btnPreCar");
        Assert.Equal("140 14 7 7", Stats());
        Run("click btnNextCar");
        Assert.Equal("110 8 4 3", Stats());
    }

    [Fact]
    public void EachStatRisesALevelForItsCost()
    {
        // This is exactly the sum of the four first-level upgrade costs, so the coins end at 0.
        Player.Coins = 3600;
        Garage();
        // btnUp opens the upgrade panel, and each stat is then raised once.
        Run("click btnUp", "click btnUpSpeed", "click btnUpBrake", "click btnUpFuel", "click btnUpAcc");
        Assert.Equal("升级成功", Tip());
        // From "110 8 4 3", speed rises by 20, and brake, fuel and acceleration by 2, 1 and 1.
        Assert.Equal("130 10 5 4", Stats());
        Assert.Equal("0", Text("CarsView", "txtPlayerCoin"));
        // These are the costs of the next level, now shown for each stat.
        Assert.Equal("2000 1600 1600 2000", Text("CarsView", "txtSpeedUpCoins") + " " + Text("CarsView", "txtBrakeUpCoins") + " " + Text("CarsView", "txtFuelUpCoins") + " " + Text("CarsView", "txtAccUpCoins"));
    }

    [Fact]
    public void UpgradesStopAtLevelThreeAndSpendNothingWhenTheyCannot()
    {
        // Three speed levels cost 7000 of these 7500, leaving the 500 checked below.
        Player.Coins = 7500;
        Garage();
        // Three speed upgrades take speed from 110 to 170 in steps of 20, and the cost text then
        // reads Max.
        Run("click btnUp", "click btnUpSpeed", "click btnUpSpeed", "click btnUpSpeed");
        Assert.Equal("Max", Text("CarsView", "txtSpeedUpCoins"));
        // A fourth press is refused with a tip, and no coins move.
        Run("click btnUpSpeed");
        Assert.Equal("最高等级", Tip());
        Assert.Equal("170 8 4 3", Stats());
        Assert.Equal(500, Player.Coins);
        // 500 coins do not cover the first brake level, so the shop opens and the stats and coins
        // stay as they were.
        Run("click btnUpBrake");
        Assert.Equal("钻石不足", Tip());
        Assert.True(Shown("ShopView", "imgShopDiamond"));
        Assert.Equal("170 8 4 3", Stats());
        Assert.Equal(500, Player.Coins);
        // The reached level is kept over a new start, so the speed cost still reads Max.
        Start();
        Garage();
        Run("click btnUp");
        Assert.Equal("Max", Text("CarsView", "txtSpeedUpCoins"));
        // Upgrading a car that is still locked is refused, and neither its stats nor the coins
        // change.
        Run("click btnNextCar", "click btnUpAcc");
        Assert.Equal("未解锁", Tip());
        Assert.Equal("115 9 4 4", Stats());
        Assert.Equal(500, Player.Coins);
    }

    [Fact]
    public void AnAppliedColourCostsTwentyAndIsKept()
    {
        // Applying a colour costs 20, so these coins are spent down to 0.
        Player.Coins = 20;
        Garage();
        // Choosing a swatch tints the car at once, before anything is paid.
        Run("click btnColor", "click btnColor3");
        Assert.Equal(Color.blue, CarColor());
        Run("click btnApplyColor");
        Assert.Equal("成功", Tip());
        Assert.False(Shown("CarsView", "imgColor"));
        Assert.Equal("0", Text("CarsView", "txtPlayerCoin"));
        // The applied colour is saved and comes back on the model after a new start.
        Start();
        Garage();
        Assert.Equal(Color.blue, CarColor());
    }

    [Fact]
    public void AColourNotAppliedGoesAndALockedCarCannotBeColoured()
    {
        Garage();
        // With 0 coins the red preview is shown but cannot be applied.
        Run("click btnColor", "click btnColor1");
        Assert.Equal(Color.red, CarColor());
        Run("click btnApplyColor");
        Assert.Equal("需要20钻石，钻石不足！", Tip());
        // Closing the colour panel without applying puts the car back to white, and after a new
        // start it is white as well.
        Run("click ShopView/btnBack", "click btnColorClose");
        Assert.Equal(Color.white, CarColor());
        Assert.False(Shown("CarsView", "imgColor"));
        Start();
        Garage();
        Assert.Equal(Color.white, CarColor());
        // Stepping to the locked second car and opening the colour panel is refused, and the panel
        // stays hidden.
        Run("click btnNextCar", "click btnColor");
        Assert.Equal("未解锁", Tip());
        Assert.False(Shown("CarsView", "imgColor"));
    }

    [Fact]
    public void SignInRewardsADayAndOpensTheNextOnlyADayLater()
    {
        // Claiming the first day gives one ticket and closes the sign-in panel, and reopening the
        // garage does not show the panel again.
        Run("click btnPlay", "click btnSign0");
        Assert.Equal("1", Text("CarsView", "txtPlayerTickets"));
        Assert.False(Shown("CarsView", "imgSign"));
        Run("click btnBack", "click btnPlay");
        Assert.False(Shown("CarsView", "imgSign"));
        Start();
        // The wait lets the countdown text update once.
        Run("click btnPlay", "wait 2");
        Assert.True(Shown("CarsView", "imgGetSign0"));
        Assert.False(Shown("CarsView", "btnSign0"));
        Assert.False(Shown("CarsView", "btnSign1"));
        // After a new start day 0 shows as claimed and day 1 stays closed, with its text counting
        // down the time left, between 23 and 24 hours just after the claim.
        Assert.Matches(@"^2[34]:\d\d:\d\d$", Text("CarsView", "txtSign1"));
        // Moving the saved claim time 25 hours back makes CheckTime report that a day has passed.
        SignedAt(DateTime.Now.AddHours(-25));
        Assert.True(CarsViewPresenter.Instance.CheckTime());
        // Exactly one day back is enough for the next day to open after a new start.
        SignedAt(DateTime.Now.AddDays(-1));
        Start();
        Run("click btnPlay", "click btnSign1");
        // The day-1 claim brings tickets from 1 to 2 and coins from 0 to 2000, and day 2 stays
        // closed.
        Assert.Equal("2", Text("CarsView", "txtPlayerTickets"));
        Assert.Equal("2000", Text("CarsView", "txtPlayerCoin"));
        Assert.True(Shown("CarsView", "imgGetSign1"));
        Assert.False(Shown("CarsView", "btnSign2"));
    }

    /// <summary>
    /// Writes a claim time into the six separate date fields that Player keeps for the last
    /// sign-in.
    /// </summary>
    static void SignedAt(DateTime last)
    {
        Player.Year = last.Year;
        Player.Month = last.Month;
        Player.Day = last.Day;
        Player.Hour = last.Hour;
        Player.Minute = last.Minute;
        Player.Second = last.Second;
    }

    [Fact]
    public void TheCountdownEndsADayAfterTheLastClaimAndNothingOpensPastTheLastDay()
    {
        // Day 1 is next to claim, and the last claim was 24 hours less 20 seconds ago, so 20
        // seconds remain.
        Player.SignDay = 1;
        SignedAt(DateTime.Now.AddSeconds(20 - 24 * 3600));
        Start();
        Run("click btnPlay", "wait 0.1");
        Assert.StartsWith("00:00:", Text("CarsView", "txtSign1"));
        // At about 19.1 seconds the button is still closed; after 3 more seconds, past the
        // 20-second mark, it opens.
        Run("wait 19");
        Assert.False(Shown("CarsView", "btnSign1"));
        Run("wait 3");
        Assert.True(Shown("CarsView", "btnSign1"));
        // With SignDay at 4, none of the day buttons 0 to 3 is offered.
        Player.SignDay = 4;
        Start();
        Run("click btnPlay", "wait 3");
        for (int i = 0; i < 4; i++)
        {
            Assert.False(Shown("CarsView", "btnSign" + i));
        }
    }

    [Fact]
    public void AViewWhoseChildrenShareANameStillWakesAndKeepsTheFirst()
    {
        // Builds a second TipView by hand, inactive so that no startup code runs before its
        // children and its non-public ViewObject field are in place, with two children each named
        // txtMessage, btnOk and imgBg.
        GameObject view = new GameObject("TipView2");
        view.SetActive(false);
        TipView tip = view.AddComponent<TipView>();
        GameObject panel = new GameObject("Panel");
        panel.transform.SetParent(view.transform, false);
        foreach (Type type in new[] { typeof(Text), typeof(Text), typeof(Button), typeof(Button), typeof(Image), typeof(Image) })
        {
            string name = type == typeof(Text) ? "txtMessage" : type == typeof(Button) ? "btnOk" : "imgBg";
            new GameObject(name, type).transform.SetParent(panel.transform, false);
        }
        // ViewMono keeps the panel in a non-public field, so reflection sets it before activation.
        typeof(ViewMono).GetField("ViewObject", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(tip, panel);
        view.SetActive(true);
        TipViewPresenter.Instance.UpdateTipMessage("ok");
        Assert.Same(view, TipViewPresenter.Instance.gameObject);
        // The presenter binds to this new view, and the message lands in the first of the two Text
        // children.
        Assert.Equal("ok", panel.GetComponentsInChildren<Text>()[0].text);
    }

    [Fact]
    public void ABonusPressDuringADrawSpendsNoTicket()
    {
        // Two tickets, so a second press could spend one if it were taken.
        Player.Tickets = 2;
        Garage();
        // The second btnBonusStart comes 0.5 seconds into the running draw and is ignored; the
        // last wait lets the draw finish.
        Run("click btnBonus", "click btnBonusStart", "wait 0.5", "click btnBonusStart", "wait 3");
        // Coins start at 0 here, so the won prize is the whole balance and must be one of
        // Bonus.prizes.
        Assert.Contains(Player.Coins, Bonus.prizes);
        Assert.Equal(1, Player.Tickets);
        Assert.Equal("1", Text("CarsView", "txtPlayerTickets"));
    }

    [Fact]
    public void TheBonusDrawTakesATicketAndPays()
    {
        Player.Tickets = 1;
        Garage();
        Run("click btnBonus", "click btnBonusStart");
        // The ticket is taken as the draw starts, before the prize is paid.
        Assert.Equal("0", Text("CarsView", "txtPlayerTickets"));
        Run("wait 3");
        Assert.Contains(Player.Coins, Bonus.prizes);
        Assert.Equal(Player.Coins.ToString(), Text("CarsView", "txtPlayerCoin"));
        Assert.Equal("获得 " + Player.Coins + " 钻石.", Tip());
        int coins = Player.Coins;
        // With no ticket left a press starts no draw, so tickets and coins stay the same.
        Run("click btnBonusStart", "wait 3");
        Assert.Equal(0, Player.Tickets);
        Assert.Equal(coins, Player.Coins);
    }

    [Fact]
    public void TheShopSwitchesPagesAndGrantsAPackOnlyWhenPaid()
    {
        Garage();
        // The gift page hides the diamond page, and the reverse.
        Run("click btnCoins", "click btnShowGift");
        Assert.True(Shown("ShopView", "imgShopGift"));
        Assert.False(Shown("ShopView", "imgShopDiamond"));
        // Buying a pack only sends the pay call, so coins stay 0 until the Android side answers.
        Run("click btnShowDiamond", "click btnShopItem4");
        Assert.True(Shown("ShopView", "imgShopDiamond"));
        Assert.Contains("com.selrobex.KdTool.pay(feiche_03, 500, 钻石600个)", Android);
        Assert.Equal(0, Player.Coins);
        // Payed is the call made on a successful payment; the pack's name selects the 600-diamond
        // grant, which then shows in both the shop and the garage.
        ShopView.Instance.Payed("钻石600个");
        Assert.Equal("获得600钻石", Tip());
        Assert.Equal("600", Text("ShopView", "txtPlayerCoin"));
        Assert.Equal("600", Text("CarsView", "txtPlayerCoin"));
    }

    [Fact]
    public void TheGiftPackUnlocksEveryCar()
    {
        Garage();
        Run("click btnGift", "click btnBuyGift");
        Assert.Contains("com.selrobex.KdTool.pay(feiche_08, 500, 特惠礼包)", Android);
        // Answering the gift pack's payment hides its button, and the last car, reached by
        // stepping back from the first, is no longer locked.
        ShopView.Instance.Payed("特惠礼包");
        Assert.False(Shown("ShopView", "btnShowGift"));
        Run("click ShopView/btnBack", "click btnPreCar");
        Assert.False(Shown("CarsView", "objLock"));
    }

    [Fact]
    public void FreeDiamondsPayAtMostThreeTimesADayAcrossARestart()
    {
        Garage();
        // Each free claim gives 100 diamonds, and two are taken before the restart.
        Run("click btnCoins", "click btnShopItem1", "click btnShopItem1");
        Assert.Equal(200, Player.Coins);
        Start();
        Garage();
        // The count of today's claims survives a new start, so only the first of these three pays,
        // reaching the limit of three; the others end in a toast.
        Run("click btnCoins", "click btnShopItem1", "click btnShopItem1", "click btnShopItem1");
        Assert.Equal(300, Player.Coins);
        Assert.Equal("300", Text("ShopView", "txtPlayerCoin"));
        Assert.Contains("com.selrobex.KdTool.toast(今日领取已达上限)", Android);
    }

    [Fact]
    public void SettingsToggleAndAreKeptAcrossARestart()
    {
        // Sound and mirrors are turned off, and the control and camera drop-downs are set to
        // entries 2 and 1.
        Run("click btnSet", "click btnSound", "click btnMirrors", "pick dropControl 2", "pick dropCamera 1");
        Assert.Equal("off", Text("SetView", "txtSound"));
        Assert.Equal("off", Text("SetView", "txtMirrors"));
        // The toggles and both drop-down values are read back after a new start.
        Start();
        Run("click btnSet");
        Assert.Equal("off", Text("SetView", "txtSound"));
        Assert.Equal("off", Text("SetView", "txtMirrors"));
        Assert.Equal(2, Find("SetView", "dropControl").GetComponent<Dropdown>().value);
        Assert.Equal(1, Find("SetView", "dropCamera").GetComponent<Dropdown>().value);
        // A second press turns mirrors back on.
        Run("click btnMirrors");
        Assert.Equal("on", Text("SetView", "txtMirrors"));
    }

    [Fact]
    public void NoMusicPlaysWhileTheSoundIsOff()
    {
        // Sound is turned off on the menu before entering the garage.
        Run("click btnSet", "click btnSound", "click SetView/btnClose");
        Garage();
        Assert.False(SoundManager.Instance.musicAudioCSource.isPlaying);
        // Turning sound back on in the garage starts the music at once, and turning it off stops
        // it.
        Run("click btnSet", "click btnSound");
        Assert.True(SoundManager.Instance.musicAudioCSource.isPlaying);
        Run("click btnSound");
        Assert.False(SoundManager.Instance.musicAudioCSource.isPlaying);
    }

    [Fact]
    public void BackReturnsToTheMenuThenOpensTheQuitPrompt()
    {
        Garage();
        // From the map view, back returns straight to the menu, closing both the garage and the
        // map view.
        Run("click CarsView/btnNext", "back");
        Assert.True(Shown("MenuView", "btnPlay"));
        Assert.False(Shown("CarsView", "btnBack"));
        Assert.False(Shown("MapView", "btnMap0"));
        // On the menu, back opens the shared view as a quit prompt with its yes button, which the
        // More page hides; btnNo closes it and the menu stays.
        Run("back");
        Assert.Equal("QUIT", Text("ShareView", "txtTitle"));
        Assert.True(Shown("ShareView", "btnYes"));
        Run("click btnNo");
        Assert.False(Shown("ShareView", "btnNo"));
        Assert.True(Shown("MenuView", "btnPlay"));
    }

    [Fact]
    public void TheCrossPromotionButtonsOpenTheirGames()
    {
        // Two cross-promotion entries are added; the menu, More page and garage buttons each open
        // one of them through OpenDownload.
        AdsWL.gameWLManager.addGameWL(new GameWL { package = "a.game" });
        AdsWL.gameWLManager.addGameWL(new GameWL { package = "b.game" });
        Run("click btnGame1", "click btnMore", "click btnRight", "click btnLeft", "click ShareView/btnClose");
        Garage();
        Run("click btnTG");
        Assert.True(Shown("PopularizeView", "Panel"));
        // With only two entries added, btnGame3 opens a package that is not among them, the last
        // call in the expected list.
        Run("click PopularizeView/btnClose", "click btnGame3");
        Assert.False(Shown("PopularizeView", "Panel"));
        Assert.Equal(new[] { "lc.lcsdk.U3dCall.OpenDownload(a.game)", "lc.lcsdk.U3dCall.OpenDownload(b.game)",
            "lc.lcsdk.U3dCall.OpenDownload(a.game)", "lc.lcsdk.U3dCall.OpenDownload(com.city.real.drift.racing.driving.iracing)" },
            Android.FindAll(c => c.Contains("OpenDownload")));
    }
}
