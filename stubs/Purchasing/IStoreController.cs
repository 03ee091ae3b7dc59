// Stand-in for UnityEngine.Purchasing (Unity IAP): IStoreController.
namespace UnityEngine.Purchasing
{
	public interface IStoreController
	{
		ProductCollection products { get; }

		void InitiatePurchase(Product product);
	}
}
