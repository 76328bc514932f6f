using System.Collections.Generic;
using taldario.DataStorage;

namespace taldario.PDFCreator.Conversion.Jobs.JobInfo
{
    /// <summary>
    /// A print job as an .inf file describes it: one numbered section per source file. All values
    /// read from the file are kept, so writing it back loses none.
    /// </summary>
    public class JobInfo
    {
        public IList<SourceFileInfo> SourceFiles { get; } = new List<SourceFileInfo>();

        /// <summary>
        /// The document title of the first source file, with the title replacements applied.
        /// </summary>
        public string Title { get; set; }

        internal Data InfData { get; set; } = Data.CreateDataStorage();
    }

    public class SourceFileInfo
    {
        public string Filename { get; set; }

        internal string Section { get; set; }
    }
}
