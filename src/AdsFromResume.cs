/*
 * Handles app pause and resume so that returning from an ad does not trigger a new one. Other
 * resumes show a full ad through AdsManager, unless one ran less than 2 seconds ago, resume ads
 * are off or ads are removed.
 */
using UnityEngine;

public class AdsFromResume : MonoBehaviour
{
	public static bool bShowAdsFromResume = true;

	public static bool bLeft = false;

	public static float preTime = 0f;

	private string msg = "";

	private void OnApplicationPause(bool b)
	{
		if (!b)
		{
			// bLeft is set on pause, so both flags being set means the app left while an ad was on
			// screen.
			if (Ads.bAdShowing && bLeft)
			{
				Ads.bAdShowing = false;
				bLeft = false;
				bShowAdsFromResume = true;
			}
			else
			{
				bLeft = false;
				Ads.bAdShowing = false;
				if (Ads.ads != null)
				{
					if (Time.realtimeSinceStartup - preTime >= 2f && bShowAdsFromResume && !Ads.bRemoveAds)
					{
						preTime = Time.realtimeSinceStartup;
						AdsManager.ShowFullAds(null, false);
					}
					else
					{
						bShowAdsFromResume = true;
					}
				}
				LogsLc.Log("OnApplicationPause:" + b);
			}
		}
		else
		{
			bLeft = true;
			LogsLc.Log("OnApplicationPause:" + b);
		}
	}
}
