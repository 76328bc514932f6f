using System.Collections.Generic;
using Newtonsoft.Json;
using taldario.PDFCreator.Conversion.Jobs.Jobs;
using taldario.PDFCreatorServer.Service.ServiceCore.EventHandling;

namespace CommunicationClient.ServerToClient
{
    public partial class LoginRequestHandler
    {
        /// <summary>
        /// The jobs that ran when the client connected arrive as one JSON array and are passed on
        /// together as started jobs.
        /// </summary>
        public void LoginData(string data)
        {
            var jobs = JsonConvert.DeserializeObject<List<Job>>(data) ?? new List<Job>();
            _events.RaiseJobStarted(new InformJobArgs(jobs));
        }
    }
}
