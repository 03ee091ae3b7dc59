// Stand-in for UnityEngine (Unity engine): Resources, loading from the Resources folder beside the
// game's assembly (see StandIn/AssetStore.cs).
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance) { return AssetStore.Load(path, systemTypeInstance); }

		public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }

		/// <summary>
		/// Loads at once and finishes the request before returning; Unity loads in the background.
		/// </summary>
		public static ResourceRequest LoadAsync(string path, Type type)
		{
			ResourceRequest request = new ResourceRequest { loaded = Load(path, type) };
			request.Finish();
			return request;
		}

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static T[] LoadAll<T>(string path) where T : Object { return Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o); }
		public static Object[] LoadAll(string path, Type systemTypeInstance) { return AssetStore.LoadAll(path, systemTypeInstance); }

		/// <summary>
		/// Frees nothing here; Unity unloads unreferenced assets.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.Finish();
			return op;
		}
	}
}
