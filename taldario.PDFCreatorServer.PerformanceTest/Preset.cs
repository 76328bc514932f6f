/*
 * Stores one test scenario: the document to print, whether it is enabled, and how many jobs,
 * printers and service threads to use. ReadValues and StoreValues map each property to a key under
 * the given path prefix. Strings are escaped, and numbers are written with the invariant culture
 * so they read back the same on any locale. Reading is tolerant: each value falls back to its
 * property default when it is missing or cannot be parsed. Copy, ReplaceWith and Equals all cover
 * the same six properties.
 */
using System;
using System.Globalization;
using taldario.DataStorage;

namespace taldario.PDFCreatorServer.PerformanceTest
{
    public class Preset
    {
        public string Document { get; set; } = "HelloWorld.rtf";
        public bool IsEnabled { get; set; } = true;
        public int Jobs { get; set; } = 5;
        public string Name { get; set; } = "";
        public int Printers { get; set; } = 1;
        public int Threads { get; set; } = 1;

        /// <summary>
        /// String values are read inside try/catch and fall back to their defaults on any
        /// exception. Booleans and integers use TryParse, so a value such as "abc" for Jobs gives 5
        /// rather than an exception.
        /// </summary>
        public void ReadValues(Data data, string path)
        {
            try
            {
                Document = Data.UnescapeString(data.GetValue(path + "Document"));
            }
            catch
            {
                Document = "HelloWorld.rtf";
            }
            Boolean booleanParseResult;
            IsEnabled = Boolean.TryParse(data.GetValue(path + "IsEnabled"), out booleanParseResult) ? booleanParseResult : true;
            Int32 intParseResult;
            // NumberStyles.Any with the invariant culture accepts forms such as " 12 " or "1,000"
            // (read as 1000), matching the invariant output of StoreValues.
            Jobs = Int32.TryParse(data.GetValue(path + "Jobs"), NumberStyles.Any, CultureInfo.InvariantCulture, out intParseResult) ? intParseResult : 5;
            try
            {
                Name = Data.UnescapeString(data.GetValue(path + "Name"));
            }
            catch
            {
                Name = "";
            }
            Printers = Int32.TryParse(data.GetValue(path + "Printers"), NumberStyles.Any, CultureInfo.InvariantCulture, out intParseResult) ? intParseResult : 1;
            Threads = Int32.TryParse(data.GetValue(path + "Threads"), NumberStyles.Any, CultureInfo.InvariantCulture, out intParseResult) ? intParseResult : 1;
        }

        public void StoreValues(Data data, string path)
        {
            data.SetValue(path + "Document", Data.EscapeString(Document));
            data.SetValue(path + "IsEnabled", IsEnabled.ToString());
            data.SetValue(path + "Jobs", Jobs.ToString(CultureInfo.InvariantCulture));
            data.SetValue(path + "Name", Data.EscapeString(Name));
            data.SetValue(path + "Printers", Printers.ToString(CultureInfo.InvariantCulture));
            data.SetValue(path + "Threads", Threads.ToString(CultureInfo.InvariantCulture));
        }

        public Preset Copy()
        {
            return new Preset { Document = Document, IsEnabled = IsEnabled, Jobs = Jobs, Name = Name, Printers = Printers, Threads = Threads };
        }

        /// <summary>
        /// Assigns only the properties whose values differ and leaves equal ones untouched.
        /// </summary>
        public void ReplaceWith(Preset source)
        {
            if (Document != source.Document)
                Document = source.Document;
            if (IsEnabled != source.IsEnabled)
                IsEnabled = source.IsEnabled;
            if (Jobs != source.Jobs)
                Jobs = source.Jobs;
            if (Name != source.Name)
                Name = source.Name;
            if (Printers != source.Printers)
                Printers = source.Printers;
            if (Threads != source.Threads)
                Threads = source.Threads;
        }

        /// <summary>
        /// Compares all six properties by value. The static Equals treats two null strings as
        /// equal.
        /// </summary>
        public override bool Equals(object o)
        {
            if (!(o is Preset)) return false;
            var other = o as Preset;

            if (!Equals(Document, other.Document)) return false;
            if (!Equals(IsEnabled, other.IsEnabled)) return false;
            if (!Equals(Jobs, other.Jobs)) return false;
            if (!Equals(Name, other.Name)) return false;
            if (!Equals(Printers, other.Printers)) return false;
            if (!Equals(Threads, other.Threads)) return false;
            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
