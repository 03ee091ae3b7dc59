/*
 * Holds one language's string table: FromJsonData fills LanguageData from the key/value pairs of a
 * JSON object, and ToString writes the language type and entries back out as a flat JSON-style
 * object string. FromJsonData never sets LanguageType, so callers assign it separately.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// LTLocalizationData
/// </summary>

namespace ZendaRa
{
	/// <summary>
	///   <para> Localization file.</para>
	/// </summary>
	public class LTLocalizationData
	{
		/// <summary>
		///   <para>Language type.</para>
		/// </summary>
		public string LanguageType;
		/// <summary>
		///   <para>Language type language dictionary.</para>
		/// </summary>
		public Dictionary<string, string> LanguageData = new Dictionary<string, string> ();

		/// <summary>
		///   <para>Convert object to String.</para>
		/// </summary>
		/// <returns>
		///   <para>The result of the conversion.</para>
		/// </returns>
		public override string ToString ()
		{
			string result = "{\"LanguageType\":\"" + LanguageType + "\"";

			// Copying the keys into a list allows indexed access, and the order follows the
			// dictionary's enumeration order.
			List<string> keys = new List<string>(LanguageData.Keys);
			for (int i = 0; i < keys.Count; ++i) {
				string key = keys [i];
				result += ",\"" + key + "\":\"" + LanguageData [keys [i]] + "\"";
			}
			result += "}";
			return result;
		}

		/// <summary>
		///   <para>From JsonData to object.</para>
		/// </summary>
		/// <param name="jd">Json data.</param>
		public void FromJsonData (JsonData jd)
		{
			Dictionary<string, JsonData> entries = (Dictionary<string, JsonData>)jd.ValueAsObject ();
			foreach (KeyValuePair<string, JsonData> pair in entries)
			{
				// Dictionary.Add throws if the key already exists, so loading into an object that
				// already holds any of the same keys fails partway through.
				LanguageData.Add(pair.Key, pair.Value.ValueAsString ());
			}
		}
	}
}
