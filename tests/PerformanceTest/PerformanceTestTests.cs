/*
 * Tests for the performance test tool. One test runs the built executable under mono in a scratch
 * folder holding a sample settings file and checks its output and exit code. Another round-trips
 * that INI file through the settings manager taken from the tool's own container setup. The third
 * checks the text the result logger writes for one result set. Each test works in a temporary
 * folder and deletes it in finally.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using SimpleInjector;
using taldario.PDFCreatorServer.PerformanceTest;
using taldario.PDFCreatorServer.PerformanceTest.Result;
using Xunit;

namespace Tests.PerformanceTest
{
    public class PerformanceTestTests
    {
        /// <summary>
        /// The sample INI is expected next to the test assembly, in a PerformanceTest subfolder.
        /// </summary>
        private static readonly string SampleSettings = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PerformanceTest", "PerformanceTestSettings.ini");

        [Fact]
        public void TheStartReadsThePresetsAndStopsAtTheSetupCheck()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            try
            {
                File.Copy(SampleSettings, Path.Combine(folder, "PerformanceTestSettings.ini"));
                var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PerformanceTest.exe");
                // The working directory points the tool at the copied INI, and standard output is
                // redirected so its messages can be checked.
                var startInfo = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = folder };
                using (var process = Process.Start(startInfo))
                {
                    var output = process.StandardOutput.ReadToEnd();
                    // Reading all output before WaitForExit avoids a deadlock when the child fills
                    // the output pipe.
                    process.WaitForExit();

                    Assert.Contains("2 presets, 2 enabled: Small, Large", output);
                    Assert.Contains("The printer helper program is missing", output);
                    // The run is expected to print its preset summary and then stop with a
                    // non-zero exit code at the check for a helper program that the scratch folder
                    // does not have.
                    Assert.NotEqual(0, process.ExitCode);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void SettingsManager_SavesAndLoadsTheIniFile_AndSeesChangedPresets()
        {
            var container = new Container();
            new PerformanceTestBootstrapper().ConfigureContainer(container);
            var manager = container.GetInstance<PerformanceTestSettingsManager>();
            var workingFolder = Environment.CurrentDirectory;
            // The manager loads the INI by its bare name, so the test switches the process's
            // current directory and restores it in finally.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            try
            {
                File.Copy(SampleSettings, "PerformanceTestSettings.ini");
                var settings = manager.LoadSettings();
                Assert.Equal(new[] { "Small", "Large" }, new[] { settings.Presets[0].Name, settings.Presets[1].Name });
                Assert.Equal(("C:\\PerformanceTest\\Documents", 3), (settings.GeneralSettings.PrintDocumentsFolder, settings.GeneralSettings.Runs));

                settings.Presets[1].Jobs = 7;
                // A name with a line break and a backslash checks that values are escaped on save
                // and unescaped on load.
                settings.Presets.Add(new Preset { Name = "Line\nbreak \\ and backslash", IsEnabled = false });
                manager.SaveSettings(settings);
                var loaded = manager.LoadSettings();
                // The whole settings object must survive the round trip, including the added
                // disabled preset and the changed job count.
                Assert.Equal(settings, loaded);
                // The freshly loaded copy counts as unchanged, while changing one preset's thread
                // count counts as a change.
                Assert.False(manager.CheckForChangesInPresets(loaded));

                loaded.Presets[0].Threads = 9;
                Assert.True(manager.CheckForChangesInPresets(loaded));
            }
            finally
            {
                // The temporary folder is known only as the current directory, so it is read
                // before the old directory is restored.
                var testFolder = Environment.CurrentDirectory;
                Environment.CurrentDirectory = workingFolder;
                Directory.Delete(testFolder, true);
            }
        }

        [Fact]
        public void ResultLogger_WritesAResultSetWithItsFigures()
        {
            var logger = new ResultLogger();
            // The figures agree with each other: 20 jobs in 10 s give 4 jobs per second, and runs
            // at 240 and 260 ms per job average 250.
            var result = new TestSetResult
            {
                Preset = "Small/Fast", Document = "HelloWorld.rtf", Runs = 2, NumberOfJobs = 20, MsPerJobMin = 240, MsPerJobMax = 260, MsPerJobAverage = 250, JobsPerSec = 4.0,
                TotalTime = TimeSpan.FromSeconds(10), TestResults = new List<TestResult> { new TestResult(TimeSpan.FromSeconds(4.8), 240), new TestResult(TimeSpan.FromSeconds(5.2), 260) }
            };
            try
            {
                logger.LogResult(result);

                // The file is named after the preset, with the slash in "Small/Fast" replaced by
                // an underscore.
                var text = File.ReadAllText(Path.Combine(logger.ResultDirectory, "Small_Fast.txt"));
                Assert.Contains("Jobs: 20", text);
                Assert.Contains("ms per job: min 240, max 260, average 250", text);
                Assert.Contains("Jobs per second: 4", text);
                // Runs are numbered from 1, so the second TestResult shows as "Run 2" with its
                // TimeSpan in the default format.
                Assert.Contains("Run 2: 00:00:05.2000000, 260 ms per job", text);
            }
            finally
            {
                Directory.Delete(logger.ResultDirectory, true);
            }
        }
    }
}
