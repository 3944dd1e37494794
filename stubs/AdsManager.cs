// Stand-in for the game's ad wrapper AdsManager, which is not here: the ad services are not
// rebuilt. Each call writes one console line naming the advert asked for, and shows none.
using System;

public static class AdsManager
{
	public static void HideBanner()
	{
		Console.WriteLine("AdsManager: HideBanner, the banner is hidden (stand-in, no advert shown)");
	}

	public static void showUnityAdmobHeyzapp()
	{
		Console.WriteLine("AdsManager: showUnityAdmobHeyzapp, a video advert is asked for (stand-in, none shown)");
	}

	public static void ShowAdmobInterstitial()
	{
		Console.WriteLine("AdsManager: ShowAdmobInterstitial, an interstitial is asked for (stand-in, none shown)");
	}
}
