// Stand-in for Prime31's AdMobBanner: the banner sizes the game asks for.
public enum AdMobBanner
{
	SmartBanner
}
