/*
 * Native ad kinds; CustomTemplate, the only member, has the value 0.
 */
namespace GoogleMobileAds.Api
{
	public enum NativeAdType
	{
		CustomTemplate,
	}
}
