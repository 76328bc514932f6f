/*
 * Maps Data to an INI file and back, taking the section from the part of a key before its last
 * backslash. ReadData walks the file line by line and feeds each entry into Data, and WriteData
 * groups the entries by section and rewrites the whole file.
 */
using System.IO;
using System.Linq;
using System.Text;

namespace taldario.DataStorage.Storage
{
    /// <summary>
    /// Keeps Data in an INI file: the part of a key before its last backslash names the section,
    /// the rest the entry, so "Presets\0\Name" is Name in section [Presets\0].
    /// </summary>
    public class IniStorage : IStorage
    {
        private readonly string _fileName;

        public IniStorage(string fileName)
        {
            _fileName = fileName;
        }

        public void ReadData(Data data)
        {
            var section = "";
            // A missing file makes ReadAllLines throw FileNotFoundException, so nothing is read.
            // Lines are trimmed first, so indented headers and entries are accepted.
            foreach (var line in File.ReadAllLines(_fileName, Encoding.UTF8).Select(l => l.Trim()))
            {
                if (line.StartsWith("[") && line.EndsWith("]"))
                    section = line.Substring(1, line.Length - 2);
                else if (line.Contains("=") && !line.StartsWith(";"))
                {
                    // The name ends at the first '=' and is not trimmed again, so "a = b" stores
                    // key "a " with value " b", and "x=y=z" gives x the value "y=z". Lines before
                    // any header keep their bare name.
                    var name = line.Substring(0, line.IndexOf('='));
                    data.SetValue(section == "" ? name : section + "\\" + name, line.Substring(name.Length + 1));
                }
            }
        }

        public void WriteData(Data data)
        {
            var file = new StringBuilder();
            // Keys without a backslash form the "" group, which sorts first and is written without
            // a header, matching how ReadData reads lines before any header.
            var sections = data.Values.GroupBy(entry => entry.Key.Contains("\\") ? entry.Key.Substring(0, entry.Key.LastIndexOf('\\')) : "");
            foreach (var section in sections.OrderBy(s => s.Key))
            {
                if (section.Key != "")
                    file.AppendLine("[" + section.Key + "]");
                foreach (var entry in section)
                    file.AppendLine(entry.Key.Substring(entry.Key.LastIndexOf('\\') + 1) + "=" + entry.Value);
                file.AppendLine();
            }
            // Written as UTF-8 without a byte-order mark; ReadAllLines reads files with or without
            // one.
            File.WriteAllText(_fileName, file.ToString(), new UTF8Encoding(false));
        }
    }
}
