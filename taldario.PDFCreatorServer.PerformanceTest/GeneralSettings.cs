/*
 * Holds five general options for a performance run and moves them between these properties and a
 * Data store, keyed by a caller-supplied prefix. ReadValues turns stored text back into typed
 * values and falls back to defaults, and StoreValues writes them as text in a form ReadValues
 * accepts. Copy, ReplaceWith and Equals each cover all five properties, so a caller can keep a
 * snapshot and later compare against it.
 */
using taldario.DataStorage;
using System.Globalization;

namespace taldario.PDFCreatorServer.PerformanceTest
{
    public class GeneralSettings
    {
        public bool CreatePrintJobsFirst { get; set; } = true;

        public bool Log { get; set; }
        
        public bool OnePortPerPrinter { get; set; }

        public string PrintDocumentsFolder { get; set; } = "";

        public int Runs { get; set; } = 1;

        /// <summary>
        /// The path is prepended to each key exactly as given, with no separator added, so path "X"
        /// and key "Log" read the key "XLog".
        /// </summary>
        public void ReadValues(Data data, string path = "")
        {
            bool tempvalue;

            // A missing or unparseable value falls back to the property initializer's default:
            // true here and false for the next two. bool.TryParse ignores case, so the
            // "True"/"False" text written by StoreValues reads back.
            CreatePrintJobsFirst = bool.TryParse(data.GetValue(path + "CreatePrintJobsFirst"), out tempvalue) ? tempvalue : true;
            Log = bool.TryParse(data.GetValue(path + "Log"), out tempvalue) ? tempvalue : false;
            OnePortPerPrinter = bool.TryParse(data.GetValue(path + "OnePortPerPrinter"), out tempvalue) ? tempvalue : false;
            
            // If reading or unescaping throws, the folder is cleared and the remaining values
            // still load.
            try
            {
                PrintDocumentsFolder = Data.UnescapeString(data.GetValue(path + "PrintDocumentsFolder"));
            }
            catch
            {
                PrintDocumentsFolder = "";
            }

            int tmpRuns;
            // This uses the invariant culture, as StoreValues does, and falls back to 1.
            // NumberStyles.Any also accepts group separators, so "1,000" parses as 1000.
            Runs = int.TryParse(data.GetValue(path + "Runs"), NumberStyles.Any, CultureInfo.InvariantCulture, out tmpRuns) ? tmpRuns : 1;
        }

        /// <summary>
        /// Writes under the same keys that ReadValues reads. The folder is escaped here to pair
        /// with the unescape on read.
        /// </summary>
        public void StoreValues(Data data, string path)
        {
            data.SetValue(path + "CreatePrintJobsFirst", CreatePrintJobsFirst.ToString());
            data.SetValue(path + "Log", Log.ToString());
            data.SetValue(path + "OnePortPerPrinter", OnePortPerPrinter.ToString());
            data.SetValue(path + "PrintDocumentsFolder", Data.EscapeString(PrintDocumentsFolder));
            data.SetValue(path + "Runs", Runs.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The copy shares the folder string, which is immutable, so later changes to this instance
        /// leave the copy unchanged.
        /// </summary>
        public GeneralSettings Copy()
        {
            return new GeneralSettings()
            {
                CreatePrintJobsFirst = CreatePrintJobsFirst,
                Log = Log,
                OnePortPerPrinter = OnePortPerPrinter,
                PrintDocumentsFolder = PrintDocumentsFolder,
                Runs = Runs
            };
        }

        /// <summary>
        /// Overwrites the values in place, so code holding a reference to this instance sees the
        /// source's values.
        /// </summary>
        public void ReplaceWith(GeneralSettings source)
        {
            if (CreatePrintJobsFirst != source.CreatePrintJobsFirst)
            {
                CreatePrintJobsFirst = source.CreatePrintJobsFirst;
            }

            if (Log != source.Log)
            {
                Log = source.Log;
            }

            if (OnePortPerPrinter != source.OnePortPerPrinter)
            {
                OnePortPerPrinter = source.OnePortPerPrinter;
            }

            if (PrintDocumentsFolder != source.PrintDocumentsFolder)
            {
                PrintDocumentsFolder = source.PrintDocumentsFolder;
            }

            if (Runs != source.Runs)
            {
                Runs = source.Runs;
            }
        }

        /// <summary>
        /// Compares all five properties by value. A null argument fails the type check and returns
        /// false.
        /// </summary>
        public override bool Equals(object o)
        {
            if (!(o is GeneralSettings))
            {
                return false;
            }

            var other = o as GeneralSettings;
            
            if (!Equals(CreatePrintJobsFirst, other.CreatePrintJobsFirst))
            {
                return false;
            }

            if (!Equals(Log, other.Log))
            {
                return false;
            }

            if (!Equals(OnePortPerPrinter, other.OnePortPerPrinter))
            {
                return false;
            }

            if (!Equals(PrintDocumentsFolder, other.PrintDocumentsFolder))
            {
                return false;
            }

            if (!Equals(Runs, other.Runs))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

    }
}
