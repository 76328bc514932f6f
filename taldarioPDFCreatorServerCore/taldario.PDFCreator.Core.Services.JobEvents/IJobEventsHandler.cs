/*
 * Callback contract for a job's start, completion and failure, with durations and a reason that
 * tells error, abort and timeout apart.
 */
using System;
using taldario.PDFCreator.Conversion.Jobs.Jobs;

namespace taldario.PDFCreator.Core.Services.JobEvents
{
    public interface IJobEventsHandler
    {
        void HandleJobStarted(Job job, string currentThreadName);

        void HandleJobCompleted(Job job, TimeSpan duration);

        void HandleJobFailed(Job job, TimeSpan duration, FailureReason reason);
    }

    public enum FailureReason
    {
        Error,
        Abort,
        Timeout
    }
}
