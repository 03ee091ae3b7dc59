// Stand-in for UnityEngine.Purchasing (Unity IAP): StandardPurchasingModule, the default store module.
namespace UnityEngine.Purchasing
{
	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}
}
