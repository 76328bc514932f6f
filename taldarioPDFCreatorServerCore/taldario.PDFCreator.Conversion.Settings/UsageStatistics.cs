/*
 * Stores whether usage statistics are on under path + "Enable"; a missing or unparsable value
 * reads as true.
 */
using taldario.DataStorage;

namespace taldario.PDFCreator.Conversion.Settings
{
    public class UsageStatistics
    {
        public bool Enable { get; set; } = true;

        public void ReadValues(Data data, string path)
        {
            Enable = StoredValues.ReadBool(data, path + "Enable", true);
        }

        public void StoreValues(Data data, string path)
        {
            // The key is "Enable", not "Enabled" as in JobHistory, so the two readers cannot share
            // a key name.
            data.SetValue(path + "Enable", Enable.ToString());
        }

        public UsageStatistics Copy()
        {
            return new UsageStatistics { Enable = Enable };
        }
    }
}
