/*
 * Turns job events into client notifications: each handler serializes the whole job to JSON with
 * Json.NET and passes it on through the request helper.
 */
using System;
using Newtonsoft.Json;
using taldario.PDFCreator.Conversion.Jobs.Jobs;
using taldario.PDFCreator.Core.Services.JobEvents;

namespace taldario.PDFCreatorServer.Service.CommunicationServer
{
    public class ServiceServerEventsHandler : IJobEventsHandler
    {
        private readonly ICommunicationRequestHelper _communicationRequester;

        public ServiceServerEventsHandler(ICommunicationRequestHelper communicationRequester)
        {
            _communicationRequester = communicationRequester;
        }

        public void HandleJobStarted(Job job, string currentThreadName)
        {
            var jobJson = JsonConvert.SerializeObject(job);
            // The current thread name is sent as the message alongside the job JSON.
            _communicationRequester.InformJobStarted(jobJson, currentThreadName);
        }

        public void HandleJobCompleted(Job job, TimeSpan duration)
        {
            var jobJson = JsonConvert.SerializeObject(job);
            // Here the job JSON itself is the message; the duration is not sent.
            _communicationRequester.InformJobEnd(jobJson);
        }

        public void HandleJobFailed(Job job, TimeSpan duration, FailureReason reason)
        {
            var jobJson = JsonConvert.SerializeObject(job);
            // Neither duration nor failure reason is sent; clients receive only the job JSON.
            _communicationRequester.InformJobFailed(jobJson);
        }
    }
}
