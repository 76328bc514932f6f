using System;
using System.Collections.Generic;
using System.Text;

namespace taldario.DataStorage
{
    /// <summary>
    /// Flat key/value store for settings; a key's path parts are separated by backslashes, e.g.
    /// "GeneralSettings\Runs".
    /// </summary>
    public class Data
    {
        internal readonly Dictionary<string, string> Values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public static Data CreateDataStorage()
        {
            return new Data();
        }

        /// <summary>
        /// Null for a key that was never set, so callers fall back to their defaults.
        /// </summary>
        public string GetValue(string key)
        {
            return Values.TryGetValue(key, out var value) ? value : null;
        }

        public void SetValue(string key, string value)
        {
            Values[key] = value;
        }

        /// <summary>
        /// Keeps a value on one line: backslashes and line breaks become escape sequences.
        /// </summary>
        public static string EscapeString(string value)
        {
            return value.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        /// <summary>
        /// Reverses EscapeString; throws on null, so a missing value reaches the caller's fallback.
        /// </summary>
        public static string UnescapeString(string value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            var result = new StringBuilder();
            for (var i = 0; i < value.Length; i++)
            {
                if (value[i] != '\\' || i == value.Length - 1)
                {
                    result.Append(value[i]);
                    continue;
                }

                var next = value[++i];
                result.Append(next == 'n' ? '\n' : next == 'r' ? '\r' : next);
            }
            return result.ToString();
        }

        /// <summary>
        /// Encrypted values are not decoded by this build; no key is shipped with it.
        /// </summary>
        public static string Decrypt(string value)
        {
            throw new NotSupportedException("Encrypted values are not supported by this build.");
        }
    }
}
