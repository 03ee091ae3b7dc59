// Stand-in for UnityEngine.Purchasing (Unity IAP): MacAppStore, the store's name.
namespace UnityEngine.Purchasing
{
	public class MacAppStore
	{
		public const string Name = "MacAppStore";
	}
}
