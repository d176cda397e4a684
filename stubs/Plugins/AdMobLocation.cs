// Stand-in for Prime31's AdMobLocation: where the banner goes.
public enum AdMobLocation
{
	BottomLeft
}
