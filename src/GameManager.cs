/*
 * Static facade between game code and the platform layer. Most platform calls are skipped in the
 * Windows editor or in test mode, and the methods that open an external screen first call
 * AdsManager.SetResumeAd(false). The lifecycle methods set GameLc.gameState, log a line, then
 * invoke an optional callback. OpenPay stores the caller's continuation in GameInterface.payAction
 * and asks the Java KdTool class to show a video or start a payment. A result handed to
 * ZjzShowBuyResult goes to GameInterface.gameInterface.Pay, which in GameImp runs and clears that
 * continuation.
 */
using System;
using UnityEngine;

public class GameManager {
    public static bool bUnityRank = true;
    public static bool bTestMode = false;
    public static void SetTestMode(bool bTest)
    {
        bTestMode = bTest;
    }
    public static void SetbUnityRank(bool bur)
    {
        bUnityRank = bur;
    }

    public static void SetGameState(GameStateLc gs)
    {
        GameLc.gameState = gs;
    }

    public static void SetPackage(string pn)
    {
        GameLc.packageName = pn;
    }

    public static bool CheckPackage()
    {
        // Returns true whatever package name SetPackage stored.
        return true;
    }

    public static void RateGame()
    {
        if (Application.platform != RuntimePlatform.WindowsEditor && !bTestMode)
        {
            // Each of the five external-screen methods clears the resume-ad flag before calling
            // into U3dCall.
            AdsManager.SetResumeAd(false);
            U3dCall.RateGame();
        }
    }

    public static void ShareOther()
    {
        if (Application.platform != RuntimePlatform.WindowsEditor && !bTestMode)
        {
            AdsManager.SetResumeAd(false);
            U3dCall.ShareOther();
        }
    }

    public static void OpenDownload(string pName)
    {
        if (Application.platform != RuntimePlatform.WindowsEditor && !bTestMode)
        {
            AdsManager.SetResumeAd(false);
            U3dCall.OpenDownload(pName);
        }
    }

    public static void ShowLeaderboardsRequested()
    {
        if (Application.platform != RuntimePlatform.WindowsEditor && !bTestMode)
        {
            AdsManager.SetResumeAd(false);
            U3dCall.ShowLeaderboardsRequested();
        }
    }

    public static void ShowAchievementsRequested()
    {
        if (Application.platform != RuntimePlatform.WindowsEditor && !bTestMode)
        {
            AdsManager.SetResumeAd(false);
            U3dCall.ShowAchievementsRequested();
        }
    }

    public static void submitScore(string lbItem, int score)
    {
        // Unlike the other platform calls, submitScore logs the score in the editor or test mode
        // rather than skipping silently.
        if (Application.platform == RuntimePlatform.WindowsEditor || bTestMode)
        {
            Debug.Log("submitScore:" + score);
        }
        else
        {
            U3dCall.submitScore(lbItem, score);
        }
    }

    public static void unlockAchievement(string amItem)
    {
        if (Application.platform != RuntimePlatform.WindowsEditor && !bTestMode)
        {
            U3dCall.unlockAchievement(amItem);
        }
    }

    public static void GameStart()
    {
        SetGameState(GameStateLc.MENU);
        Debug.Log("Lc++GameStart");
    }

    public static void LoadGame(Action action)
    {
        SetGameState(GameStateLc.GAMEPLAY);
        Debug.Log("Lc++LoadGame");
        // The callback runs after the state is set, so it already sees GAMEPLAY; a null callback
        // only changes state and logs.
        if (action != null)
        {
            action();
        }
    }

    public static void GamePause(Action action)
    {
        SetGameState(GameStateLc.PAUSE);
        Debug.Log("Lc++GamePause");
        if (action != null)
        {
            action();
        }
    }

    public static void GameOver(Action action)
    {
        SetGameState(GameStateLc.GAMEOVER);
        Debug.Log("Lc++GameOver");
        if (action != null)
        {
            action();
        }
    }

    public static void BackMenu(Action action)
    {
        SetGameState(GameStateLc.MENU);
        Debug.Log("Lc++ExitMenu");
        if (action != null)
        {
            action();
        }
    }

    public static void ExitGame(Action action)
    {
        // ExitGame ignores its action parameter and does not check the platform or test mode; it
        // always calls exit on the Java class.
        AndroidJavaClass KdTool = new AndroidJavaClass("com.selrobex.KdTool");
        KdTool.CallStatic("exit", new object[] { });
    }

    public static void MoreGame(Action action)
    {
        SetGameState(GameStateLc.MORE);
        Debug.Log("Lc++MoreGame");
        if (action != null)
        {
            action();
        }
    }

