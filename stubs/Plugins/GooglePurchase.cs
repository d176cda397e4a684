// Stand-in for Prime31's GooglePurchase: a purchase the billing service reports.
public class GooglePurchase
{
	public string productId;
}
