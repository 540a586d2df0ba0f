// Plain stand-in for the game's ad service: it shows no ads, it keeps the names of the banners
// that would be showing and counts the full-screen ads asked for.
using System.Collections.Generic;

public enum AdsTypeAndDefaultSetting { Quit }

public class AdsManager
{
	public static AdsManager Instance;

	public readonly HashSet<string> Banners_Showing = new HashSet<string>();
	public int Ads_Asked;

	public void HideAdmobSmallBannerAtTopLeft() { Banners_Showing.Remove("Small Top Left"); }
	public void HideAdmobSmallBannerAtTopRight() { Banners_Showing.Remove("Small Top Right"); }
	public void HideAdmobSmallBannerAtBottomRight() { Banners_Showing.Remove("Small Bottom Right"); }
	public void HideAdmobLargeBannerAtBottomLeft() { Banners_Showing.Remove("Large Bottom Left"); }
	public void HideAdmobLargeBannerAtBottomRight() { Banners_Showing.Remove("Large Bottom Right"); }

	public void ShowAdmobSmallBannerTopLeft() { Banners_Showing.Add("Small Top Left"); }
	public void ShowAdmobSmallBannerTopRight() { Banners_Showing.Add("Small Top Right"); }
	public void ShowAdmobSmallBannerBottomRight() { Banners_Showing.Add("Small Bottom Right"); }
	public void ShowAdmobLargeBannerAtBottomLeft() { Banners_Showing.Add("Large Bottom Left"); }
	public void ShowAdmobLargeBannerAtBottomRight() { Banners_Showing.Add("Large Bottom Right"); }

	public void ShowLevelPauseCompleteQuitAds(AdsTypeAndDefaultSetting type) { Ads_Asked++; }
}
