using UnityEngine;
using System;
using DG.Tweening;
using MyScrollView;
using UnityStandardAssets.ImageEffects;
using UnityEngine.SceneManagement;

public class ShopView : ViewMono
{
    public static ShopView Instance;
    public GameState preState;
    int curShow;
    string payItem;
    int gettimes;
    void Awake()
    {
        gameState = GameState.Shop;
        base.Awake();
        Instance = this;
        string year = DateTime.Today.Year + "";
        string mon = DateTime.Today.Month + "";
        string day = DateTime.Today.Day + "";
        string now = year + mon + day;
        string saveTime = PlayerPrefs.GetString("zjzdiamondtime", now);
        if (now != saveTime)
        {
            PlayerPrefs.SetInt("zjzfreetoget", 0);
            gettimes = 0;
        }
        gettimes = PlayerPrefs.GetInt("zjzfreetoget", 0);
    }

    protected override bool HandButton(GameObject btn)
    {
        Debug.Log("====> ShopView.HandButton" + name);
        base.HandButton(btn);
        string objname = btn.gameObject.name;
        if (objname == "btnShowDiamond")
        {
            curShow = 0;
            ImgDict["imgShopGift"].gameObject.SetActive(false);
            ImgDict["imgShopDiamond"].gameObject.SetActive(true);
        }
        else if (objname == "btnBack")
        {
            HidePanel();
            GameMgr.Instance.GameState = preState;
        }
        else if (objname == "btnBuyGift")
        {
             payItem = "giftunlockall";
            try
            {
                AndroidJavaClass ajc = new AndroidJavaClass("com.selrobex.KdTool");
                ajc.CallStatic("pay", "feiche_08", 500, "特惠礼包");
            }catch(Exception e)
            {
#if UNITY_EDITOR
                Payed("特惠礼包");
#else
                Debug.LogException(e);
#endif
            }
        }


        if (objname == "btnShopItem4")
        {
             payItem = "d600";
            try
            {
                AndroidJavaClass ajc = new AndroidJavaClass("com.selrobex.KdTool");
                ajc.CallStatic("pay", "feiche_03", 500, "钻石600个");
            }catch(Exception e)
            {
#if UNITY_EDITOR
                Payed("钻石600个");
#else
                Debug.LogException(e);
#endif
            }
        }
        else if (objname == "btnShopItem8")
        { 
            payItem = "d7500";
            try
            {
                AndroidJavaClass ajc = new AndroidJavaClass("com.selrobex.KdTool");
                ajc.CallStatic("pay", "feiche_07", 3000, "钻石7500个");
            }catch(Exception e)
            {
#if UNITY_EDITOR
                Payed("钻石7500个");
#else
                Debug.LogException(e);
#endif
            }
        }
        else if (objname == "btnShowGift")
        {
            curShow = 1;
            ImgDict["imgShopGift"].gameObject.SetActive(true);
            ImgDict["imgShopDiamond"].gameObject.SetActive(false);
        }


        if (objname == "btnShopItem7")
        {
             payItem = "d3500";
            try
            {
                AndroidJavaClass ajc = new AndroidJavaClass("com.selrobex.KdTool");
                ajc.CallStatic("pay", "feiche_06", 2000, "钻石3500个");
            }catch(Exception e)
            {
#if UNITY_EDITOR
                Payed("钻石3500个");
#else
                Debug.LogException(e);
#endif
            }
        }
        else if (objname == "btnShopItem6")
        {  
            payItem = "d2000";
            try
            {
                AndroidJavaClass ajc = new AndroidJavaClass("com.selrobex.KdTool");
                ajc.CallStatic("pay", "feiche_05", 1500, "钻石2000个");
            }catch(Exception e)
            {
#if UNITY_EDITOR
                Payed("钻石2000个");
#else
                Debug.LogException(e);
#endif
            }
        }
        else if (objname == "btnShopItem5")
        {
             payItem = "d950";
            try
            {
                AndroidJavaClass ajc = new AndroidJavaClass("com.selrobex.KdTool");
                ajc.CallStatic("pay", "feiche_04", 800, "钻石950个");
            }catch(Exception e)
            {
#if UNITY_EDITOR
                Payed("钻石950个");
#else
                Debug.LogException(e);
#endif
            }
        }

        if (objname == "btnShopItem3")
        {
             payItem = "d340";
            try
            {
                AndroidJavaClass ajc = new AndroidJavaClass("com.selrobex.KdTool");
                ajc.CallStatic("pay", "feiche_02", 300, "钻石340个");
            }catch(Exception e)
            {
#if UNITY_EDITOR
                Payed("钻石340个");
#else
                Debug.LogException(e);
#endif
            }
        }
        if (objname == "btnShopItem2")
        {
             payItem = "d210";
            try
            {
                AndroidJavaClass ajc = new AndroidJavaClass("com.selrobex.KdTool");
                ajc.CallStatic("pay", "feiche_01", 200, "钻石210个");
            }catch(Exception e)
            {
#if UNITY_EDITOR
                Payed("钻石210个");
#else
                Debug.LogException(e);
#endif
            }
        }
        if (objname == "btnShopItem1")
        {
             payItem = "d100";
            try
            {
                AndroidJavaClass ajc = new AndroidJavaClass("com.selrobex.KdTool");
                int go = ajc.CallStatic<int>("getBlack");
                if (go == 0)
                {
                    if (PlayerPrefs.GetInt("zjzfreetoget", 0) < 3)
                    {
                        Payed("钻石100");
                    }
                    else
                    {
                        ajc.CallStatic("toast", "今日领取已达上限");
                    }
                }
                else
                {
                    if (PlayerPrefs.GetInt("zjzfreetoget", 0) < 3)
                        ajc.CallStatic("showKds", "video", 3, "UI,Payed,钻石100");
                }
            }catch(Exception e)
            {
                AndroidJavaClass ajc = new AndroidJavaClass("com.selrobex.KdTool");
                ajc.CallStatic("toast", "暂无广告");
            }
        }
        return true;
    }
    public void ShowPanel(int i)
    {
        curShow = i;
        preState = GameMgr.Instance.GameState;
        Debug.Log("preState:" + preState);
        ShowPanel();
        if (i == 1)
        {
            ImgDict["imgShopGift"].gameObject.SetActive(true);
            ImgDict["imgShopDiamond"].gameObject.SetActive(false);
        }
        else
        {
            ImgDict["imgShopGift"].gameObject.SetActive(false);
            ImgDict["imgShopDiamond"].gameObject.SetActive(true);
        }
    }

