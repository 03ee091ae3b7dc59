// Stand-in for UnityEngine (Unity engine): TextAsset, a .txt/.json file from Resources.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] data;

		public TextAsset() : this("") { }
		public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
		internal TextAsset(byte[] bytes) { data = bytes; }

		public string text { get { return Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }
		public byte[] bytes { get { return data; } }

		public override string ToString() { return text; }
	}
}