    public static void OpenPay(string payItem, Action action = null, bool bConsume = true)
    {
        // Stored before the native call and overwriting any earlier pending action, so only the
        // most recent OpenPay continuation can run when a result arrives.
        GameInterface.payAction = action;
        Debug.Log("====> OpenPay:" + payItem + "==base===");
        // d100 is compared with Equals and the other ids with ==, and both compare string
        // contents; a null payItem throws here before any branch runs.
        if (payItem.Equals(GameImp.d100))
        {
            AndroidJavaClass KdTool = new AndroidJavaClass("com.selrobex.KdTool");
            // When getBlack returns nonzero, a video is requested with a comma-separated string
            // that names ZjzShowBuyResult and d100. Otherwise a toast is shown and payAction stays
            // pending.
            if (KdTool.CallStatic<int>("getBlack") != 0)
            {
                // Exceptions from the bridge are swallowed, which leaves payAction set with
                // nothing shown to the player.
                try
                {
                    KdTool.CallStatic("showKds", new object[] { "video", 3, "PopupVod(Clone),ZjzShowBuyResult,d100" });
                }
                catch (Exception)
                {
                }
            }
            else
            {
                try
                {
                    KdTool.CallStatic("toast", new object[] { "暂无广告" });
                }
                catch (Exception)
                {
                }
            }
        }
        else if (payItem == GameImp.d210)
        {
            try
            {
                AndroidJavaClass KdTool = new AndroidJavaClass("com.selrobex.KdTool");
                // Each pay call passes the item id, a number, and the id again, and the number
                // grows with the tier: d210 sends 200 and d7500 sends 3000.
                KdTool.CallStatic("pay", new object[] { "d210",200,"d210" });
            }
            catch (Exception)
            {
            }
        }
        else if (payItem == GameImp.d340)
        {
            try
            {
                AndroidJavaClass KdTool = new AndroidJavaClass("com.selrobex.KdTool");
                KdTool.CallStatic("pay", new object[] { "d340",300, "d340" });
            }
            catch (Exception)
            {
            }
        }
        else if (payItem == GameImp.d600)
        {
            try
            {
                AndroidJavaClass KdTool = new AndroidJavaClass("com.selrobex.KdTool");
                KdTool.CallStatic("pay", new object[] { "d600",500,"d600" });
            }
            catch (Exception)
            {
            }
        }
        else if (payItem == GameImp.d950)
        {
            try
            {
                AndroidJavaClass KdTool = new AndroidJavaClass("com.selrobex.KdTool");
                KdTool.CallStatic("pay", new object[] { "d950",800,"d950" });
            }
            catch (Exception)
            {
            }
        }
        else if (payItem == GameImp.d2000)
        {
            try
            {
                AndroidJavaClass KdTool = new AndroidJavaClass("com.selrobex.KdTool");
                KdTool.CallStatic("pay", new object[] { "d2000",1500,"d2000" });
            }
            catch (Exception)
            {
            }
        }
        else if (payItem == GameImp.d3500)
        {
            try
            {
                AndroidJavaClass KdTool = new AndroidJavaClass("com.selrobex.KdTool");
                KdTool.CallStatic("pay", new object[] { "d3500",2000,"d3500" });
            }
            catch (Exception)
            {
            }
        }
        else if (payItem == GameImp.d7500)
        {
            try
            {
                AndroidJavaClass KdTool = new AndroidJavaClass("com.selrobex.KdTool");
                KdTool.CallStatic("pay", new object[] {"d7500", 3000,"d7500" });
            }
            catch (Exception)
            {
            }
        }
        else if (payItem == GameImp.giftUnlockAll)
        {
            try
            {
                AndroidJavaClass KdTool = new AndroidJavaClass("com.selrobex.KdTool");
                KdTool.CallStatic("pay", new object[] { "giftunlockall", 500, "giftunlockall" });
            }
            catch (Exception)
            {
            }
        }
        else
        {
            // An unknown item id gets a toast; this branch has no try, so a bridge failure here
            // propagates to the caller.
            AndroidJavaClass KdTool = new AndroidJavaClass("com.selrobex.KdTool");
            KdTool.CallStatic("toast", new object[] { "购买出现问题，请稍后重试" });
        }
    }

    public static void OpenPaySub(string payItem, Action action = null)
    {
        // Unlike OpenPay, in the editor or test mode this completes at once by calling Pay on the
        // registered interface, which runs the action immediately. SetInterface must have been
        // called first, or this throws NullReferenceException.
        GameInterface.payAction = action;
        Debug.Log("OpenPay:" + payItem);
        if (Application.platform == RuntimePlatform.WindowsEditor || bTestMode)
        {
            GameInterface.gameInterface.Pay(payItem);
        }
        else
        {
            U3dCall.OpenPaySub(payItem);
        }
    }

    public static void OpenPrivateURL()
    {
    }

    public static void ZjzShowBuyResult(string re)
    {
        Debug.Log("====> 支付成功回调==" + re + "==base.name==");
        // The returned string is passed on as the item id; GameImp.Pay ignores it and only runs
        // and clears payAction.
        GameInterface.gameInterface.Pay(re);
    }
}
