// Stand-in for the ad network's plug-in (banner, icon ads, interstitials, the ad wall and the
// rewarded video). No ad is fetched: it keeps and logs what would be showing.
using UnityEngine;

public class AdsManager
{
	public static AdsManager instance = new AdsManager();

	public bool bBannerShow;
	public bool bIconShow;
	public int iIntersCount;
	public int iWallCount;

	public void ctrlShowBanner(int iType, bool bShow)
	{
		bBannerShow = bShow;
		Debug.Log("[Ads] banner " + (bShow ? "on" : "off"));
	}

	/// <summary>Icons show only where AdsUseDefine, when one is in the scene, finds the screen tall enough.</summary>
	public void ctrlShowIcon(int iType, bool bShow)
	{
		AdsUseDefine aud = AdsUseDefine.Instance;
		bIconShow = bShow && (aud == null || aud.AdsIconDisplaySizeViewFlg);
		Debug.Log("[Ads] icon " + (bIconShow ? "on" : "off"));
	}

	public void ctrlShowInters(bool bShow, float fWait)
	{
		if (bShow) iIntersCount++;
		Debug.Log("[Ads] interstitial " + (bShow ? "shown" : "off"));
	}

	public void ctrlShowWall()
	{
		iWallCount++;
		Debug.Log("[Ads] wall shown");
	}

	/// <summary>A video is always ready here.</summary>
	public bool chkShowVideo() { return true; }

	/// <summary>The video ends at once and its reward is sent to the Manager, as the network's completion would.</summary>
	public void ctrlShowVideo(int iType)
	{
		Debug.Log("[Ads] rewarded video played");
		GameObject.FindGameObjectWithTag("Manager").SendMessage("movieRewardAdd");
	}
}
