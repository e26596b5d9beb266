/*
 * Runs the game-over panel. `ShowPanel` counts plays in a static counter, hides the game HUD views
 * and shows the panel. One second later, via `Invoke`, `Show` ends any car trial, picks `imgOver`
 * or `imgCrashed` from a Java flag and freezes time. Buttons either send events, request ads or
 * purchases, or open `RecoCarView`. On every third game over, the restart button first offers a
 * random locked car.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class OverView : ViewMono
{
    /// <summary>
    /// The counter is static, so it keeps counting across every `OverView` instance for the life of
    /// the app. It is incremented in `ShowPanel` before any restart click can read it.
    /// </summary>
    private static int playedCount = 0;

    protected override void Awake()
    {
        base.Awake();
        base.gameObject.AddComponent<OverViewPresenter>();
    }

    protected override bool HandButton(GameObject btn)
    {
        if (base.HandButton(btn))
            return true;

        var go = btn.name;

        if (go == "btnRank")
        {
            OnSendMessage(ViewEvent.Rank);
        }
        else if (go == "btnRate")
        {
            OnSendMessage(ViewEvent.Rate);
        }
        else if (go == "btnMenu")
        {
            // Returning to the menu hides the banner and immediately loads build index 0.
            AdsManager.HideBanner();
            BackMenuDelay();
        }
        else if (go == "btnLevel")
        {
            OnSendMessage(ViewEvent.Achievement);
        }
        else if (go == "btnFree")
        {
            Debug.Log("====> OverView.HandButton.btnFree==" + this.name);
            try
            {
                
                    //视频
                    AndroidJavaClass jc = new AndroidJavaClass("com.kdivs.KdTool");
                    // The comma-joined string carries this GameObject's name, the method name
                    // `ZjzFuhuo` and the value "fuhuo" that `ZjzFuhuo` checks for. If the Java
                    // call throws, `FreeCoins` is sent at once instead.
                    jc.CallStatic("showKds", "video", 8, this.name + ",ZjzFuhuo,fuhuo");
                   
                  
                    return true;
                
            }
            catch
            {
                OnSendMessage(ViewEvent.FreeCoins);
                return true;
            }
        }
        else if (go == "btnCancel")
        {

            // `btnCancelActive` is handed to the ad call as its callback; that callback swaps
            // `imgCrashed` for `imgOver`.
            AdsManager.ShowFullAds(btnCancelActive, true);
        }
        else if (go == "btnRemoveAds")
        {
            GameManager.OpenPay("removead", RemoveAds, false);
        }
        else if (go == "btnRestart")
        {
            // `playedCount` is 1 after the first game over, so the car offer appears on the 3rd,
            // 6th, 9th and later multiples. When `ShowRandowCar` returns -1 (nothing locked), the
            // game restarts directly. `RecoCarView.ShowPanel` draws its own car again; this call
            // only checks that one exists.
            if (playedCount % 3 == 0)
            {
                if (RecoCarView.Instance.ShowRandowCar() != -1)
                {
                    RecoCarView.Instance.ShowPanel();
                }
                else
                {
                    OnSendMessage(ViewEvent.Restart);
                }
            }
            else
            {
                OnSendMessage(ViewEvent.Restart);
            }
        }
        else if (go=="btnMoreCar")
        {
            // If every car is already unlocked, this button does nothing.
            if (RecoCarView.Instance.ShowRandowCar() != -1)
            {
                RecoCarView.Instance.ShowPanel();
            }
        }

        else if (go== "btnShare")
        {
            OnSendMessage(ViewEvent.Share);
        }
        else if (go == "btnTG")
        {
            OnSendMessage(ViewEvent.Game3);
        }

        return true;
    }

    /// <summary>
    /// Passed to `OpenPay` as the success callback. It sets both the ads manager and player flags,
    /// then hides the button, because `Removeads` is now true.
    /// </summary>
    public void RemoveAds()
    {
        AdsManager.SetRemoveAds(true);
        PlayerManager.Instance.player.Removeads = true;
        ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Remove Ads Success!");
        ButtonDict["btnRemoveAds"].gameObject.SetActive(!PlayerManager.Instance.player.Removeads);
    }

    /// <summary>
    /// Loads scene 0 synchronously, with no delay.
    /// </summary>
    void BackMenuDelay()
    {
        SceneManager.LoadScene(0);
    }

    //取消按钮
    public void btnCancelActive()
    {
        ImgDict["imgCrashed"].gameObject.SetActive(false);
        ImgDict["imgOver"].gameObject.SetActive(true);
    }

    public override void ShowPanel()
    {
        playedCount += 1;
        // The remove-ads button is synced here and again in `Show`, so it reflects the player flag
        // both when the panel opens and after the delay.
        ButtonDict["btnRemoveAds"].gameObject.SetActive(!PlayerManager.Instance.player.Removeads);
        ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.HidePanel();
        ViewPresenterMono<GameViewPresenter, GameView>.Instance.HidePanel();
        base.ShowPanel();
        // `Invoke` runs on scaled time, so `Show` only fires if `Time.timeScale` is above zero at
        // this point.
        Invoke("Show", 1);

    }
    void Show()
    {

        Debug.Log("====> OverView.Show1111==" + this.name);
        CarManager.Instance.EndTrial();

        

        ButtonDict["btnRemoveAds"].gameObject.SetActive(!PlayerManager.Instance.player.Removeads);
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.kdivs.KdTool");
            // A flag of 0 shows `imgOver`; any other value shows `imgCrashed`. If the Java call
            // fails, `imgOver` is shown.
            int flag = jc.CallStatic<int>("getBlack");
            if(flag==0)
                ImgDict["imgOver"].gameObject.SetActive(true);
            else
                ImgDict["imgCrashed"].gameObject.SetActive(true);
        }
        catch
        {
            ImgDict["imgOver"].gameObject.SetActive(true);
        }

        // The freeze comes last, after the image is chosen. It lasts until the menu's `InitPanel`
        // resets the time scale.
        Time.timeScale = 0;
    }


    /// <summary>
    /// Reactivates the view and shows `imgOver` with `imgBroken` hidden, then freezes time the same
    /// way `Show` does.
    /// </summary>
    public void Show2()
    {
        Debug.Log("====> OverView.Show2222==" + this.name);
        ViewObject.gameObject.SetActive(true);
        ImgDict["imgBroken"].gameObject.SetActive(false);
        ImgDict["imgOver"].gameObject.SetActive(true);
        Time.timeScale = 0;
    }

    public void UpdateOverInfo(int score, int coins, int hightScore, float dis, float miss, float highSpeed)
    {
        TextDict["txtScore"].text = score + "";
        TextDict["txtCoins"].text = coins + "";
        TextDict["txtHightScore"].text = hightScore + "";
        // Distance and top speed are rounded to one decimal, so 3.456 becomes "3.5". `miss` is
        // printed unrounded.
        TextDict["txtDistance"].text = Math.Round(dis, 1) + "";
        TextDict["txtMiss"].text = miss + "";
        TextDict["txtHighSpeed"].text = Math.Round(highSpeed, 1) + "";

    }


    /// <summary>
    /// Only the exact string "fuhuo" triggers `FreeCoins`; any other value is ignored.
    /// </summary>
    public void ZjzFuhuo(string re)
    {
        if (re.Equals("fuhuo"))
        {
            OnSendMessage(ViewEvent.FreeCoins);
        }
    }
}
