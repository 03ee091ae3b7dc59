// Stand-in for UnityEngine.Purchasing (Unity IAP): UnityPurchasing. Initialising opens the stand-in store
// at once with the builder's products.
namespace UnityEngine.Purchasing
{
	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			StandInStore store = new StandInStore(listener, builder);
			listener.OnInitialized(store, store);
		}
	}
}
