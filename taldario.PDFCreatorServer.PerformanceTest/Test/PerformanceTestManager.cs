/*
 * Runs every added preset a configured number of times and aggregates each preset's runs into one
 * TestSetResult. Each run builds a fresh PerformanceTest through the factory, so the environment
 * is set up again before every measurement. UpdateStatus fires before each run and at the end,
 * SetDisplayTime at each run start, and AddResult after each preset. Results are also written
 * through one ResultLogger, whose directory is exposed as ResultFolderPath.
 */
using NLog;
using taldario.PDFCreatorServer.PerformanceTest.Result;
using System;
using System.Collections.Generic;
using System.Linq;

namespace taldario.PDFCreatorServer.PerformanceTest.Test
{
    internal class PerformanceTestManager
    {
        public event EventHandler<TestSetResult> AddResult;

        public event EventHandler<StringEventArgs> UpdateStatus;

        public event EventHandler SetDisplayTime;

        /// <summary>
        /// Set at the start of RunTestSet from the ResultLogger's directory.
        /// </summary>
        public string ResultFolderPath { get; set; }

        private readonly GeneralSettings _settings;
        private readonly IPerformanceTestFactory _performanceTestFactory;
        private readonly IList<Preset> _presets;
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public PerformanceTestManager(GeneralSettings settings, IPerformanceTestFactory performanceTestFactory)
        {
            _settings = settings;
            _performanceTestFactory = performanceTestFactory;
            _presets = new List<Preset>();
        }

        public void AddPreset(Preset preset)
        {
            _presets.Add(preset);
        }

        public void RunTestSet()
        {
            var logger = new ResultLogger();
            ResultFolderPath = logger.ResultDirectory;

            foreach (var preset in _presets)
            {
                var results = new List<TestResult>();

                for (var i = 0; i < _settings.Runs; i++)
                {
                    // Unlike the other events, this one is invoked without ?., so a subscriber
                    // must be attached before RunTestSet or the call throws.
                    SetDisplayTime(this, EventArgs.Empty);

                    var statusString = $"Run {(i + 1)}/{_settings.Runs} in Preset {preset.Name}";
                    _logger.Info("Executing: " + statusString);
                    UpdateStatus?.Invoke(this, new StringEventArgs(statusString));

                    var test = _performanceTestFactory.BuildPerformanceTest(preset, _settings);
                    var result = test.RunTest();
                    results.Add(result);
                }

                var testSetResult = new TestSetResult();
                testSetResult.CreateJobsFirst = _settings.CreatePrintJobsFirst;

                testSetResult.Preset = preset.Name;
                testSetResult.Document = preset.Document;
                testSetResult.Runs = _settings.Runs;
                testSetResult.NumberOfJobs = preset.Jobs;
                testSetResult.NumberOfPrinters = preset.Printers;
                testSetResult.NumberOfThreadsInService = preset.Threads;

                // Example: MsPerJob values 400, 500 and 600 give min 400, max 600, average 500 and
                // JobsPerSec 1000/500 = 2.0. With zero Runs the list is empty and Min throws.
                testSetResult.MsPerJobMin = results.Select(tr => tr.MsPerJob).Min();
                testSetResult.MsPerJobMax = results.Select(tr => tr.MsPerJob).Max();
                var msPerJobAverage = results.Select(tr => tr.MsPerJob).Average();
                testSetResult.MsPerJobAverage = (int)msPerJobAverage;
                testSetResult.JobsPerSec = Math.Round(1000 / msPerJobAverage, 1);

                testSetResult.TimePerRunMin = results.Select(tr => tr.TimeTotal).Min();
                testSetResult.TimePerRunMax = results.Select(tr => tr.TimeTotal).Max();
                // Times are averaged and summed as ticks, and the long cast truncates the average
                // to whole ticks.
                testSetResult.TimePerRunAverage = new TimeSpan((long)results.Select(tr => tr.TimeTotal.Ticks).Average());
                testSetResult.TotalTime = new TimeSpan(results.Select(tr => tr.TimeTotal.Ticks).Sum());

                testSetResult.TestResults = results;

                logger.LogResult(testSetResult);
                AddResult?.Invoke(this, testSetResult);
            }
            UpdateStatus?.Invoke(this, new StringEventArgs("Test completed"));
        }
    }
}
