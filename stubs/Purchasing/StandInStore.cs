// Stand-in for UnityEngine.Purchasing (Unity IAP): the store itself (not a Unity IAP type). Billing is
// unpaid: every purchase fails with PaymentDeclined. Only tests set Paid, which makes purchases succeed
// (ProcessPurchase). There are no store extensions.
namespace UnityEngine.Purchasing
{
	public class StandInStore : IStoreController, IExtensionProvider
	{
		public static bool Paid;

		readonly IStoreListener listener;

		internal StandInStore(IStoreListener listener, ConfigurationBuilder builder)
		{
			this.listener = listener;
			products = new ProductCollection(builder.products.ConvertAll(definition => new Product(definition)).ToArray());
		}

		public ProductCollection products { get; private set; }

		public void InitiatePurchase(Product product)
		{
			if (Paid)
			{
				listener.ProcessPurchase(new PurchaseEventArgs(product));
			}
			else
			{
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}
		}

		public T GetExtension<T>() where T : IStoreExtension
		{
			return default(T);
		}
	}
}
