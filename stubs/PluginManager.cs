// Stand-in for the ad plug-in: no network and no reward; each ad asked for prints one line.
using UnityEngine;

public class PluginManager {
	public static PluginManager instance = new PluginManager();

	public void ShowRevenueAds() {
		Debug.Log("ad: revenue");
	}

	public void ShowCrossPromotionAds() {
		Debug.Log("ad: cross promotion");
	}
}
