// Stand-in for UnityEngine (Unity engine): JsonUtility, on System.Text.Json with fields included.
using System;
using System.Text.Json;

namespace UnityEngine
{
	public static class JsonUtility
	{
		/// <summary>
		/// Writes public properties too and skips private [SerializeField] fields, unlike Unity.
		/// </summary>
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		static readonly JsonSerializerOptions pretty = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
		public static object FromJson(string json, Type type) { return JsonSerializer.Deserialize(json, type, options); }
		public static string ToJson(object obj) { return ToJson(obj, false); }
		public static string ToJson(object obj, bool prettyPrint) { return JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? pretty : options); }
	}
}
