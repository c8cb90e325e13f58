/// <summary>
/// Screen edge where a banner ad is placed; ICustomAds.ShowBanner takes it.
/// </summary>
public enum BannerPosition
{
	TOP,
	BOTTOM
}
