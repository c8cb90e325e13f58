namespace GoogleMobileAds.Common
{
	using System;
	using GoogleMobileAds.Api;
	using UnityEngine;

	/// <summary>
	/// Implemented per platform to load native ads and report the outcome through these two events.
	/// </summary>
	public interface IAdLoaderClient
	{
		/// <summary>
		/// Raised when a Custom native ad is received.
		/// </summary>
		event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

		/// <summary>
		/// Raised when an ad failed to load.
		/// </summary>
		event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		/// <summary>
		/// Loads a native ad.
		/// </summary>
		void LoadAd(AdRequest request);
	}
}
