/*
 * Reads the lists and pairs inside a table cell, which are comma-separated, and writes string
 * lists back the same way, so LoadStringArray(ToString(a)) gives a again, empty elements included.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace ZendaRa
{
    public static class TableUtil
    {
        private const char SEPARATOR = ',';

        public static string[] LoadStringArray(string cell)
        {
            return cell.Split(SEPARATOR);
        }

        public static float[] LoadFloatArray(string cell)
        {
            return Array.ConvertAll(LoadStringArray(cell), s => float.Parse(s, CultureInfo.InvariantCulture));
        }

        public static Vector2 LoadVector2(string cell)
        {
            float[] values = LoadFloatArray(cell);
            return new Vector2(values[0], values[1]);
        }

        public static string ToString(string[] values)
        {
            return string.Join(SEPARATOR.ToString(), values);
        }
    }
}
