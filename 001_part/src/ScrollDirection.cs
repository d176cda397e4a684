// Scroller indexes vectors by it
public enum ScrollDirection
{
	horizontal = 0,
	vertical = 1
}
