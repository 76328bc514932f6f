/*
 * Turns a .inf file into a JobInfo and back. Reading loads every INI value into InfData, lists the
 * source files section by section and sets the title through the title replacer. Saving writes
 * each source file's name back into its section and then writes all of InfData to the file.
 */
using System.IO;
using taldario.DataStorage.Storage;
using taldario.PDFCreator.Conversion.Jobs;
using taldario.PDFCreator.Conversion.Jobs.JobInfo;

namespace taldario.PDFCreatorServer.Service.ServiceCore
{
    /// <summary>
    /// Reads and writes .inf files: INI files whose sections 0, 1, ... each name one source file
    /// in SpoolFileName; a bare file name is relative to the .inf's folder.
    /// </summary>
    public class ServerJobInfoManager
    {
        private const string SpoolFileName = "SpoolFileName";
        private readonly LocalTitleReplacerProvider _titleReplacerProvider;

        public ServerJobInfoManager(LocalTitleReplacerProvider titleReplacerProvider)
        {
            _titleReplacerProvider = titleReplacerProvider;
        }

        public JobInfo ReadFromInfFile(string path)
        {
            var jobInfo = new JobInfo();
            new IniStorage(path).ReadData(jobInfo.InfData);

            var infFolder = Path.GetDirectoryName(Path.GetFullPath(path));
            // Sections are read from 0 upward, and reading stops at the first section without
            // SpoolFileName. For example, with sections 0, 1 and 3, only 0 and 1 become source
            // files.
            for (var i = 0; jobInfo.InfData.GetValue(i + "\\" + SpoolFileName) != null; i++)
            {
                var fileName = jobInfo.InfData.GetValue(i + "\\" + SpoolFileName);
                jobInfo.SourceFiles.Add(new SourceFileInfo { Section = i.ToString(), Filename = Path.Combine(infFolder, fileName) });
            }

            // The title comes from section 0 only; a missing DocumentTitle is passed on as an
            // empty string.
            jobInfo.Title = _titleReplacerProvider.ReplaceTitle(jobInfo.InfData.GetValue("0\\DocumentTitle") ?? "");
            return jobInfo;
        }

        public void SaveToInfFile(JobInfo jobInfo, string path)
        {
            foreach (var sourceFile in jobInfo.SourceFiles)
                jobInfo.InfData.SetValue(sourceFile.Section + "\\" + SpoolFileName, sourceFile.Filename);
            new IniStorage(path).WriteData(jobInfo.InfData);
        }
    }
}
