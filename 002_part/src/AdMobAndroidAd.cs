/// <summary>
/// Names the AdMob Android ad sizes: one phone banner, three tablet sizes and a smart banner.
/// </summary>
public enum AdMobAndroidAd
{
	phone320x50,
	tablet300x250,
	tablet468x60,
	tablet728x90,
	smartBanner
}
