/*
 * Holds the server-wide settings and maps them to and from the flat Data store under a key prefix.
 * ReadValues and StoreValues walk the same sub-keys, so a stored tree reads back into equal
 * values; Accounts is neither read nor stored. Copy builds a deep copy, copying each list item, so
 * editing the copy leaves this instance untouched.
 */
using System.Collections.ObjectModel;
using System.Linq;
using taldario.DataStorage;
using taldario.PDFCreator.Conversion.Settings.Enums;

namespace taldario.PDFCreator.Conversion.Settings
{
    public class ApplicationSettings
    {
        public Accounts Accounts { get; set; } = new Accounts();
        public JobHistory JobHistory { get; set; } = new JobHistory();
        public LoggingLevel LoggingLevel { get; set; } = LoggingLevel.Info;
        public ObservableCollection<PrinterMapping> PrinterMappings { get; set; } = new ObservableCollection<PrinterMapping>();
        public ObservableCollection<TitleReplacement> TitleReplacement { get; set; } = new ObservableCollection<TitleReplacement>();
        public UpdateInterval UpdateInterval { get; set; } = UpdateInterval.Weekly;
        public UsageStatistics UsageStatistics { get; set; } = new UsageStatistics();

        /// <summary>
        /// Parts are appended straight to path, so a non-empty path must end in a backslash. For
        /// example, "ApplicationSettings\" gives the key "ApplicationSettings\JobHistory\Enabled".
        /// </summary>
        public void ReadValues(Data data, string path = "")
        {
            JobHistory.ReadValues(data, path + "JobHistory\\");
            // Stored by name as the value LoggingLevel of this path's key, where the print job
            // source reads it before anything else is loaded.
            LoggingLevel = StoredValues.ReadEnum(data, path + "LoggingLevel", LoggingLevel.Info);
            // ReadList returns a new collection, so handlers attached to the previous
            // ObservableCollection see none of the items read here.
            PrinterMappings = StoredValues.ReadList(data, path + "PrinterMappings\\", itemPath =>
            {
                var printerMapping = new PrinterMapping();
                printerMapping.ReadValues(data, itemPath);
                return printerMapping;
            });
            TitleReplacement = StoredValues.ReadList(data, path + "TitleReplacement\\", itemPath =>
            {
                var titleReplacement = new TitleReplacement();
                titleReplacement.ReadValues(data, itemPath);
                return titleReplacement;
            });
            // A missing or unknown name falls back to Weekly, matching the property initializer.
            UpdateInterval = StoredValues.ReadEnum(data, path + "UpdateInterval", UpdateInterval.Weekly);
            UsageStatistics.ReadValues(data, path + "UsageStatistics\\");
        }

        /// <summary>
        /// Unlike ReadValues, path has no default here, so callers must pass the prefix.
        /// </summary>
        public void StoreValues(Data data, string path)
        {
            JobHistory.StoreValues(data, path + "JobHistory\\");
            data.SetValue(path + "LoggingLevel", LoggingLevel.ToString());
            // Only indexes 0 to Count-1 and the count are written. Items left from a longer
            // earlier list stay in the store, but ReadList stops at numClasses and never reads
            // them.
            StoredValues.StoreList(PrinterMappings, data, path + "PrinterMappings\\", (printerMapping, itemPath) => printerMapping.StoreValues(data, itemPath));
            StoredValues.StoreList(TitleReplacement, data, path + "TitleReplacement\\", (titleReplacement, itemPath) => titleReplacement.StoreValues(data, itemPath));
            data.SetValue(path + "UpdateInterval", UpdateInterval.ToString());
            UsageStatistics.StoreValues(data, path + "UsageStatistics\\");
        }

        /// <summary>
        /// Strings and enums are copied by value; every nested object and list item gets its own
        /// Copy.
        /// </summary>
        public ApplicationSettings Copy()
        {
            return new ApplicationSettings
            {
                Accounts = Accounts.Copy(),
                JobHistory = JobHistory.Copy(),
                LoggingLevel = LoggingLevel,
                PrinterMappings = new ObservableCollection<PrinterMapping>(PrinterMappings.Select(p => p.Copy())),
                TitleReplacement = new ObservableCollection<TitleReplacement>(TitleReplacement.Select(t => t.Copy())),
                UpdateInterval = UpdateInterval,
                UsageStatistics = UsageStatistics.Copy()
            };
        }
    }
}
