// Stand-in for UnityEngine.Purchasing (Unity IAP): PurchaseFailureReason.
namespace UnityEngine.Purchasing
{
	public enum PurchaseFailureReason
	{
		PaymentDeclined
	}
}
