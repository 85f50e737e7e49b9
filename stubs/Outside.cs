// Stand-ins for outside code: PlayerPrefsX (arrays kept through PlayerPrefs, own code), and the ad services
// UnityAds, AdmobVNTIS and AdmobMIRETRA, which show nothing, give no reward and keep the request.
using System;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetIntArray(string key, int[] intArray)
	{
		PlayerPrefs.SetString(key, string.Join(",", intArray));
	}

	public static int[] GetIntArray(string key)
	{
		string saved = PlayerPrefs.GetString(key);
		return saved.Length == 0 ? new int[0] : saved.Split(',').Select(int.Parse).ToArray();
	}
}

public class UnityAds : MonoBehaviour
{
	public int rewardedAdRequests;
	public void ShowRewardedAd() { rewardedAdRequests++; }
}

public static class AdmobVNTIS
{
	public static int bannerRequests;
	public static void _showBanner() { bannerRequests++; }
}

public static class AdmobMIRETRA
{
	public static int bannerRequests;
	public static void _showBanner() { bannerRequests++; }
}
