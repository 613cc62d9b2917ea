/// <summary>
/// Names seven placements for an AdMob ad: three along the top, one centered and three along the
/// bottom.
/// </summary>
[UnityEngine.SerializeField]
public enum AdMobAdPlacement
{
	TopLeft,
	TopCenter,
	TopRight,
	Centered,
	BottomLeft,
	BottomCenter,
	BottomRight
}
