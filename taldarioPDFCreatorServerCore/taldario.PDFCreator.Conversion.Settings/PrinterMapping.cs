/*
 * Reads, stores and copies one printer-to-profile mapping as two escaped strings below a list-item
 * path.
 */
using taldario.DataStorage;

namespace taldario.PDFCreator.Conversion.Settings
{
    /// <summary>
    /// Sends the jobs of one printer to the queue whose Guid is ProfileGuid.
    /// </summary>
    public class PrinterMapping
    {
        public string PrinterName { get; set; } = "";
        public string ProfileGuid { get; set; } = "";

        /// <summary>
        /// path is an item path such as "PrinterMappings\0\" built by ReadList; a missing key gives
        /// an empty string.
        /// </summary>
        public void ReadValues(Data data, string path)
        {
            PrinterName = StoredValues.ReadString(data, path + "PrinterName", "");
            ProfileGuid = StoredValues.ReadString(data, path + "ProfileGuid", "");
        }

        public void StoreValues(Data data, string path)
        {
            data.SetValue(path + "PrinterName", Data.EscapeString(PrinterName));
            data.SetValue(path + "ProfileGuid", Data.EscapeString(ProfileGuid));
        }

        /// <summary>
        /// Both members are strings, so the copy shares no mutable state.
        /// </summary>
        public PrinterMapping Copy()
        {
            return new PrinterMapping { PrinterName = PrinterName, ProfileGuid = ProfileGuid };
        }
    }
}
