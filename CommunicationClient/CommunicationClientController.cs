/*
 * Keeps a SignalR connection to a hub on localhost in step with the running state of a local
 * service. A status change on the service starts or stops the connection. Connecting builds a
 * fresh HubConnection and hub proxy, and each injected handler binds its server messages to that
 * proxy before the connection starts. Connect and StopListening pass their work through
 * RunSynchronized on a one-slot semaphore. A connection error stops the client and, while the
 * service still runs, starts a timed retry loop. Each change of IsConnected is reported through
 * the shared client events object.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CommunicationClient.ServerToClient;
using Microsoft.AspNet.SignalR.Client;
using NLog;
using taldario.PDFCreator.UI.Presentation;
using taldario.PDFCreator.Utilities;
using taldario.PDFCreatorServer.Service.ServiceCore.EventHandling;
using taldario.PDFCreatorServer.Service.Settings;
using taldario.PDFCreatorServer.UI.Presentation.Helper;

namespace CommunicationClient
{
    public class CommunicationClientController : ICommunicationClientController
    {
        /// <summary>
        /// Name of the hub proxy, also used as the key for that proxy in _proxies.
        /// </summary>
        private const string HubName = "taldarioServiceHub";
        private readonly IEnumerable<IServerToClientHandler> _handlers;
        private readonly ICurrentSettings<ServerAppSettings> _settingsProvider;
        private readonly IServiceClientEvents _serviceClientEvents;

        /// <summary>
        /// Replaced by a new dictionary in each SetupHubs call; until the first connection attempt
        /// it is empty, so reload requests find no proxy and do nothing.
        /// </summary>
        private Dictionary<string, IHubProxy> _proxies = new Dictionary<string, IHubProxy>();

        /// <summary>
        /// A single slot, so connect and stop work passed through RunSynchronized cannot run at the
        /// same time.
        /// </summary>
        private readonly SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1);
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private HubConnection _hubConnection;
        private bool _isConnected;
        private IPdfCreatorService ServiceController { get; set; }
        /// <summary>
        /// Keeps a second reconnect loop from starting while one is running; it is set and cleared
        /// only in HubConnectionOnErrorAsync.
        /// </summary>
        private bool _isReconnecting;

        public CommunicationClientController(IEnumerable<IServerToClientHandler> handlers, IPdfCreatorService serviceController, ICurrentSettings<ServerAppSettings> settingsProvider, IServiceClientEvents serviceClientEvents)
        {
            _handlers = handlers;
            _settingsProvider = settingsProvider;
            _serviceClientEvents = serviceClientEvents;
            // With a null service controller there is no status subscription and ServiceController
            // stays null.
            SetupServiceController(serviceController);
            SetupRequests(serviceClientEvents);
        }

        private void SetupRequests(IServiceClientEvents serviceClientEvents)
        {
            // Forwards a reload-settings request from the client events to the hub, using the
            // proxy from the latest SetupHubs call; exceptions from Invoke are swallowed here.
            serviceClientEvents.RequestReloadSettings += delegate(object sender, EventArgs args)
            {
                try
                {
                    if (_proxies.TryGetValue(HubName, out var proxy))
                        proxy.Invoke("RequestReloadSettings");
                }
                catch
                {
                }
            };
        }

        private void SetupServiceController(IPdfCreatorService serviceController)
        {
            if (serviceController == null)
                return;

            ServiceController = serviceController;

            // The async lambda is an async void handler, so whoever raises StatusChanged does not
            // wait for the start or stop to finish.
            ServiceController.StatusChanged += async (sender, args) => await ServiceController_StatusChanged(sender, args);
            IsConnected = false;
        }

        /// <summary>
        /// Both checks run in turn, so after a successful Start with the service still running the
        /// second branch is skipped.
        /// </summary>
        private async Task ServiceController_StatusChanged(object sender, ServiceStatusChangedEventArgs e)
        {
            if (!IsConnected && ServiceController.IsRunning())
                await Start();

            if (IsConnected && !ServiceController.IsRunning())
                await Stop();
        }

        private async Task StartListening()
        {
            if (IsConnected)
                return;

            await Connect();
        }

        /// <summary>
        /// ServiceStopped is raised even when no connection was open.
        /// </summary>
        public async Task Stop()
        {
            if (IsConnected)
                await StopListening();

            _serviceClientEvents.RaiseServiceStopped();
        }

        /// <summary>
        /// ServiceStarted is raised once the connect attempt has finished, whether it succeeded or
        /// not, because StartListening discards Connect's result.
        /// </summary>
        public async Task Start()
        {
            await StartListening();
            _serviceClientEvents.RaiseServiceStarted();
        }

        private async Task StopListening()
        {
            // Running under the semaphore keeps a stop from overlapping Connect's hub setup and
            // start.
            await _semaphoreSlim.RunSynchronized(() =>
            {
                try
                {
                    if (!IsConnected)
                        return;

                    if (IsConnected)
                    {
                        _hubConnection.Stop();
                        IsConnected = false;
                    }
                }
                catch (Exception e)
                {
                    _logger.Warn("Error while stopping connection to service:" + e.Message);
                }
            });
        }

        private void SetupHubs()
        {
            // Any previous connection is disposed before being replaced, so each connect attempt
            // starts with a new connection and a new proxy.
            _hubConnection?.Dispose();
            _hubConnection = new HubConnection($@"http://localhost:{_settingsProvider.Settings.ServiceIOPort}/");
            _hubConnection.Error += async e => await HubConnectionOnErrorAsync(e);
            _proxies = new Dictionary<string, IHubProxy>();
            var proxy = _hubConnection.CreateHubProxy(HubName);
            // SignalR needs hub proxies and their message bindings set up before the connection
            // starts, which is why Connect calls SetupHubs before Start.
            foreach (var serverToClientHandler in _handlers)
                serverToClientHandler.RegisterActionToProxy(proxy);
            _proxies.Add(HubName, proxy);
        }

        private async Task<bool> Connect()
        {
            // This returns true when already connected or when the service is not running, so
            // ReconnectAsync counts either case as success and stops retrying.
            if (IsConnected || !ServiceController.IsRunning())
                return true;

            return await _semaphoreSlim.RunSynchronized(async () =>
            {
                try
                {
                    // This is checked again inside the semaphore because another caller may have
                    // connected while this one waited.
                    if (IsConnected)
                        return true;

                    SetupHubs();
                    await _hubConnection.Start();
                    IsConnected = true;
                    _logger.Log(LogLevel.Info, "------- Connected to Hub ----------");
                    
                    return true;
                }
                catch (Exception e)
                {
                    // Not awaited: this runs inside the semaphore, and the reconnect loop that the
                    // error handling starts calls Connect, which must find the semaphore free.
                    _ = HubConnectionOnErrorAsync(e);
                    _logger.Warn("Error during connection to service: " + e.Message);
                    return false;
                }
            });
        }

        /// <summary>
        /// Makes up to 10 tries and waits one minute before each one, so it gives up after about
        /// ten minutes. A try that returns true, including one where the service has stopped, ends
        /// the loop.
        /// </summary>
        private async Task ReconnectAsync()
        {
            var reconnectCounter = 0;
            while (reconnectCounter < 10)
            {
                await Task.Delay(TimeSpan.FromMinutes(1));

                if (await Connect())
                    break;

                reconnectCounter++;
            }
        }

        /// <summary>
        /// Called from the connection's Error event and after a failed Connect. It first stops the
        /// client, which raises ServiceStopped, and then retries only if the service runs and no
        /// loop is active.
        /// </summary>
        private async Task HubConnectionOnErrorAsync(Exception error)
        {
            await Stop();
            try
            {
                if (ServiceController.IsRunning() && !_isReconnecting)
                {
                    _isReconnecting = true;
                    await ReconnectAsync();
                    _isReconnecting = false;
                }
            }
            catch (Exception e)
            {
                _logger.Warn("Error during reconnection to service: " + e.Message);
            }
        }
        
        public bool IsConnected
        {
            get { return _isConnected; }
            // ConnectionChanged is raised only when the value actually changes, so assigning the
            // same value again raises nothing.
            set
            {
                if (_isConnected == value)
                    return;
                
                _isConnected = value;
                _serviceClientEvents.RaiseConnectionChanged(value);
            }
        }
    }
}
