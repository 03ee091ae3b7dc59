// Stand-in for LitJson (the fork the game used): JsonData.ValueAsObject and JsonData.ValueAsString, which
// the NuGet LitJson package lacks; added as extension methods.
using System.Collections.Generic;

namespace LitJson
{
	public static class JsonDataExtensions
	{
		// A JSON object as a Dictionary<string, JsonData>, keys in the object's order.
		public static object ValueAsObject(this JsonData data)
		{
			Dictionary<string, JsonData> result = new Dictionary<string, JsonData>();
			foreach (string key in data.Keys)
			{
				result[key] = data[key];
			}
			return result;
		}

		public static string ValueAsString(this JsonData data)
		{
			return (string)data;
		}
	}
}
