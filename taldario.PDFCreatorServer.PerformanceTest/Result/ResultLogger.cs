/*
 * Writes the figures of one performance test set as a plain text report. The folder is fixed once,
 * from the local time when the logger is constructed, so every LogResult call on the same instance
 * writes into the same folder, one file per preset name.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace taldario.PDFCreatorServer.PerformanceTest.Result
{
    /// <summary>
    /// Writes each result set to a file of its own in a new result folder, named after the time
    /// the test set started.
    /// </summary>
    public class ResultLogger
    {
        public ResultLogger()
        {
            // The folder name follows the pattern yyyy-MM-dd_HH-mm-ss in local time, so two
            // loggers constructed within the same second share one folder.
            ResultDirectory = Path.Combine(Path.GetTempPath(), "PDFCreator-PerformanceTest", "Results", DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss", CultureInfo.InvariantCulture));
        }

        public string ResultDirectory { get; }

        public void LogResult(TestSetResult result)
        {
            // Runs on every write: it also creates missing parent folders and does nothing when
            // the folder already exists.
            Directory.CreateDirectory(ResultDirectory);
            // Each character not allowed in file names becomes an underscore, so preset "A/B"
            // gives the file A_B.txt, and presets that differ only in such characters overwrite
            // each other's file. A null preset throws here.
            var fileName = Path.GetInvalidFileNameChars().Aggregate(result.Preset, (name, c) => name.Replace(c, '_'));

            var text = new StringBuilder();
            text.AppendLine($"Preset: {result.Preset}");
            text.AppendLine($"Document: {result.Document}");
            text.AppendLine($"Create print jobs first: {result.CreateJobsFirst}");
            text.AppendLine($"Runs: {result.Runs}");
            text.AppendLine($"Jobs: {result.NumberOfJobs}");
            text.AppendLine($"Printers: {result.NumberOfPrinters}");
            text.AppendLine($"Threads in service: {result.NumberOfThreadsInService}");
            text.AppendLine($"ms per job: min {result.MsPerJobMin}, max {result.MsPerJobMax}, average {result.MsPerJobAverage}");
            // Only jobs per second is formatted with the invariant culture, so its decimal
            // separator is always a point; the other lines use the current culture.
            text.AppendLine(string.Format(CultureInfo.InvariantCulture, "Jobs per second: {0}", result.JobsPerSec));
            text.AppendLine($"Time per run: min {result.TimePerRunMin}, max {result.TimePerRunMax}, average {result.TimePerRunAverage}");
            text.AppendLine($"Total time: {result.TotalTime}");
            for (var i = 0; i < result.TestResults.Count; i++)
                text.AppendLine($"Run {i + 1}: {result.TestResults[i].TimeTotal}, {result.TestResults[i].MsPerJob} ms per job");

            // WriteAllText replaces any file of the same name already in the folder.
            File.WriteAllText(Path.Combine(ResultDirectory, fileName + ".txt"), text.ToString());
        }
    }
}
