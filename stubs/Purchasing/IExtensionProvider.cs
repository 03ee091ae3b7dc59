// Stand-in for UnityEngine.Purchasing (Unity IAP): IExtensionProvider, store-specific extensions.
namespace UnityEngine.Purchasing
{
	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}
}
