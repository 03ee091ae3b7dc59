// Stand-in for UnityEngine.Purchasing (Unity IAP): ProductType.
namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable = 0
	}
}
