/*
 * Holds the performance-test configuration: a GeneralSettings block plus an ordered list of Preset
 * entries. It moves that configuration to and from a flat key/value Data store. LoadData and
 * SaveData wrap the path-based ReadValues and StoreValues in try/catch and report any exception as
 * a false result. Keys are built by prefixing each child's section, so preset i lives under
 * "Presets\i\" and the count sits under "Presets\numClasses". Copy and ReplaceWith copy each
 * preset, so two instances hold separate Preset objects.
 */
using taldario.DataStorage;
using taldario.DataStorage.Storage;
using System.Collections.ObjectModel;

namespace taldario.PDFCreatorServer.PerformanceTest
{
    public class PerformanceTestSettings : ISettings
    {
        public ObservableCollection<Preset> Presets { get; set; } = new ObservableCollection<Preset>();
        public GeneralSettings GeneralSettings { get; set; } = new GeneralSettings();

        /// <summary>
        /// Reads storage into a fresh Data, then fills this instance from the root path. An
        /// exception returns false and keeps whatever values were read before it.
        /// </summary>
        public bool LoadData(IStorage storage)
        {
            try
            {
                var data = Data.CreateDataStorage();
                storage.ReadData(data);
                ReadValues(data, "");
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool SaveData(IStorage storage)
        {
            try
            {
                var data = StoreValues();
                storage.WriteData(data);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// General settings are read first. Presets depend on the numClasses counter; a missing or
        /// non-numeric counter makes int.Parse throw, and the empty catch swallows it, so no
        /// presets are added. Loaded presets are appended to the existing Presets collection.
        /// </summary>
        public void ReadValues(Data data, string path = "")
        {
            GeneralSettings.ReadValues(data, path + "GeneralSettings\\");
            try
            {
                var numberOfClasses = int.Parse(data.GetValue(path + "Presets\\numClasses"));
                for (var i = 0; i < numberOfClasses; i++)
                {
                    var preset = new Preset();
                    preset.ReadValues(data, path + "Presets\\" + i + "\\");
                    Presets.Add(preset);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Each preset is written under its index, and numClasses records how many there are so
        /// ReadValues knows how far to loop. For example, two presets yield Presets\0\, Presets\1\
        /// and numClasses = 2.
        /// </summary>
        public void StoreValues(Data data, string path)
        {
            GeneralSettings.StoreValues(data, path + "GeneralSettings\\");
            for (var i = 0; i < Presets.Count; i++)
            {
                Presets[i].StoreValues(data, path + "Presets\\" + i + "\\");
            }
            data.SetValue(path + "Presets\\numClasses", Presets.Count.ToString());
        }

        public Data StoreValues(string path = "")
        {
            var data = Data.CreateDataStorage();
            StoreValues(data, "");
            return data;
        }

        public PerformanceTestSettings Copy()
        {
            var newSettings = new PerformanceTestSettings();
            newSettings.GeneralSettings = GeneralSettings.Copy();
            newSettings.Presets = new ObservableCollection<Preset>();
            for (var i = 0; i < Presets.Count; i++)
            {
                newSettings.Presets.Add(Presets[i].Copy());
            }
            return newSettings;
        }

        /// <summary>
        /// Updates the existing GeneralSettings and Presets objects in place rather than swapping
        /// them. The list is refilled with copies, so this instance never holds the source's Preset
        /// objects.
        /// </summary>
        public void ReplaceWith(PerformanceTestSettings source)
        {
            GeneralSettings.ReplaceWith(source.GeneralSettings);
            Presets.Clear();
            for (var i = 0; i < source.Presets.Count; i++)
            {
                Presets.Add(source.Presets[i].Copy());
            }
        }

        public override bool Equals(object o)
        {
            if (!(o is PerformanceTestSettings)) return false;
            var other = o as PerformanceTestSettings;

            if (!Equals(GeneralSettings, other.GeneralSettings)) return false;
            // Counts are compared through ?., so two null lists count as equal. The element loop
            // is skipped when both refer to the same list; otherwise presets must match pairwise
            // and in order.
            if ((Presets?.Count) != (other.Presets?.Count)) return false;
            if (Presets != other.Presets)
            {
                for (var i = 0; i < Presets.Count; i++)
                {
                    if (!Presets[i].Equals(other.Presets[i]))
                        return false;
                }
            }
            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
