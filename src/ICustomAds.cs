/*
 * An ad-network wrapper's contract: initialize, check availability, then show videos,
 * interstitials or banners with callbacks.
 */
using UnityEngine.Events;

public interface ICustomAds
{
	void InitializeAds();
	bool IsRewardVideoAvailable();
	void ShowRewardVideo(UnityAction<bool> CompleteMethod);
	bool IsInterstitialAvailable();
	void ShowInterstitial(UnityAction InterstitialClosed);
	bool IsBannerAvailable();
	void ShowBanner(BannerPosition position);
	void HideBanner();
}
