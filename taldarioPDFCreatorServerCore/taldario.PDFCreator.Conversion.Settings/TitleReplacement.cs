/*
 * Reads, stores and copies one search/replace pair as escaped strings below a list-item path.
 */
using taldario.DataStorage;

namespace taldario.PDFCreator.Conversion.Settings
{
    /// <summary>
    /// Replaces each occurrence of Search in a job's title with Replace.
    /// </summary>
    public class TitleReplacement
    {
        public string Replace { get; set; } = "";
        /// <summary>
        /// LocalTitleReplacerProvider skips a replacement whose Search is empty, which is the
        /// default here.
        /// </summary>
        public string Search { get; set; } = "";

        public void ReadValues(Data data, string path)
        {
            Replace = StoredValues.ReadString(data, path + "Replace", "");
            Search = StoredValues.ReadString(data, path + "Search", "");
        }

        /// <summary>
        /// Both strings are escaped, so a Search containing a line break survives the round trip.
        /// </summary>
        public void StoreValues(Data data, string path)
        {
            data.SetValue(path + "Replace", Data.EscapeString(Replace));
            data.SetValue(path + "Search", Data.EscapeString(Search));
        }

        public TitleReplacement Copy()
        {
            return new TitleReplacement { Replace = Replace, Search = Search };
        }
    }
}
