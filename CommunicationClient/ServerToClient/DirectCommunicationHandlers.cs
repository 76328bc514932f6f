/*
 * Handlers that bind named hub messages on a proxy to client-side actions. Each job message
 * carries one job as JSON. The handler deserializes it, wraps it in a one-element list and raises
 * the matching job event on the shared client events. The disconnect message stops the controller
 * instead.
 */
using System.Collections.Generic;
using Microsoft.AspNet.SignalR.Client;
using Newtonsoft.Json;
using taldario.PDFCreator.Conversion.Jobs.Jobs;
using taldario.PDFCreatorServer.Service.ServiceCore.DirectCommunication;
using taldario.PDFCreatorServer.Service.ServiceCore.EventHandling;

namespace CommunicationClient.ServerToClient
{
    public partial class LoginRequestHandler : IServerToClientHandler, IServerToClientLoginRequest
    {
        private readonly IServiceClientEvents _events;

        public LoginRequestHandler(IServiceClientEvents events)
        {
            _events = events;
        }

        public void RegisterActionToProxy(IHubProxy proxy)
        {
            // The "LoginData" message carries one string, which is passed to LoginData.
            proxy.On<string>("LoginData", data => LoginData(data));
        }
    }

    public class DisconnectRequestHandler : IServerToClientHandler
    {
        private readonly ICommunicationClientController _controller;

        public DisconnectRequestHandler(ICommunicationClientController controller)
        {
            _controller = controller;
        }

        public void RegisterActionToProxy(IHubProxy proxy)
        {
            // A server "Disconnect" stops the controller, which also raises ServiceStopped on the
            // client events.
            proxy.On("Disconnect", () => Disconnect());
        }

        public void Disconnect()
        {
            _controller.Stop();
        }
    }

    public class InformJobFailedRequestHandler : IServerToClientHandler, IServerToClientInformJobFailedRequest
    {
        private readonly IServiceClientEvents _events;

        public InformJobFailedRequestHandler(IServiceClientEvents events)
        {
            _events = events;
        }

        public void RegisterActionToProxy(IHubProxy proxy)
        {
            proxy.On<string>("InformJobFailed", x => InformJobFailed(x));
        }

        public void InformJobFailed(string jsonObject)
        {
            var job = JsonConvert.DeserializeObject<Job>(jsonObject);
            // The single job is placed in a list because InformJobArgs takes a list of jobs.
            _events.RaiseJobFailed(new InformJobArgs(new List<Job>(){job}));
        }
    }

    public class InformJobEndRequestHandler : IServerToClientHandler, IServerToClientInformJobEndRequest
    {
        private readonly IServiceClientEvents _events;

        public InformJobEndRequestHandler(IServiceClientEvents events)
        {
            _events = events;
        }

        public void RegisterActionToProxy(IHubProxy proxy)
        {
            proxy.On<string>("InformJobEnd", x => InformJobEnd(x));
        }

        public void InformJobEnd(string jsonObject)
        {
            var job = JsonConvert.DeserializeObject<Job>(jsonObject);
            // The single job is wrapped in a list, as in InformJobFailed, before the finished
            // event is raised.
            _events.RaiseJobFinished(new InformJobArgs(new List<Job>(){job}));
        }
    }

    public class InformJobStartedRequestHandler : IServerToClientHandler, IServerToClientInformJobStartedRequest
    {
        private readonly IServiceClientEvents _events;

        public InformJobStartedRequestHandler(IServiceClientEvents events)
        {
            _events = events;
        }

        public void RegisterActionToProxy(IHubProxy proxy)
        {
            // The server sends two strings, and the second one arrives as the message parameter.
            proxy.On<string, string>("InformJobStarted", (jobJson, threadName) => InformJobStarted(jobJson, threadName));
        }

        public void InformJobStarted(string jsonObject, string message)
        {
            // Only the first argument is deserialized into the job that goes into the started
            // event.
            var job = JsonConvert.DeserializeObject<Job>(jsonObject);
            _events.RaiseJobStarted(new InformJobArgs(new List<Job>(){job}));
        }
    }
}
