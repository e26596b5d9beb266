/*
 * Each public method forwards to the static Java method of the same name on lc.lcsdk.U3dCall,
 * passing its arguments on unchanged.
 */
using UnityEngine;

/// <summary>
/// Calls into the Android side for the platform services: rating, sharing, the store, the
/// leaderboards and achievements, and subscriptions.
/// </summary>
public class U3dCall
{
    public const string className = "lc.lcsdk.U3dCall";

    static void Call(string method, params object[] args)
    {
        // A new class handle is made for each call; the params array goes to CallStatic as the
        // Java method's arguments.
        AndroidJavaClass jc = new AndroidJavaClass(className);
        jc.CallStatic(method, args);
    }

    public static void RateGame()
    {
        Call("RateGame");
    }

    public static void ShareOther()
    {
        Call("ShareOther");
    }

    public static void OpenDownload(string pName)
    {
        Call("OpenDownload", pName);
    }

    public static void ShowLeaderboardsRequested()
    {
        Call("ShowLeaderboardsRequested");
    }

    public static void ShowAchievementsRequested()
    {
        Call("ShowAchievementsRequested");
    }

    public static void submitScore(string lbItem, int score)
    {
        // The score goes across as a boxed int.
        Call("submitScore", lbItem, score);
    }

    public static void unlockAchievement(string amItem)
    {
        Call("unlockAchievement", amItem);
    }

    public static void OpenPaySub(string payItem)
    {
        Call("OpenPaySub", payItem);
    }
}
