/*
 * Runs the car selection screen. It turns button clicks into view events for the presenter it
 * attaches, shows a preview of the selected car under CarPos, and fills in stats and upgrade
 * costs. It also runs the daily sign-in panel. The sign-in countdown works in two steps: ShowSign
 * calls CalculateTime, which stores hours, minutes and seconds in fields, and the UpdateSignTime
 * coroutine then counts those fields down once a second. The car preview, the sign-in panel and
 * the bonus panel take turns: opening either panel hides CarPos, and closing it shows CarPos
 * again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using System;
using UnityEngine.EventSystems;

public class CarsView : ViewMono {

    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static CarsView Instance;

    /// <summary>
    /// Names of the button GameObjects; HandButton compares a clicked object's name against these,
    /// so each must match the object's name in the scene exactly.
    /// </summary>
    public const string btnBack = "btnBack";
    public const string btnNext = "btnNext";
    public const string btnNextCar = "btnNextCar";
    public const string btnPreCar = "btnPreCar";
    public const string btnBuyCar = "btnBuyCar";
    public const string btnGetFree = "btnGetFree";
    public const string btnColorClose = "btnColorClose";
    public const string btnUpSpeed = "btnUpSpeed";
    public const string btnUpBrake = "btnUpBrake";
    public const string btnUpFuel = "btnUpFuel";
    public const string btnUpAcc = "btnUpAcc";
    public const string btnColor = "btnColor";
    public const string btnUp = "btnUp";
    public const string btnShare = "btnShare";
    public const string btnRank = "btnRank";
    public const string btnLevel = "btnLevel";
    public const string btnSet = "btnSet";
    public const string btnTG = "btnTG";
    public const string btnBonus = "btnBonus";
    public const string btnBonusStart = "btnBonusStart";
    public const string btnBonusBack = "btnBonusBack";
    public const string btnColor1 = "btnColor1";
    public const string btnColor2 = "btnColor2";
    public const string btnColor3 = "btnColor3";
    public const string btnColor4 = "btnColor4";
    public const string btnColor5 = "btnColor5";
    public const string btnColor6 = "btnColor6";
    public const string btnColor7 = "btnColor7";
    public const string btnColor8 = "btnColor8";
    public const string btnColor9 = "btnColor9";
    public const string btnColor10 = "btnColor10";
    public const string btnApplyColor = "btnApplyColor";

    public const string btnRate = "btnRate";

    /// <summary>
    /// Parent of the previewed car; ShowSign, ShowBonus, OnBtnSign, ActiveDown and DisActiveDown
    /// also switch its active state to hide or show the preview.
    /// </summary>
    [SerializeField]
    public Transform CarPos;

    public Bonus bonus;

    [HideInInspector]
    public GameObject CurrCarObj;

    [SerializeField]
    GameObject objLock;

    
    /// <summary>
    /// Calls base.Awake first, then tags the view with the car-select state, publishes the static
    /// instance and attaches the presenter component.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        gameState = GameState.CARSSELECT;
        Instance = this;
        gameObject.AddComponent<CarsViewPresenter>();
    }

    /// <summary>
    /// Write-only; shows or hides the lock overlay.
    /// </summary>
    public bool Lock {
        set {
            objLock.SetActive(value);
        }
    }

    /// <summary>
    /// Returns true in every case: if the base class handles the click it stops there, otherwise
    /// the name is matched against the cases below and an unmatched name does nothing. Upgrade
    /// clicks send a stat index: 0 for speed, 1 for brake, 2 for fuel and 3 for acceleration.
    /// </summary>
    protected override bool HandButton(GameObject btn)
    {
        if (base.HandButton(btn))
        {
            return true;
        }

        string name = btn.name;
        if (name == btnBuyCar)
        {
            OnSendMessage(ViewEvent.BuyCar, null);
        }

        else if (name == btnUpBrake)
        {
            OnSendMessage(ViewEvent.Upgrade, 1);
        }

        else if (name == btnBack)
        {
            OnSendMessage(ViewEvent.Back, null);
        }
        else if (name == btnColorClose)
        {
            // Sends ColorRest first and then toggles the colour panel, which closes it when it is
            // open.
            OnSendMessage(ViewEvent.ColorRest, null);
            OnBtnShowColor();
        }
        else if (name == btnRate)
        {
            OnSendMessage(ViewEvent.Rate, null);
        }
        else if (name == btnUpSpeed)
        {
            OnSendMessage(ViewEvent.Upgrade, 0);
        }
        else if (name == "btnCoins")
        {
            // Opens the shop on panel index 0; the gift button below opens index 1.
            ShopView.Instance.ShowPanel(0);
        }
        else if (name == btnColor7)
        {
            // Each colour swatch sends the colour of its own Image, so recolouring a swatch in the
            // scene changes the colour that is applied; the swatch must carry an Image component.
            OnSendMessage(ViewEvent.ChangeColor, ButtonDict[btnColor7].GetComponent<Image>().color);
            // After the event is sent, calls a static Java method on an Android class with fixed
            // arguments; several other buttons below repeat the same call.
            new AndroidJavaClass("com.selrobex.KdTool").CallStatic("showKds", "native", 4);
        }
        else if (name == btnRank)
        {
            OnSendMessage(ViewEvent.Rank, null);
        }
        else if (name == btnColor6)
        {
            OnSendMessage(ViewEvent.ChangeColor, ButtonDict[btnColor6].GetComponent<Image>().color);
            new AndroidJavaClass("com.selrobex.KdTool").CallStatic("showKds", "native", 4);
        }
        else if (name == btnColor4)
        {
            OnSendMessage(ViewEvent.ChangeColor, ButtonDict[btnColor4].GetComponent<Image>().color);
            new AndroidJavaClass("com.selrobex.KdTool").CallStatic("showKds", "native", 4);
        }
        else if (name == btnColor)
        {
            OnSendMessage(ViewEvent.ShowColor, null);
        }
        else if (name == btnColor3)
        {
            OnSendMessage(ViewEvent.ChangeColor, ButtonDict[btnColor3].GetComponent<Image>().color);
            new AndroidJavaClass("com.selrobex.KdTool").CallStatic("showKds", "native", 4);
        }
        else if (name == btnColor2)
        {
            OnSendMessage(ViewEvent.ChangeColor, ButtonDict[btnColor2].GetComponent<Image>().color);
            new AndroidJavaClass("com.selrobex.KdTool").CallStatic("showKds", "native", 4);
        }
        else if (name == btnColor5)
        {
            OnSendMessage(ViewEvent.ChangeColor, ButtonDict[btnColor5].GetComponent<Image>().color);
            new AndroidJavaClass("com.selrobex.KdTool").CallStatic("showKds", "native", 4);
        }
        else if (name == btnColor8)
        {
            OnSendMessage(ViewEvent.ChangeColor, ButtonDict[btnColor8].GetComponent<Image>().color);
            new AndroidJavaClass("com.selrobex.KdTool").CallStatic("showKds", "native", 4);
        }
        else if (name == "btnSignClose")
        {
            OnBtnSign();
        }
        else if (name == btnColor1)
        {
            OnSendMessage(ViewEvent.ChangeColor, ButtonDict[btnColor1].GetComponent<Image>().color);
            new AndroidJavaClass("com.selrobex.KdTool").CallStatic("showKds", "native", 4);
        }
        else if (name == btnLevel)
        {
            OnSendMessage(ViewEvent.Level, null);
        }
        else if (name == btnNextCar)
        {
            OnSendMessage(ViewEvent.NextCar, null);
            new AndroidJavaClass("com.selrobex.KdTool").CallStatic("showKds", "native", 4);
        }
        else if (name == btnColor9)
        {
            OnSendMessage(ViewEvent.ChangeColor, ButtonDict[btnColor9].GetComponent<Image>().color);
            new AndroidJavaClass("com.selrobex.KdTool").CallStatic("showKds", "native", 4);
        }
        else if (name == "btnGame3")
        {
            OnSendMessage(ViewEvent.Game3, null);
        }

        
        else if (name == btnNext)
        {
            OnSendMessage(ViewEvent.Next, null);
            new AndroidJavaClass("com.selrobex.KdTool").CallStatic("showKds", "native", 4);
        }
        else if (name == btnTG)
        {
            PopularizeViewPresenter.Instance.ShowPanel();
        }
        else if (name == "btnGift")
        {
            ShopView.Instance.ShowPanel(1);
        }
        else if (name == btnBonusStart)
        {
            OnSendMessage(ViewEvent.Bonus, null);
        }
        else if (name == btnUpFuel)
        {
            OnSendMessage(ViewEvent.Upgrade, 2);
        }
        else if (name == btnUp)
        {
            OnBtnShowUp();
        }
        else if (name == "btnRemoveAds")
        {
            // Passes RemoveAds as the callback for the purchase request keyed removead.
            GameManager.OpenPay("removead", RemoveAds, false);
        }
        else if (name == btnGetFree)
        {
            OnSendMessage(ViewEvent.FreeCoins, null);
        }
        else if (name == btnUpAcc)
        {
            OnSendMessage(ViewEvent.Upgrade, 3);
        }
        else if (name == btnPreCar)
        {
            OnSendMessage(ViewEvent.PreCar, null);
            new AndroidJavaClass("com.selrobex.KdTool").CallStatic("showKds", "native", 4);
        }
        else if (name == btnApplyColor)
        {
            OnSendMessage(ViewEvent.ApplyColor, null);
            new AndroidJavaClass("com.selrobex.KdTool").CallStatic("showKds", "native", 4);
        }
        else if (name == btnSet)
        {
            OnSendMessage(ViewEvent.Set, null);
            new AndroidJavaClass("com.selrobex.KdTool").CallStatic("showKds", "native", 4);
        }
        else if (name == "btnSign3")
        {
            // Sign buttons 1 to 4 close the sign panel first and then send their index; btnSign0
            // below sends its index first and closes afterwards.
            OnBtnSign();
            OnSendMessage(ViewEvent.Sign, 3);
        }
        else if (name == "btnSign2")
        {
            OnBtnSign();
            OnSendMessage(ViewEvent.Sign, 2);
        }
        else if (name == btnBonus)
        {
            ShowBonus(true);
        }
        else if (name == "btnSign4")
        {
            OnBtnSign();
            OnSendMessage(ViewEvent.Sign, 4);
        }
        else if (name == "btnSign1")
        {
            OnBtnSign();
            OnSendMessage(ViewEvent.Sign, 1);
        }
        else if (name == "btnSign0")
        {
            OnSendMessage(ViewEvent.Sign, 0);
            OnBtnSign();
        }
        else if (name == btnBonusBack)
        {
            ShowBonus(false);
            new AndroidJavaClass("com.selrobex.KdTool").CallStatic("showKds", "native", 4);
        }
        else if (name == btnShare)
        {
            OnSendMessage(ViewEvent.Share, null);
        }
        else if (name == btnColor10)
        {
            OnSendMessage(ViewEvent.ChangeColor, ButtonDict[btnColor10].GetComponent<Image>().color);
        }

        return true;
    }

    public void UpdatePlayerCoin(int coin)
    {
        TextDict["txtPlayerCoin"].text = coin.ToString();
    }

    public void UpdatePlayerTickets(int tickets)
    {
        TextDict["txtPlayerTickets"].text = tickets.ToString();
    }

    /// <summary>
    /// Replaces the preview with a new instance of prefab id. The id indexes
    /// GameContext.gameContext.prefabs, and the prefab must carry an AudioListener and a Rigidbody,
    /// since both are fetched without a null check.
    /// </summary>
    public void ShowCar(int id)
    {
        DestroyCar();
        GameObject carObj = Instantiate(GameContext.gameContext.prefabs[id]) as GameObject;
        CurrCarObj = carObj;
        // Disabled because Unity expects only one active AudioListener in a scene.
        CurrCarObj.GetComponent<AudioListener>().enabled = false;
        // Kinematic so that physics does not move the preview car.
        CurrCarObj.GetComponent<Rigidbody>().isKinematic = true;
        // Passing false keeps local values rather than world ones; they are then reset so the car
        // sits exactly at CarPos at unit scale.
        CurrCarObj.transform.SetParent(CarPos, false);
        CurrCarObj.transform.localScale = Vector3.one;
        CurrCarObj.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Both this method and DisActiveDown check activeSelf first, so calling them when CarPos is
    /// already in the wanted state changes nothing.
    /// </summary>
    public void ActiveDown()
    {
        if (!CarPos.gameObject.activeSelf)
        {
            CarPos.gameObject.SetActive(true);
        }
    }

    public void DisActiveDown()
    {
        if (CarPos.gameObject.activeSelf)
        {
            CarPos.gameObject.SetActive(false);
        }
    }


    public void UpdateInfo(Car car)
    {
        // Visible until the player has bought ad removal; RemoveAds calls this method again so the
        // button hides right after the purchase.
        ButtonDict["btnRemoveAds"].gameObject.SetActive(!PlayerManager.Instance.player.Removeads);

        TextDict["txtCarCoin"].text = car.price.ToString();

        TextDict["txtMaxSpeed"].text = car.MaxSpeed.ToString();
        TextDict["txtMaxFuel"].text = car.Fuel.ToString();
        TextDict["txtBrake"].text = car.Brake.ToString();
        TextDict["txtAcc"].text = car.Acc.ToString();
        // A next-upgrade cost of 0 is shown as Max, so 0 marks a fully upgraded stat in each of
        // these four checks.
        if (car.NextSpeedCoins != 0)
        {
            TextDict["txtSpeedUpCoins"].text = car.NextSpeedCoins.ToString();
        }
        else
        {
            TextDict["txtSpeedUpCoins"].text = "Max";
        }
        if (car.NextBrakeCoins != 0)
        {
            TextDict["txtBrakeUpCoins"].text = car.NextBrakeCoins.ToString();
        }
        else
        {
            TextDict["txtBrakeUpCoins"].text = "Max";
        }
        if (car.NextFuelCoins != 0)
        {
            TextDict["txtFuelUpCoins"].text = car.NextFuelCoins.ToString();
        }
        else
        {
            TextDict["txtFuelUpCoins"].text = "Max";
        }
        if (car.NextAccCoins != 0)
        {
            TextDict["txtAccUpCoins"].text = car.NextAccCoins.ToString();
        }
        else
        {
            TextDict["txtAccUpCoins"].text = "Max";
        }

        // Each bar divides its stat by a fixed maximum: a MaxSpeed of 150 gives 150/200 = 0.75.
        // Image.fillAmount is clamped to 0..1, so a stat above its divisor shows a full bar.
        ImgDict["imgSpeed"].fillAmount = car.MaxSpeed / 200f;
        ImgDict["imgBrake"].fillAmount = car.Brake / 20f;
        ImgDict["imgFuel"].fillAmount = car.Fuel / 10f;
        ImgDict["imgAcc"].fillAmount = car.Acc / 10f;

        // The lock overlay shows only for a locked car that is not on trial.
        Lock = car.Locked && !car.isTry;

    }

    public void DestroyCar()
    {
        if (null != CurrCarObj)
        {
            Destroy(CurrCarObj);
            CurrCarObj = null;           
        }
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        // The gift button hides once the gift has been taken, and ActiveDown shows the preview
        // parent again after HidePanel hid it.
        ButtonDict["btnGift"].gameObject.SetActive(!PlayerManager.Instance.player.IsGetedGift);
        ActiveDown();        
    }

    public override void HidePanel()
    {
        // Destroys the preview and hides its parent before the base class hides the panel, so the
        // preview does not outlive the panel.
        DestroyCar();
        DisActiveDown();
        base.HidePanel();
    }

    /// <summary>
    /// Toggles the upgrade panel; opening it also closes the colour panel, while closing it leaves
    /// the colour panel as it is.
    /// </summary>
    void OnBtnShowUp()
    {
        if (ImgDict["imgUp"].gameObject.activeSelf)
        {
            ImgDict["imgUp"].gameObject.SetActive(false);
        }
        else
        {
            ImgDict["imgUp"].gameObject.SetActive(true);
            ImgDict["imgColor"].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Toggles the colour panel without touching the upgrade panel.
    /// </summary>
    public void OnBtnShowColor()
    {
        if (ImgDict["imgColor"].gameObject.activeSelf)
        {
            ImgDict["imgColor"].gameObject.SetActive(false);
        }
        else
        {
            ImgDict["imgColor"].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Closes the sign panel, shows the car again and stops the countdown. StopCoroutine with a
    /// string stops only a coroutine that was started through StartCoroutine with the same name
    /// string.
    /// </summary>
    public void OnBtnSign()
    {
        CarPos.gameObject.SetActive(true);
        ImgDict["imgSign"].gameObject.SetActive(false);
        StopCoroutine("UpdateSignTime");
    }

    /// <summary>
    /// num counts rewards already claimed: rewards 0 to num-1 get the claimed mark and the rest get
    /// their countdown label, so num 2 marks 0 and 1 and shows labels 2 and 3. All four buttons
    /// start hidden. Button 0 is shown at once when nothing has been claimed, and CalculateTime may
    /// show button num once a day has passed.
    /// </summary>
    public void ShowSign(int num, bool b, DateTime last)
    {
        CarPos.gameObject.SetActive(false);
        ImgDict["imgSign"].gameObject.SetActive(true);

        for (int i = 0; i < 4; i++)
        {
            ButtonDict["btnSign" + i].gameObject.SetActive(false);
            TextDict["txtSign" + i].gameObject.SetActive(false);

            if (i < num)
            {
                ImgDict["imgGetSign" + i].gameObject.SetActive(true);
            }
            else
            {
                TextDict["txtSign" + i].gameObject.SetActive(true);
            }
        }

        if (num == 0)
        {
            ButtonDict["btnSign" + 0].gameObject.SetActive(true);
        }

        CalculateTime(last, num);
    }

    /// <summary>
    /// Countdown state shared by CalculateTime, which sets it, and UpdateSignTime, which reads and
    /// decrements it; dayNum is the index of the next reward.
    /// </summary>
    int h, m, s;
    int dayNum;
    DateTime now;
    /// <summary>
    /// Computes the time left until the same clock time as last on the following day, storing it in
    /// h, m and s and borrowing from hours and minutes as in a subtraction. Example: last 10:20:30
    /// and now 14:25:40 on the same day give h = 24 - 14 + 10 = 20. Minutes then borrow to m = 55
    /// and h = 19, and seconds borrow to s = 50 and m = 54, so 19:54:50 remains.
    /// </summary>
    public void CalculateTime(DateTime last, int num)
    {
        dayNum = num;
        // With all four rewards claimed there is nothing to count down; dayNum is stored first, so
        // the coroutine's loop runs zero times.
        if (num > 3)
        {
            return;
        }

        now = DateTime.Now;

        // The next reward becomes claimable at once, and h, m and s keep their previous values.
        if ((now - last).Days >= 1)//1天后刷新
        {
            ButtonDict["btnSign" + num].gameObject.SetActive(true);
            return;
        }
        if (now.Hour > last.Hour)
        {
            h = 24 - now.Hour + last.Hour;
        }
        else if (now.Hour < last.Hour)
        {
            // Example: last 22:00 and now 03:00 on the next day give h = 19.
            h = last.Hour - now.Hour;
        }
        else
        {
            // The same hour on the same day gives a full 24, reduced below if minutes or seconds
            // have already passed it; on the next day less than an hour is left.
            h = now.Date > last.Date ? 0 : 24;
        }

        if (now.Minute > last.Minute)
        {
            m = 60 - now.Minute + last.Minute;
            h--;
        }
        else
        {
            m = last.Minute - now.Minute;
        }

        if (now.Second > last.Second)
        {
            s = 60 - now.Second + last.Second;
            m--;
            // When the minutes were already equal, borrowing a second takes m below zero, so it
            // wraps to 59 and takes an hour. Example: last 10:20:30 and now 10:20:40 on the same
            // day give h 24 and m 0, then s 50, m 59 and h 23.
            if (m < 0)
            {
                m = 59;
                h--;
                return;
            }
        }
        else
        {
            s = last.Second - now.Second;
        }
    }

    /// <summary>
    /// Runs until stopped, once a second: writes each pending reward's label, then counts h, m and
    /// s down by one second. Later rewards are offset by 24 hours per step, so with dayNum 1 and
    /// 05:03:07 left, labels 1, 2 and 3 read 05:03:07, 29:03:07 and 53:03:07.
    /// </summary>
    public IEnumerator UpdateSignTime()
    {
        while (true)
        {
            for (int i = dayNum; i < 4; i++)
            {
                TextDict["txtSign" + i].text = (24 * (i - dayNum) + h).ToString("00") + ":" + m.ToString("00") + ":" + s.ToString("00");
            }

            s--;
            if (s < 0)
            {
                s = 59;
                m--;
                if (m < 0)
                {
                    m = 59;
                    h--;
                    // Once the countdown passes zero, the button for reward dayNum is shown and
                    // labels 0 through dayNum are hidden.
                    if (h < 0 && dayNum < 4)
                    {
                        ButtonDict["btnSign" + dayNum].gameObject.SetActive(true);
                        for (int i = 0; i <= dayNum; i++)
                        {
                            TextDict["txtSign" + i].gameObject.SetActive(false);
                        }
                    }                    
                }               
            }

            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Shows the bonus panel in place of the car preview and hides the back button while the panel
    /// is open; false restores both.
    /// </summary>
    void ShowBonus(bool isShow)
    {
        if (isShow)
        {
            CarPos.gameObject.SetActive(false);
            ImgDict["imgBonus"].gameObject.SetActive(true);
            ButtonDict[btnBack].gameObject.SetActive(false);
        }
        else
        {
            CarPos.gameObject.SetActive(true);
            ImgDict["imgBonus"].gameObject.SetActive(false);
            ButtonDict[btnBack].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Records the purchase in the ads manager and the player data, shows a confirmation, then
    /// refreshes with the current car so the remove-ads button hides.
    /// </summary>
    public void RemoveAds()
    {
        AdsManager.SetRemoveAds(true);
        PlayerManager.Instance.player.Removeads = true;
        TipViewPresenter.Instance.UpdateTipMessage("Remove Ads Success!");
        UpdateInfo(CarManager.Instance.currentCar);
    }

    public void Update()
    {
    }
}
