using Microsoft.Win32;

namespace taldario.DataStorage.Storage
{
    /// <summary>
    /// Keeps Data below a registry key: the part of a key before its last backslash names the
    /// subkey, the rest the value, so "ApplicationSettings\LoggingLevel" is the value LoggingLevel
    /// of the subkey ApplicationSettings.
    /// </summary>
    public class RegistryStorage : IStorage
    {
        private readonly RegistryKey _baseKey;
        private readonly string _path;

        public RegistryStorage(RegistryKey baseKey, string path)
        {
            _baseKey = baseKey;
            _path = path;
        }

        public void ReadData(Data data)
        {
            using (var key = _baseKey.OpenSubKey(_path))
            {
                if (key != null)
                    ReadKey(key, "", data);
            }
        }

        private static void ReadKey(RegistryKey key, string prefix, Data data)
        {
            foreach (var valueName in key.GetValueNames())
                data.SetValue(prefix + valueName, key.GetValue(valueName)?.ToString());

            foreach (var subKeyName in key.GetSubKeyNames())
            {
                using (var subKey = key.OpenSubKey(subKeyName))
                    ReadKey(subKey, prefix + subKeyName + "\\", data);
            }
        }

        /// <summary>
        /// Replaces everything stored below the path, so entries that are no longer in the data
        /// do not stay behind.
        /// </summary>
        public void WriteData(Data data)
        {
            _baseKey.DeleteSubKeyTree(_path, false);
            foreach (var entry in data.Values)
            {
                var split = entry.Key.LastIndexOf('\\');
                var keyPath = split < 0 ? _path : _path + "\\" + entry.Key.Substring(0, split);
                using (var key = _baseKey.CreateSubKey(keyPath))
                    key.SetValue(entry.Key.Substring(split + 1), entry.Value ?? "");
            }
        }
    }
}
