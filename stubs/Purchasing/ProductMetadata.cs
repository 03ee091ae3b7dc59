// Stand-in for UnityEngine.Purchasing (Unity IAP): ProductMetadata, a product's price as the store shows it.
namespace UnityEngine.Purchasing
{
	public class ProductMetadata
	{
		public ProductMetadata(string priceString, decimal price)
		{
			localizedPriceString = priceString;
			localizedPrice = price;
		}

		public decimal localizedPrice { get; private set; }

		public string localizedPriceString { get; private set; }
	}
}
