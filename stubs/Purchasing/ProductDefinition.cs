// Stand-in for UnityEngine.Purchasing (Unity IAP): ProductDefinition, a product's id.
namespace UnityEngine.Purchasing
{
	public class ProductDefinition
	{
		public ProductDefinition(string id)
		{
			this.id = id;
		}

		public string id { get; private set; }
	}
}
