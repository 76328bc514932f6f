/*
 * Keeps the list of currently running jobs by following job events and hands that list out as a
 * JSON array. The started, completed and failed handlers and GenerateJobArrayAsJson can run on
 * different threads, so each one locks the same list.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using taldario.PDFCreator.Conversion.Jobs.Jobs;
using taldario.PDFCreator.Core.Services.JobEvents;

namespace taldario.PDFCreatorServer.Service.ServiceCore.Helper
{
    public interface IRunningJobsTracker
    {
        string GenerateJobArrayAsJson();
    }

    /// <summary>
    /// Follows the job events: a started job is running until it completes or fails.
    /// </summary>
    public class RunningJobsTracker : IRunningJobsTracker, IJobEventsHandler
    {
        private readonly List<Job> _runningJobs = new List<Job>();

        public string GenerateJobArrayAsJson()
        {
            lock (_runningJobs)
                return JsonConvert.SerializeObject(_runningJobs);
        }

        public void HandleJobStarted(Job job, string currentThreadName)
        {
            lock (_runningJobs)
                _runningJobs.Add(job);
        }

        public void HandleJobCompleted(Job job, TimeSpan duration)
        {
            // Remove takes out the first entry equal to the job; a job that was never added leaves
            // the list unchanged.
            lock (_runningJobs)
                _runningJobs.Remove(job);
        }

        public void HandleJobFailed(Job job, TimeSpan duration, FailureReason reason)
        {
            lock (_runningJobs)
                _runningJobs.Remove(job);
        }
    }
}
