// Stand-in for UnityEngine (Unity engine): WWW as a data holder. There is no network: a request
// completes at once with an error.
using System;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		public WWW(string url) { this.url = url; }

		public string url { get; }
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public string error { get { return "Cannot resolve destination host"; } }
		public string text { get { return ""; } }
		public byte[] bytes { get { return new byte[0]; } }

		public void Dispose() { }
	}
}
