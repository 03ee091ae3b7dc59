// Stand-in for UnityEngine.Purchasing (Unity IAP): PurchaseEventArgs, the product just bought.
namespace UnityEngine.Purchasing
{
	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product product)
		{
			purchasedProduct = product;
		}

		public Product purchasedProduct { get; private set; }
	}
}
