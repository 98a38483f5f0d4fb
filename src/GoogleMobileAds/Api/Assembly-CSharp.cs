/*
 * Declares the enums ad calls use for banner placement, native ad kind and gender, and, in the
 * Common namespace, the interfaces a platform client implements to load custom native template
 * ads, read their text and image assets, report clicks and impressions, and set app-wide ad audio.
 */
namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Top = 0,
		Bottom = 1,
		TopLeft = 2,
		TopRight = 3,
		BottomLeft = 4,
		BottomRight = 5,
		Center = 6
	}
	public enum NativeAdType
	{
		CustomTemplate
	}
	public enum Gender
	{
		Unknown = 0,
		Male = 1,
		Female = 2
	}
}
namespace GoogleMobileAds.Common
{
	public interface IAdLoaderClient
	{
		/// <summary>
		/// An implementation raises this when a LoadAd request fails; a loaded custom template ad
		/// arrives through the next event instead.
		/// </summary>
		event System.EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;
		event System.EventHandler<GoogleMobileAds.Api.CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;
		void LoadAd(GoogleMobileAds.Api.AdRequest request);
	}
	public interface ICustomNativeTemplateClient
	{
		string GetTemplateId();
		byte[] GetImageByteArray(string key);
		System.Collections.Generic.List<string> GetAvailableAssetNames();
		string GetText(string key);
		void PerformClick(string assetName);
		void RecordImpression();
	}
	public interface IMobileAdsClient
	{
		void Initialize(string appId);
		void SetApplicationVolume(float volume);
		void SetApplicationMuted(bool muted);
		void SetiOSAppPauseOnBackground(bool pause);
	}
}
