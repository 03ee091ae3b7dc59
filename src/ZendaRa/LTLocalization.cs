/*
 * The game's texts by id in the current language. The language's file,
 * Resources/Localization/<LanguageType>.json, is read into an LTLocalizationData on the first
 * GetText, so texts can be asked for before the framework has loaded.
 */
using LitJson;
using UnityEngine;

namespace ZendaRa
{
    public static class LTLocalization
    {
        private static LTLocalizationData localizationData;

        public static LanguageType LanguageType { get; set; }

        public static string GetText(this string key)
        {
            if (localizationData == null)
            {
                localizationData = new LTLocalizationData();
                localizationData.LanguageType = LanguageType.ToString();
                TextAsset textAsset = Resources.Load<TextAsset>("Localization/" + localizationData.LanguageType);
                localizationData.FromJsonData(JsonMapper.ToObject(textAsset.text));
            }
            return localizationData.LanguageData[key];
        }
    }
}
