// Stand-in for UnityEngine.Purchasing (Unity IAP): Product, one product of the store. The stand-in store
// has no price list, so every product carries the test price "$0.01", as Unity's editor test store does.
namespace UnityEngine.Purchasing
{
	public class Product
	{
		internal Product(ProductDefinition definition)
		{
			this.definition = definition;
			metadata = new ProductMetadata("$0.01", 0.01m);
		}

		public ProductDefinition definition { get; private set; }

		public ProductMetadata metadata { get; private set; }

		public bool availableToPurchase
		{
			get { return true; }
		}
	}
}
