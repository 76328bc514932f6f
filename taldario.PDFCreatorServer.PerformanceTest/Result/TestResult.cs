/*
 * Holds the outcome of one test run: its total duration and whole milliseconds per job, both fixed
 * at construction.
 */
using System;

namespace taldario.PDFCreatorServer.PerformanceTest.Result
{
    /// <summary>
    /// The timing of one run.
    /// </summary>
    public class TestResult
    {
        public TestResult(TimeSpan timeTotal, int msPerJob)
        {
            TimeTotal = timeTotal;
            MsPerJob = msPerJob;
        }

        public TimeSpan TimeTotal { get; }

        public int MsPerJob { get; }
    }
}
