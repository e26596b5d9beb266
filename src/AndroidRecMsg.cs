/*
 * Handles string messages from the native side. The open and not-full messages resolve the pending
 * interstitial callback that Ads stored; the four reward strings go to GameInterface.Reward, and
 * purchase messages pass straight to GameInterface.
 */
using UnityEngine;

public class AndroidRecMsg : MonoBehaviour
{
	public static string AdmobFullOpened = "AdmobFullOpened";

	public static string NotAdmobFull = "NotAdmobFull";

	public static string AdmobReward = "AdmobReward";

	public static string UnityAdsReward = "UnityAdsReward";

	public static string ChartboostAdsReward = "ChartboostAdsReward";

	public static string AdLoaded = "AdAdmobLoaded";

	public static string NoAdLoaded = "NoAdmobAdLoaded";

	private void Start()
	{
	}

	public void ReceiveFromAndroid(string str)
	{
		if (str != null)
		{
			if (str == "AdmobFullOpened")
			{
				// If the Ads timeout already ran the callback, the flag is false and this message
				// is ignored, so the callback runs once.
				if (!Ads.bShowAdmobIng)
				{
					return;
				}
				Ads.bShowAdmobIng = false;
				if (Ads.action != null)
				{
					Ads.action();
				}
				Ads.action = null;
			}
			else if (str == "NotAdmobFull")
			{
				// This branch does not check the flag, but the callback is nulled after use, so a
				// late message finds nothing to run.
				Ads.bShowAdmobIng = false;
				if (Ads.action != null)
				{
					Ads.action();
				}
				Ads.action = null;
			}
			else if (str == "AdmobReward" || str == "UnityAdsReward" || str == "ChartboostAdsReward" || str == "Reward")
			{
				// The original string is passed on, so Reward can tell which source granted it.
				GameInterface.gameInterface.Reward(str);
			}
		}
	}

	public void PayedItemFromAndroid(string str)
	{
		GameInterface.gameInterface.Payed(str);
	}

	public void PayItemFromAndroid(string str)
	{
		GameInterface.gameInterface.Pay(str);
	}

	public void OwnedItemFromAndroid(string str)
	{
		GameInterface.gameInterface.Owned(str);
	}
}
