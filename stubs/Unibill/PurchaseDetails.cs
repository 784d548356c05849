// Stand-in for the studio's billing module: the details read from a store receipt.
namespace ZalreLia.Billing
{
	public class PurchaseDetails
	{
		public string productId;
		public string orderId;
	}
}
