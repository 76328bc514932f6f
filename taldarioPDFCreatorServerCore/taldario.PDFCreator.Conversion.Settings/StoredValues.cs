/*
 * Each reader turns one Data lookup into a typed value. StoreList and ReadList work as a pair:
 * StoreList writes each item under path + index + "\" and then the count, and ReadList reads that
 * count and calls back once per index.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using taldario.DataStorage;

namespace taldario.PDFCreator.Conversion.Settings
{
    /// <summary>
    /// Reads stored values the way GeneralSettings and Preset do: a missing or bad value gives the
    /// default. Lists are stored as indexed entries with their count in "numClasses".
    /// </summary>
    internal static class StoredValues
    {
        /// <summary>
        /// Only ReadString unescapes. The catch takes any exception, not only the null thrown for a
        /// missing key, and returns the default.
        /// </summary>
        public static string ReadString(Data data, string key, string defaultValue)
        {
            try
            {
                return Data.UnescapeString(data.GetValue(key));
            }
            catch
            {
                return defaultValue;
            }
        }

        public static bool ReadBool(Data data, string key, bool defaultValue)
        {
            return bool.TryParse(data.GetValue(key), out var value) ? value : defaultValue;
        }

        public static int ReadInt(Data data, string key, int defaultValue)
        {
            return int.TryParse(data.GetValue(key), NumberStyles.Any, CultureInfo.InvariantCulture, out var value) ? value : defaultValue;
        }

        public static T ReadEnum<T>(Data data, string key, T defaultValue) where T : struct
        {
            // This overload of Enum.TryParse is case-sensitive, so a stored "debug" falls back to
            // the default instead of Debug.
            return Enum.TryParse(data.GetValue(key), out T value) ? value : defaultValue;
        }

        public static ObservableCollection<T> ReadList<T>(Data data, string path, Func<string, T> readItem)
        {
            var list = new ObservableCollection<T>();
            // A missing, unparsable or negative count runs no iterations and gives an empty list.
            // A count of 2 under "TitleReplacement\" reads items "TitleReplacement\0\" and
            // "TitleReplacement\1\".
            var count = ReadInt(data, path + "numClasses", 0);
            for (var i = 0; i < count; i++)
                list.Add(readItem(path + i + "\\"));
            return list;
        }

        public static void StoreList<T>(IList<T> list, Data data, string path, Action<T, string> storeItem)
        {
            for (var i = 0; i < list.Count; i++)
                storeItem(list[i], path + i + "\\");
            // The count is written after the items, and it alone decides how many ReadList reads
            // back.
            data.SetValue(path + "numClasses", list.Count.ToString(CultureInfo.InvariantCulture));
        }
    }
}
