/*
 * Static ad facade whose shown methods mostly run the given callback right away, or grant a reward
 * through GameInterface without showing any ad. The banner and remove-ads methods leave no effect,
 * and the availability checks always report true.
 */
using System;
using UnityEngine;

public class AdsManager
{
	public static bool bFirstFullAds = false;

	public static void ShowFullAds(Action action, bool bNoAdlc = true)
	{
		if (action != null)
		{
			action();
		}
	}

	public static void ShowFullAdsNoAdLc(Action action)
	{
		if (action != null)
		{
			action();
		}
	}

	public static void HideBanner()
	{
		if (Application.platform != RuntimePlatform.WindowsEditor)
		{
			bool bTestMode = GameManager.bTestMode;
		}
	}

	public static void ShowBanner()
	{
		if (Application.platform != RuntimePlatform.WindowsEditor)
		{
			bool bTestMode = GameManager.bTestMode;
		}
	}

	public static bool HasRewardAds()
	{
		return true;
	}

	public static bool HasInterstitialAds()
	{
		return true;
	}

	public static void SetResumeAd(bool b)
	{
		AdsFromResume.bShowAdsFromResume = b;
	}

	public static void ShowRewardAds()
	{
		GameInterface.gameInterface.Reward("");
	}

	public static void ShowRewardAds(int i)
	{
		GameInterface.gameInterface.Reward("");
	}

	/// <summary>
	/// The callback and index are stored on GameInterface before Reward runs, so whatever Reward
	/// triggers can read them.
	/// </summary>
	public static void ShowRewardAds(Action action, int i = -1)
	{
		GameInterface.rewardAction = action;
		GameInterface.fr = i;
		Debug.Log("Lc++GetFreeCoint");
		GameInterface.gameInterface.Reward("");
	}

	public static void SetRemoveAds(bool b)
	{
	}

	public static void ShowAdsLc()
	{
	}

	public static void ShowAdsExitLc()
	{
	}
}
