/*
 * String arrays in PlayerPrefs, kept as one string with the elements separated by '|'. A key
 * that was never set gives an empty array.
 */
using UnityEngine;

namespace ZendaRa
{
    public static class PlayerPrefsX
    {
        private const char SEPARATOR = '|';

        public static bool SetStringArray(string key, string[] values)
        {
            PlayerPrefs.SetString(key, string.Join(SEPARATOR.ToString(), values));
            return true;
        }

        public static string[] GetStringArray(string key)
        {
            string value = PlayerPrefs.GetString(key);
            return value.Length == 0 ? new string[0] : value.Split(SEPARATOR);
        }
    }
}
