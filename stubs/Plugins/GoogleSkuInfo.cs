// Stand-in for Prime31's GoogleSkuInfo: a store item and its type ("consumable" or "inapp").
public class GoogleSkuInfo
{
	public string productId;
	public string type;
}
