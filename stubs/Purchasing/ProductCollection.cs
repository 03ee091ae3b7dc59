// Stand-in for UnityEngine.Purchasing (Unity IAP): ProductCollection, the store's products.
namespace UnityEngine.Purchasing
{
	public class ProductCollection
	{
		internal ProductCollection(Product[] products)
		{
			all = products;
		}

		public Product[] all { get; private set; }

		public Product WithID(string id)
		{
			foreach (Product product in all)
			{
				if (product.definition.id == id)
				{
					return product;
				}
			}
			return null;
		}
	}
}
