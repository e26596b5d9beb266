/*
 * Forwards analytics events and ad screen names to Android Java classes through Unity's JNI
 * bridge. In the Windows editor, or when GameManager.bTestMode is set, every method here does
 * nothing. Two static AndroidJavaClass handles are created on first use and reused afterwards:
 * Event and EventScore share one, and EventAd and DisableEventAds share the other.
 */
using UnityEngine;

public class AnalysisLc {
    private static AndroidJavaClass firebaseLc;

    public static void Event(string ev) {
        if (Application.platform != RuntimePlatform.WindowsEditor && !GameManager.bTestMode)
        {
            if (firebaseLc == null)
            {
                firebaseLc = new AndroidJavaClass("lc.lcsdk.firebase.FirebaseLc");
            }
            // The arguments travel as a string array, so EventScore below converts its long score
            // to text first; a score of 1234 is sent as "1234".
            firebaseLc.CallStatic("event", new string[] { ev });
        }
    }

    private static AndroidJavaClass adsManager;
    public static void EventAd(string screenName)
    {
        if (Application.platform != RuntimePlatform.WindowsEditor && !GameManager.bTestMode)
        {
            if (adsManager == null)
            {
                adsManager = new AndroidJavaClass("lc.lcsdk.AdsManager");
            }
            adsManager.CallStatic("setScreenName", new string[] { screenName });
        }
    }

    public static void DisableEventAds()
    {
        if (Application.platform != RuntimePlatform.WindowsEditor && !GameManager.bTestMode)
        {
            if (adsManager == null)
            {
                adsManager = new AndroidJavaClass("lc.lcsdk.AdsManager");
            }
            adsManager.CallStatic("disableAnalysisAds");
        }
    }

    public static void EventScore(string ev, long score) {
        if (Application.platform != RuntimePlatform.WindowsEditor && !GameManager.bTestMode)
        {
            if (firebaseLc == null)
            {
                firebaseLc = new AndroidJavaClass("lc.lcsdk.firebase.FirebaseLc");
            }
            firebaseLc.CallStatic("eventScore", new string[] { ev, score.ToString() });
        }
    }
}
