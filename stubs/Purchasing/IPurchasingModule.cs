// Stand-in for UnityEngine.Purchasing (Unity IAP): IPurchasingModule, a store module handed to the builder.
namespace UnityEngine.Purchasing
{
	public interface IPurchasingModule
	{
	}
}
