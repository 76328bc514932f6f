/*
 * Stores whether the job history is on as path + "Enabled"; a missing or unparsable value reads as
 * true.
 */
using taldario.DataStorage;

namespace taldario.PDFCreator.Conversion.Settings
{
    public class JobHistory
    {
        public bool Enabled { get; set; } = true;

        public void ReadValues(Data data, string path)
        {
            Enabled = StoredValues.ReadBool(data, path + "Enabled", true);
        }

        public void StoreValues(Data data, string path)
        {
            // Written as "True" or "False", which bool.TryParse reads back.
            data.SetValue(path + "Enabled", Enabled.ToString());
        }

        public JobHistory Copy()
        {
            return new JobHistory { Enabled = Enabled };
        }
    }
}
