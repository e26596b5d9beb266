/*
 * Runs the car-select screen. Execute receives view events and sends each one to a handler for
 * navigation, leaderboards, browsing cars, buying, recoloring, upgrades, the bonus game or daily
 * sign-in. The handlers change shared state on the CarManager and PlayerManager singletons, then
 * push the new values to the view through ViewComponent. A car must be shown before any color
 * handler runs, because showing a car fills playShare and those handlers read it. Sign-in time is
 * kept as separate date fields on the player: UpdateSignTime writes them and CheckTime compares
 * them with the clock.
 */
using UnityEngine;
using System;
using UnityStandardAssets.ImageEffects;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class CarsViewPresenter : ViewPresenterMono<CarsViewPresenter, CarsView>
{
    /// <summary>
    /// The PlayShare component of the car model on display. ShowCar reassigns it each time a car is
    /// shown, and it is used to tint the body material.
    /// </summary>
    PlayShare playShare;
    public int carid;
    protected override void InitPanel()
    {
        base.InitPanel();
    }

    /// <summary>
    /// The base runs first, then the game state is set to CARSSELECT, so that is the state left
    /// after showing. The music check keeps a track that is already playing instead of restarting
    /// it.
    /// </summary>
    public override void ShowPanel()
    {
        base.ShowPanel();
        GameMgr.Instance.GameState = GameState.CARSSELECT;
        ShowCurrCar();
        UpdateCoin();
        UpdateTickets();
        if(SoundManager.Instance!= null && !SoundManager.Instance.musicAudioCSource.isPlaying)
        {
            SoundManager.Instance.PlayBGM("music_muscle");
        }
        GameMgr.Instance.menuBack = true;
    }

    /// <summary>
    /// Every event plays the click sound after its case, including events no case handles. o is
    /// cast per case: Sign and Upgrade need an int and ChangeColor needs a Color, otherwise an
    /// InvalidCastException is thrown.
    /// </summary>
    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Sign:
                GetSignAward((int)o);
                break;
            case ViewEvent.Back:
                HidePanel();
                ViewPresenterMono<MenuViewPresenter, MenuView>.Instance.ShowPanel();
                break;
            case ViewEvent.Next:         
                ViewPresenterMono<MapViewPresenter, MapView>.Instance.ShowPanel();
                ViewPresenterMono<MapViewPresenter, MapView>.Instance.ShowScene();
                break;
            case ViewEvent.Rate:        
                    GameManager.RateGame();
                break;
            case ViewEvent.Share:           
                    GameManager.ShareOther();          
                break;
            case ViewEvent.Rank:                
                    // Submits the best of the three stored scores; for example, 120, 300 and 250
                    // give 300.
                    int rankScore = PlayerManager.Instance.player.Score0;
                    if (PlayerManager.Instance.player.Score1 > rankScore)
                    {
                        rankScore = PlayerManager.Instance.player.Score1;
                    }
                    if (PlayerManager.Instance.player.Score2 > rankScore)
                    {
                        rankScore = PlayerManager.Instance.player.Score2;
                    }
                    GameManager.submitScore("YOUR_LEADERBOARD_ID", rankScore);
                GameManager.ShowLeaderboardsRequested();            
                break;
            case ViewEvent.Level:        
                    // Picks the highest score the same way as the Rank case, but opens
                    // achievements after submitting.
                    int achScore = PlayerManager.Instance.player.Score0;
                    if (PlayerManager.Instance.player.Score1 > achScore)
                    {
                        achScore = PlayerManager.Instance.player.Score1;
                    }
                    if (PlayerManager.Instance.player.Score2 > achScore)
                    {
                        achScore = PlayerManager.Instance.player.Score2;
                    }
                    GameManager.submitScore("YOUR_LEADERBOARD_ID", achScore);
                GameManager.ShowAchievementsRequested();            
                break;
            case ViewEvent.Set:
                ViewPresenterMono<SetViewPresenter, SetView>.Instance.ShowSeting();
                break;
            case ViewEvent.FreeCoins:
                AdsManager.ShowRewardAds();
                break;
            case ViewEvent.Game3:
                GameManager.OpenDownload(PopularizeViewPresenter.game3);
                break;
            case ViewEvent.PreCar:
                ShowPreCar();
                break;
            case ViewEvent.NextCar:
                ShowNextCar();
                break;
            case ViewEvent.BuyCar:
                BuyCar();
                break;
            case ViewEvent.ShowColor:
                ShowColorPanel();
                break;
            case ViewEvent.ChangeColor:
                // Previews the color only. The car's saved color stays as it is until ApplyColor,
                // and ColorRest puts the saved color back.
                Color c = (Color)o;
                playShare.bodyMaterial.SetColor("_DiffuseColor", c);
                CarManager.Instance.currentColor = c;
                break;
            case ViewEvent.ColorRest:
                ShowCarColor();
                break;
            case ViewEvent.ApplyColor:
                ApplyColor();
                break;
            case ViewEvent.Upgrade:
                Upgrade((int)o);
                break;
            case ViewEvent.Bonus:
                BonusStart();
                break;
        }
        SoundManager.Instance.PlayAudio("click");
    }

    /// <summary>
    /// Shows the car CarManager holds and resets the pending color to that car's saved color,
    /// dropping any preview that was not applied.
    /// </summary>
    public  void ShowCurrCar()
    {     
        ShowCar(CarManager.Instance.currentCar.id, CarManager.Instance.currentCar);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }

    /// <summary>
    /// Arguments are evaluated left to right, so currentCar is read after GetNextCar has run.
    /// </summary>
    void ShowNextCar()
    {        
        ShowCar(CarManager.Instance.GetNextCar().id, CarManager.Instance.currentCar);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }

    /// <summary>
    /// Same as ShowNextCar but uses GetPreCar.
    /// </summary>
    void ShowPreCar()
    {     
        ShowCar(CarManager.Instance.GetPreCar().id, CarManager.Instance.currentCar);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }

    /// <summary>
    /// The view must build the car object before CurrCarObj is read. ShowCarColor then tints that
    /// new object; doing the color step first would tint the previous car.
    /// </summary>
    void ShowCar(int id,Car carInfo)
    {
        ViewComponent.ShowCar(id);
        playShare = ViewComponent.CurrCarObj.GetComponent<PlayShare>();
        ShowCarColor();
        ViewComponent.UpdateInfo(carInfo);       
    }

    /// <summary>
    /// Throws NullReferenceException if no car has been shown yet, because playShare is still null.
    /// </summary>
    public void ShowCarColor()
    {
        playShare.bodyMaterial.SetColor("_DiffuseColor", CarManager.Instance.currentCar.color);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }

    public void UpdateCoin()
    {
        ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.Coins);
    }

    public void UpdateTickets()
    {
        ViewComponent.UpdatePlayerTickets(PlayerManager.Instance.player.Tickets);
    }

    

    void UpdateCurrLock()
    {
        ViewComponent.Lock = CarManager.Instance.currentCar.Locked;
    }

    /// <summary>
    /// Only a balance smaller than the price is refused, so 500 coins against a price of 500
    /// unlocks the car and leaves 0. A refusal shows a tip and opens the shop on its diamond page,
    /// with no change to the data.
    /// </summary>
    void BuyCar()
    {
        if (PlayerManager.Instance.player.Coins < CarManager.Instance.currentCar.price)
        {
            TipViewPresenter.Instance.UpdateTipMessage("钻石不足");
            ShopView.Instance.ShowPanel(0);
            return;
        }
        CarManager.Instance.currentCar.Locked = false;
        UpdateCurrLock();
        PlayerManager.Instance.player.Coins = (PlayerManager.Instance.player.Coins - CarManager.Instance.currentCar.price);
        UpdateCoin();
        TipViewPresenter.Instance.UpdateTipMessage("解锁成功");
        
    }

    /// <summary>
    /// Only unlocked cars can be recolored; a locked car gets a tip and the panel stays closed.
    /// </summary>
    void ShowColorPanel()
    {
         if (CarManager.Instance.currentCar.Locked)
         {
            TipViewPresenter.Instance.UpdateTipMessage("未解锁");
             return;
         }
         ViewComponent.OnBtnShowColor ();
    }

    /// <summary>
    /// The index comes from the Upgrade event: 0 is speed, 1 brake, 2 fuel and 3 acceleration. Any
    /// other value does nothing.
    /// </summary>
    void Upgrade(int i)
    {
        switch (i)
        {
            case 0:
                UpSpeed();
                break;
            case 1:
                UpBrake();
                break;
            case 2:
                UpFuel();
                break;
            case 3:
                UpAcc();
                break;
        }
    }

    /// <summary>
    /// All four upgrade methods follow the same steps. They refuse a locked car, refuse a stat
    /// already at Car.MaxLevel, then price the next level from a GameData table indexed by the
    /// current level, so level 2 costs GameData.maxspeed[2]. The level goes up only when GetCoins
    /// returns true.
    /// </summary>
    void UpSpeed()
    {
         if (CarManager.Instance.currentCar.Locked)
         {
            
            TipViewPresenter.Instance.UpdateTipMessage("未解锁");
             return;
         }          
        // Only a level equal to Car.MaxLevel is refused, so each cost table needs an entry for
        // every lower level.
        if (CarManager.Instance.currentCar.SpeedLevel == Car.MaxLevel)
        {           
            TipViewPresenter.Instance.UpdateTipMessage("最高等级");
            return;
        }
         
        if ( PlayerManager.Instance.GetCoins(GameData.maxspeed[CarManager.Instance.currentCar.SpeedLevel]) )
        {            
            CarManager.Instance.currentCar.SpeedLevel++;
            ViewComponent.UpdateInfo(CarManager.Instance.currentCar);
            ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.Coins);
            TipViewPresenter.Instance.UpdateTipMessage("升级成功");
        }
        else
        {
            TipViewPresenter.Instance.UpdateTipMessage("钻石不足");
            ShopView.Instance.ShowPanel(0);
        }
    }

    /// <summary>
    /// Same steps as UpSpeed, priced from GameData.brake.
    /// </summary>
    void UpBrake()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            TipViewPresenter.Instance.UpdateTipMessage("未解锁");
            return;
        }
        if (CarManager.Instance.currentCar.BrakeLevel == Car.MaxLevel)
        {
            TipViewPresenter.Instance.UpdateTipMessage("最高等级");
            return;
        }
        if ( PlayerManager.Instance.GetCoins(GameData.brake[CarManager.Instance.currentCar.BrakeLevel]) )
        {            
            CarManager.Instance.currentCar.BrakeLevel++;
            ViewComponent.UpdateInfo(CarManager.Instance.currentCar);
            ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.Coins);    
            TipViewPresenter.Instance.UpdateTipMessage("升级成功");
        }
        else
        {
            TipViewPresenter.Instance.UpdateTipMessage("钻石不足");
            ShopView.Instance.ShowPanel(0);
        }
    }

    /// <summary>
    /// Same steps as UpSpeed, priced from GameData.fuel.
    /// </summary>
    void UpFuel()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            TipViewPresenter.Instance.UpdateTipMessage("未解锁");
            return;
        }
        if (CarManager.Instance.currentCar.FuelLevel == Car.MaxLevel)
        {
            TipViewPresenter.Instance.UpdateTipMessage("最高等级");
            return;
        }
        if (PlayerManager.Instance.GetCoins(GameData.fuel[CarManager.Instance.currentCar.FuelLevel]))
        {
            CarManager.Instance.currentCar.FuelLevel++;
            ViewComponent.UpdateInfo(CarManager.Instance.currentCar);
            ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.Coins);      
            TipViewPresenter.Instance.UpdateTipMessage("升级成功");
        }
        else
        {
            TipViewPresenter.Instance.UpdateTipMessage("钻石不足");
            ShopView.Instance.ShowPanel(0);
        }
    }

    /// <summary>
    /// Same steps as UpSpeed, priced from GameData.acc.
    /// </summary>
    void UpAcc()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            TipViewPresenter.Instance.UpdateTipMessage("未解锁");
            return;
        }
        if (CarManager.Instance.currentCar.AccLevel == Car.MaxLevel)
        {
            TipViewPresenter.Instance.UpdateTipMessage("最高等级");
            return;
        }
        if (PlayerManager.Instance.GetCoins(GameData.acc[CarManager.Instance.currentCar.AccLevel]))
        {
            CarManager.Instance.currentCar.AccLevel++;
            ViewComponent.UpdateInfo(CarManager.Instance.currentCar);
            ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.Coins);       
            TipViewPresenter.Instance.UpdateTipMessage("升级成功");
        }
        else
        {
            TipViewPresenter.Instance.UpdateTipMessage("钻石不足");
            ShopView.Instance.ShowPanel(0);
        }
    }

    /// <summary>
    /// Costs a fixed 20 coins. The color is saved under the car's name and copied to the car, so it
    /// survives later calls to ShowCarColor and switches to other cars.
    /// </summary>
    public void ApplyColor()
    {
        if (PlayerManager.Instance.GetCoins(20))
        {
            PreviewLabs.PlayerPrefs.SetColor(CarManager.Instance.currentCar.name, CarManager.Instance.currentColor);
            UpdateCoin();
            CarManager.Instance.currentCar.color = CarManager.Instance.currentColor;
            TipViewPresenter.Instance.UpdateTipMessage("成功");
            ViewComponent.OnBtnShowColor();
        }
        else
        {
            TipViewPresenter.Instance.UpdateTipMessage("需要20钻石，钻石不足！");
            ShopView.Instance.ShowPanel(0);
        }
    }

    /// <summary>
    /// Needs the view to report ready and one ticket to be taken; if either check fails, nothing
    /// happens and no tip is shown.
    /// </summary>
    public void BonusStart()
    {
        if (ViewComponent.bonus.IsOK )
        {
            if (PlayerManager.Instance.GetTickets(1))
            {
                ViewComponent.bonus.StartBonusGame();
                UpdateTickets();
            }
        }
    }

    public void BonusBack()
    {
        if (PlayerManager.Instance.GetTickets(1))
        {
            if (ViewComponent.bonus.IsOK)
            {
            }
        }
    }

    /// <summary>
    /// Stores the local time field by field; CheckTime and ShowSign read these fields back.
    /// </summary>
    public void UpdateSignTime()
    {
        DateTime dt = DateTime.Now;
        PlayerManager.Instance.player.Year = dt.Year;
        PlayerManager.Instance.player.Month = dt.Month;
        PlayerManager.Instance.player.Day = dt.Day;
        PlayerManager.Instance.player.Hour = dt.Hour;
        PlayerManager.Instance.player.Minute = dt.Minute;
        PlayerManager.Instance.player.Second = dt.Second;
    }

    /// <summary>
    /// The time is stamped before the view refreshes, so CheckTime already returns false. day picks
    /// the reward: values 0 to 3 add tickets and 1 to 6 add coins, so day 3 gives 2 tickets and
    /// 7000 coins. Any other value still counts a sign-in but grants nothing.
    /// </summary>
    public void GetSignAward(int day)
    {
        PlayerManager.Instance.player.SignDay++;
        UpdateSignTime();
        ViewComponent.ShowSign(PlayerManager.Instance.player.SignDay, CheckTime(),DateTime.Now );
        switch (day)
        {
            case 0:
                PlayerManager.Instance.AddTickets(1);
                break;
            case 1:
                PlayerManager.Instance.AddTickets(1);
                PlayerManager.Instance.AddCoins(2000);
                CarsViewPresenter.Instance.UpdateCoin();
                break;
            case 2:
                PlayerManager.Instance.AddTickets(1);
                PlayerManager.Instance.AddCoins(5000);
                CarsViewPresenter.Instance.UpdateCoin();
                break;
            case 3:
                PlayerManager.Instance.AddTickets(2);
                PlayerManager.Instance.AddCoins(7000);
                CarsViewPresenter.Instance.UpdateCoin();
                break;
            case 4:
                PlayerManager.Instance.AddCoins(2000);
                CarsViewPresenter.Instance.UpdateCoin();
                break;
            case 5:
                PlayerManager.Instance.AddCoins(5000);
                CarsViewPresenter.Instance.UpdateCoin();
                break;
            case 6:
                PlayerManager.Instance.AddCoins(10000);
                CarsViewPresenter.Instance.UpdateCoin();
                break;
        }
        UpdateTickets();
    }

    /// <summary>
    /// If the stored fields do not form a valid date, the DateTime constructor throws
    /// ArgumentOutOfRangeException. The countdown coroutine runs on this presenter, so it stops if
    /// this object is deactivated or destroyed.
    /// </summary>
    public void ShowSign()
    {
        GameMgr.Instance.isShowSign = true;
        DateTime signTime = new DateTime(PlayerManager.Instance.player.Year, PlayerManager.Instance.player.Month, PlayerManager.Instance.player.Day, PlayerManager.Instance.player.Hour, PlayerManager.Instance.player.Minute, PlayerManager.Instance.player.Second);
        ViewComponent.ShowSign(PlayerManager.Instance.player.SignDay, CheckTime(), signTime);
        StartCoroutine(ViewComponent.UpdateSignTime());
    }
    //检查是否能签到
    public bool CheckTime()
    {
        // A larger year or month number returns true at once. Otherwise a larger day needs a full
        // 24 hours since the stored time. For example, stored day 5 at 20:30:00 and now day 6 at
        // 21:00:00 give h1 = 24-20 = 4 and h2 = 21; the sum is 25, so the result is true. At
        // 20:15:00 the sum is 24 and minute 15 is below 30, so the result is false.
        DateTime dt = DateTime.Now;
        if (dt.Year > PlayerManager.Instance.player.Year)
        {
            return true;
        }
        else if (dt.Month > PlayerManager.Instance.player.Month)
        {
            return true;
        }
        else if (dt.Day > PlayerManager.Instance.player.Day)
        {
            int h1 = 24 * (dt.Day - PlayerManager.Instance.player.Day) - PlayerManager.Instance.player.Hour;
            int h2 = dt.Hour;
            if (h1 + h2 > 24)
            {
                return true;
            }           
            else if(h1 + h2 == 24)
            {
                if (dt.Minute > PlayerManager.Instance.player.Minute)
                    return true;
                else if (dt.Minute == PlayerManager.Instance.player.Minute)
                {
                    if (dt.Second > PlayerManager.Instance.player.Second)
                        return true;
                }
            }
        }
        return false;
    }
   
}
