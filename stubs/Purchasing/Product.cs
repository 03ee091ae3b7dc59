// Stand-in for UnityEngine.Purchasing (Unity IAP): Product, one product of the store. The stand-in store's
// price list is the one the game's publisher set in the store: the game's IapProduct table, which lists each
// store key (2nd column) with its price (3rd) and price tag (4th). A key not listed gets the test price "$0.01".
using System.Globalization;

namespace UnityEngine.Purchasing
{
	public class Product
	{
		internal Product(ProductDefinition definition)
		{
			this.definition = definition;
			metadata = new ProductMetadata("$0.01", 0.01m);
			foreach (string line in Resources.Load<TextAsset>("GameData/Table/IapProduct").text.Split('\n'))
			{
				string[] cells = line.Trim().Split('\t');
				if (cells.Length > 3 && cells[1] == definition.id)
					metadata = new ProductMetadata(cells[3], decimal.Parse(cells[2], CultureInfo.InvariantCulture));
			}
		}

		public ProductDefinition definition { get; private set; }

		public ProductMetadata metadata { get; private set; }

		public bool availableToPurchase
		{
			get { return true; }
		}
	}
}
