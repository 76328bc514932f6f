/*
 * Runs a SignalR server on localhost and broadcasts job notifications to every connected client
 * through the hub context. Start hosts the web app on a background task that keeps the host open
 * until Stop sets the shared reset event. Stop first tells clients to disconnect, then releases
 * that wait so the host is disposed. The Inform methods push job events out through the same hub
 * context.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR;
using Microsoft.Owin.Hosting;
using NLog;
using taldario.PDFCreatorServer.Service.CommunicationServer.Hubs;
using taldario.PDFCreatorServer.Service.ServiceCore.DirectCommunication;
using taldario.PDFCreatorServer.Service.ServiceCore.SettingsHandling;

namespace taldario.PDFCreatorServer.Service.CommunicationServer
{
    public class CommunicationServerController : ICommunicationServerController, ICommunicationRequestHelper
    {
        private readonly IServerSettingsProvider _provider;

        private readonly IHubContext<IAllServerToClientRequests> _taldaRioServiceHubContext;
        /// <summary>
        /// Created unset and never reset, so after Stop any later Start disposes its new host as
        /// soon as it opens.
        /// </summary>
        private readonly ManualResetEvent _serviceStoppedResetEvent = new ManualResetEvent(false);

        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public CommunicationServerController(IServerSettingsProvider provider)
        {
            _provider = provider;
            // Taken from the global connection manager, so calls on it reach clients connected to
            // TaldaRioServiceHub in the hosted app.
            _taldaRioServiceHubContext = GlobalHost.ConnectionManager.GetHubContext<TaldaRioServiceHub, IAllServerToClientRequests>();
        }

        public void Stop()
        {
            _taldaRioServiceHubContext.Clients.All.Disconnect();
            _serviceStoppedResetEvent.Set();
        }

        public void Start()
        {
            // Start returns at once; this task blocks on the reset event for the host's lifetime,
            // and start failures are logged here, never thrown to the caller.
            Task.Run(() =>
            {
                var port = _provider.Settings.ServerAppSettings.ServiceIOPort;
                var url = $"http://localhost:{port}/";
                var startOptions = new StartOptions(url) { Port = port };
                try
                {
                    using (WebApp.Start<WebAppStartup>(startOptions))
                    {
                        Console.WriteLine(@"Server running on {0}", url);
                        _serviceStoppedResetEvent.WaitOne();
                    }
                }
                catch (Exception e)
                {
                    // Start errors are logged with the message of the exception they wrap, if any.
                    _logger.Warn("Could not start the live monitoring service:\n" + (e.InnerException ?? e).Message);
                }
            });
        }

        public void InformJobStarted(string jobJson, string message)
        {
            _taldaRioServiceHubContext.Clients.All.InformJobStarted(jobJson, message);
        }

        public void InformJobEnd(string message)
        {
            _taldaRioServiceHubContext.Clients.All.InformJobEnd(message);
        }

        public void InformJobFailed(string message)
        {
            _taldaRioServiceHubContext.Clients.All.InformJobFailed(message);
        }
    }
}
