/*
 * Holds one profile's name, Guid, target directory and file name template, stored as escaped
 * strings under a key prefix; Copy gives an independent instance.
 */
using taldario.DataStorage;

namespace taldario.PDFCreator.Conversion.Settings
{
    /// <summary>
    /// A queue of the server: which files its jobs become and where they go.
    /// </summary>
    public class ConversionProfile
    {
        public string FileNameTemplate { get; set; } = "<Title>";
        public string Guid { get; set; } = "";
        public string Name { get; set; } = "";
        public string TargetDirectory { get; set; } = "";

        /// <summary>
        /// A missing key makes UnescapeString throw on null, and ReadString turns that into the
        /// same defaults the initializers use.
        /// </summary>
        public void ReadValues(Data data, string path)
        {
            FileNameTemplate = StoredValues.ReadString(data, path + "FileNameTemplate", "<Title>");
            Guid = StoredValues.ReadString(data, path + "Guid", "");
            Name = StoredValues.ReadString(data, path + "Name", "");
            TargetDirectory = StoredValues.ReadString(data, path + "TargetDirectory", "");
        }

        /// <summary>
        /// Escaping keeps backslashes and line breaks on one line. A TargetDirectory of C:\Out is
        /// stored as C:\\Out and reads back as C:\Out.
        /// </summary>
        public void StoreValues(Data data, string path)
        {
            data.SetValue(path + "FileNameTemplate", Data.EscapeString(FileNameTemplate));
            data.SetValue(path + "Guid", Data.EscapeString(Guid));
            data.SetValue(path + "Name", Data.EscapeString(Name));
            data.SetValue(path + "TargetDirectory", Data.EscapeString(TargetDirectory));
        }

        /// <summary>
        /// Strings are immutable, so copying the references already gives an independent profile.
        /// </summary>
        public ConversionProfile Copy()
        {
            return new ConversionProfile { FileNameTemplate = FileNameTemplate, Guid = Guid, Name = Name, TargetDirectory = TargetDirectory };
        }
    }
}