    public void UpdateDiamonds()
    {
        TextDict["txtPlayerCoin"].text = PlayerManager.Instance.player.Coins + "";
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            CarsView.Instance.CarPos.gameObject.SetActive(false);
        }
        UpdatePanel();
    }

    private void UpdatePanel()
    {
        if (curShow == 1)
        {
            ImgDict["imgShopGift"].gameObject.SetActive(!PlayerManager.Instance.player.IsGetedGift);
        }
        ButtonDict["btnShowGift"].gameObject.SetActive(!PlayerManager.Instance.player.IsGetedGift);
        UpdateDiamonds();
    }
    
    public override void HidePanel()
    {
        base.HidePanel();
        if (SceneManager.GetActiveScene().buildIndex == 0 && preState == GameState.CARSSELECT)
        {
            CarsView.Instance.CarPos.gameObject.SetActive(true);
        }
    }


    public void Payed(string re)
    {
        Debug.Log("====> ShopView.Payed111==" + re);

        if (re == "1000")
        {
            for (int i = 0; i < CarManager.Instance.cars.Count; i++)
            {
                CarManager.Instance.cars[i].Locked = false;
            }
            PlayerManager.Instance.player.IsGetedGift = true;
            return;
        }
        else if (re == "200")
        {
            PlayerManager.Instance.player.Coins += 210;
            return;
        }
        else if (re == "300")
        {
            PlayerManager.Instance.player.Coins += 340;
            return;
        }
        else if (re == "500")
        {
            PlayerManager.Instance.player.Coins += 600;
            return;
        }
        else if (re == "800")
        {
            PlayerManager.Instance.player.Coins += 950;
            return;
        }
        else if (re == "1500")
        {
            PlayerManager.Instance.player.Coins += 2000;
            return;
        }
        else if (re == "2000")
        {
            PlayerManager.Instance.player.Coins += 3500;
            return;
        }
        else if (re == "3000")
        {
            PlayerManager.Instance.player.Coins += 7500;
            return;
        }

        if (re == "钻石340个")
        {
            PlayerManager.Instance.player.Coins += 340;
            TipViewPresenter.Instance.UpdateTipMessage("获得340钻石");
        }else if (re == "钻石210个")
        {
            PlayerManager.Instance.player.Coins += 210;
            TipViewPresenter.Instance.UpdateTipMessage("获得210钻石");
        }

        if (re == "钻石950个")
        {
            PlayerManager.Instance.player.Coins += 950;
            TipViewPresenter.Instance.UpdateTipMessage("获得950钻石");
        }
        else if (re == "钻石7500个")
        {
            PlayerManager.Instance.player.Coins += 7500;
            TipViewPresenter.Instance.UpdateTipMessage("获得7500钻石");
        }

        if (re == "特惠礼包")
        {
            TipViewPresenter.Instance.UpdateTipMessage("解锁车辆成功!");
            for (int i = 0; i < CarManager.Instance.cars.Count; i++)
            {
                CarManager.Instance.cars[i].Locked = false;
            }
            if(SceneManager.GetActiveScene().buildIndex != 0)
            {
                TipViewPresenter.Instance.UpdateTipMessage("解锁这辆车成功!");
                CarManager.Instance.cars[RecoCarView.Instance.car].Locked = false;
                CarManager.Instance.currentCar = CarManager.Instance.cars[RecoCarView.Instance.car];
               
                AdsManager.HideBanner();
                GameMgr.Instance.StartGame();
            }
            
            PlayerManager.Instance.player.IsGetedGift = true;
        }
        else if (re == "钻石100")
        {
            PlayerManager.Instance.player.Coins += 100;
            TipViewPresenter.Instance.UpdateTipMessage("获得100钻石");
            string year = DateTime.Today.Year + "";
            string mon = DateTime.Today.Month + "";
            string day = DateTime.Today.Day + "";
            string now = year + mon + day;
            gettimes += 1;
            PlayerPrefs.SetString("zjzdiamondtime", now);
            PlayerPrefs.SetInt("zjzfreetoget", gettimes);
        }
        if (re == "钻石3500个")
        {
            PlayerManager.Instance.player.Coins += 3500;
            TipViewPresenter.Instance.UpdateTipMessage("获得3500钻石");
        }
        else if (re == "钻石2000个")
        {
            PlayerManager.Instance.player.Coins += 2000;
            TipViewPresenter.Instance.UpdateTipMessage("获得2000钻石");
        }
        else if (re == "钻石600个")
        {
            PlayerManager.Instance.player.Coins += 600;
            TipViewPresenter.Instance.UpdateTipMessage("获得600钻石");
        }
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            CarsViewPresenter.Instance.UpdateCoin();
        }
        UpdatePanel();
    }
}
