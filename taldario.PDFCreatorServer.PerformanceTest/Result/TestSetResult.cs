/*
 * Carries the settings and aggregate timings of one test set, together with the results of its
 * individual runs; ResultLogger writes it out as a report, and ToString gives a one-line summary.
 */
using System;
using System.Collections.Generic;

namespace taldario.PDFCreatorServer.PerformanceTest.Result
{
    /// <summary>
    /// The runs of one preset and the figures taken over them.
    /// </summary>
    public class TestSetResult
    {
        public string Preset { get; set; }
        public string Document { get; set; }
        public bool CreateJobsFirst { get; set; }
        public int Runs { get; set; }
        public int NumberOfJobs { get; set; }
        public int NumberOfPrinters { get; set; }
        public int NumberOfThreadsInService { get; set; }
        public int MsPerJobMin { get; set; }
        public int MsPerJobMax { get; set; }
        public int MsPerJobAverage { get; set; }
        public double JobsPerSec { get; set; }
        public TimeSpan TimePerRunMin { get; set; }
        public TimeSpan TimePerRunMax { get; set; }
        public TimeSpan TimePerRunAverage { get; set; }
        public TimeSpan TotalTime { get; set; }
        /// <summary>
        /// Starts as an empty list, so a set with no runs logs no run lines; ResultLogger numbers
        /// the entries from 1 in list order.
        /// </summary>
        public List<TestResult> TestResults { get; set; } = new List<TestResult>();

        public override string ToString()
        {
            // JobsPerSec is formatted with the current culture here, unlike the report line
            // ResultLogger writes with the invariant culture.
            return $"{Preset}: {NumberOfJobs} jobs of {Document} on {NumberOfPrinters} printers, {NumberOfThreadsInService} threads, {Runs} runs: "
                   + $"{MsPerJobAverage} ms per job (min {MsPerJobMin}, max {MsPerJobMax}), {JobsPerSec} jobs/s, {TimePerRunAverage} per run";
        }
    }
}
