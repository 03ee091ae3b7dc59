// Stand-in for UnityEngine.Purchasing (Unity IAP): GooglePlay, the store's name.
namespace UnityEngine.Purchasing
{
	public class GooglePlay
	{
		public const string Name = "GooglePlay";
	}
}
