/*
 * Drives a native Android ad bridge through static calls on a lazily created Java class handle. A
 * persisted remove-ads flag decides whether banners and interstitials are shown. Interstitial
 * methods store one pending callback in the static action and start a 2-second timeout coroutine;
 * the callback runs once, from either that timeout or a message handled by AndroidRecMsg, with
 * bShowAdmobIng marking it as pending. bAdShowing and AdsFromResume.preTime are set before each ad
 * call so AdsFromResume can tell an ad-caused resume from a normal one.
 */
using System;
using System.Collections;
using UnityEngine;

public class Ads : AdsFromResume
{
	public static bool bFirst = true;

	public static bool HasPlayedGame = false;

	public static bool LoadingAdsShowed = false;

	public static bool bRemoveAds = false;

	public static Ads ads;

	public static bool bShowAdmobIng = false;

	public static bool bAdShowing = false;

	public static Action action;

	public static bool bShowLcAd = true;

	public static string adsManagerClass = "lc.lcsdk.AdsManager";

	public static AndroidJavaClass jc;

	private string strRemoveAds = "bRemoveAdsStrSDK";

	public static int showAdsCount = 0;

	private static int show3Ads = -1;

	private void Start()
	{
		ads = this;
		// Any stored value other than exactly "false" counts as removed, so a first run with
		// nothing stored keeps ads on.
		bRemoveAds = "false".Equals(PlayerPrefs.GetString(strRemoveAds, "false")) ? false : true;
		// Start only touches the native class outside the Windows editor and test mode; every
		// other method creates the handle on first use whatever the platform.
		if (Application.platform != RuntimePlatform.WindowsEditor && !GameManager.bTestMode)
		{
			if (jc == null)
			{
				jc = new AndroidJavaClass(adsManagerClass);
			}
			if (bRemoveAds)
			{
				hideBanner();
			}
		}
	}

	public bool hasRewardAds()
	{
		bool result = false;
		if (jc == null)
		{
			jc = new AndroidJavaClass(adsManagerClass);
		}
		result = jc.CallStatic<bool>("hasRewardAds");
		LogsLc.Log("HasRewardAds" + result);
		return result;
	}

	public bool hasInterstitialAds()
	{
		bool result = false;
		if (jc == null)
		{
			jc = new AndroidJavaClass(adsManagerClass);
		}
		result = jc.CallStatic<bool>("hasInterstitialAds");
		LogsLc.Log("hasInterstitialAds" + result);
		return result;
	}

	public void showRewardedVideoAd()
	{
		LogsLc.Log("showRewardedVideoAd");
		// The timestamp lets AdsFromResume's 2-second check skip a resume ad right after this one.
		AdsFromResume.preTime = Time.realtimeSinceStartup;
		bAdShowing = true;
		if (jc == null)
		{
			jc = new AndroidJavaClass(adsManagerClass);
		}
		jc.CallStatic("showRewardedVideoAd");
		AnalysisLc.DisableEventAds();
	}

	public void showInterstitialAd(Action act)
	{
		bAdShowing = true;
		// With ads removed the callback runs at once and no timeout is started, so it cannot fire
		// twice.
		if (bRemoveAds)
		{
			if (act != null)
			{
				act();
			}
			return;
		}
		LogsLc.Log("showInterstitialAd");
		AdsFromResume.preTime = Time.realtimeSinceStartup;
		// Only one callback can be pending, so a second call before the first resolves overwrites
		// it.
		action = act;
		bShowAdmobIng = true;
		// The coroutine is started by its string name, so renaming CheckTimeOutAdmobShow breaks
		// this call without a compile error.
		StartCoroutine("CheckTimeOutAdmobShow");
		if (jc == null)
		{
			jc = new AndroidJavaClass(adsManagerClass);
		}
		// bShowLcAd picks which of the two native interstitial entry points is called.
		if (bShowLcAd)
		{
			jc.CallStatic("showInterstitialAd");
		}
		else
		{
			jc.CallStatic("showInterstitialAdOnly");
		}
		AnalysisLc.DisableEventAds();
	}

	public void showInterstitialAdNoAdLc(Action act)
	{
		bAdShowing = true;
		if (bRemoveAds)
		{
			if (act != null)
			{
				act();
			}
			return;
		}
		LogsLc.Log("showInterstitialAd");
		AdsFromResume.preTime = Time.realtimeSinceStartup;
		action = act;
		bShowAdmobIng = true;
		StartCoroutine("CheckTimeOutAdmobShow");
		if (jc == null)
		{
			jc = new AndroidJavaClass(adsManagerClass);
		}
		jc.CallStatic("showInterstitialAdOnly");
		AnalysisLc.DisableEventAds();
	}

	public void displayBanner()
	{
		if (bRemoveAds)
		{
			return;
		}
		LogsLc.Log("displayBanner");
		if (jc == null)
		{
			jc = new AndroidJavaClass(adsManagerClass);
		}
		jc.CallStatic("displayBanner");
	}

	public void hideBanner()
	{
		LogsLc.Log("hideBanner");
		if (jc == null)
		{
			jc = new AndroidJavaClass(adsManagerClass);
		}
		jc.CallStatic("hideBanner");
	}

	public void setbRemoveAds(bool b)
	{
		if (b)
		{
			AdsManager.HideBanner();
		}
		bRemoveAds = b;
		// Saved at once so the choice survives a restart and is read back by Start.
		PlayerPrefs.SetString(strRemoveAds, b ? "true" : "false");
		UnityEngine.PlayerPrefs.Save();
	}

	/// <summary>
	/// Polls at each frame end using unscaled real time; for example, started at 10.0 s, the first
	/// frame at or after 12.0 s clears the flag and runs the callback, unless AndroidRecMsg already
	/// cleared bShowAdmobIng, which ends the loop without running it.
	/// </summary>
	protected IEnumerator CheckTimeOutAdmobShow()
	{
		float startTime = Time.realtimeSinceStartup;
		bShowAdmobIng = true;
		while (bShowAdmobIng)
		{
			if (Time.realtimeSinceStartup - startTime >= 2f)
			{
				if (!bShowAdmobIng)
				{
					break;
				}
				bShowAdmobIng = false;
				if (action != null)
				{
					action();
				}
				action = null;
				break;
			}
			yield return new WaitForEndOfFrame();
		}
	}

	public void ShowAdsLc()
	{
		AdsFromResume.preTime = Time.realtimeSinceStartup;
		bAdShowing = true;
		if (jc == null)
		{
			jc = new AndroidJavaClass(adsManagerClass);
		}
		jc.CallStatic("showAdsLc");
	}

	public void ShowAdsExitLc()
	{
		AdsFromResume.preTime = Time.realtimeSinceStartup;
		bAdShowing = true;
		if (jc == null)
		{
			jc = new AndroidJavaClass(adsManagerClass);
		}
		jc.CallStatic("showAdsExitLc");
	}
}
