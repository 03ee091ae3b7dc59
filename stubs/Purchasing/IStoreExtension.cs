// Stand-in for UnityEngine.Purchasing (Unity IAP): IStoreExtension.
namespace UnityEngine.Purchasing
{
	public interface IStoreExtension
	{
	}
}
