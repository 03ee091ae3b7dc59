// Stand-in for UnityEngine.Purchasing (Unity IAP): InitializationFailureReason (the stand-in store never fails to start).
namespace UnityEngine.Purchasing
{
	public enum InitializationFailureReason
	{
	}
}
