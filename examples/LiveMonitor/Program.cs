using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CommunicationClient;
using CommunicationClient.ServerToClient;
using Microsoft.AspNet.SignalR;
using ServiceStandIn;
using taldario.PDFCreator.Conversion.Jobs.JobInfo;
using taldario.PDFCreator.Conversion.Jobs.Jobs;
using taldario.PDFCreator.Core.Services.JobEvents;
using taldario.PDFCreator.Core.SettingsManagement.Helper;
using taldario.PDFCreatorServer.Service.CommunicationServer;
using taldario.PDFCreatorServer.Service.CommunicationServer.Hubs;
using taldario.PDFCreatorServer.Service.ServiceCore.EventHandling;
using taldario.PDFCreatorServer.Service.ServiceCore.Helper;
using taldario.PDFCreatorServer.Service.ServiceCore.SettingsHandling;
using taldario.PDFCreatorServer.Service.Settings;
using taldario.PDFCreatorServer.UI.Presentation.Settings;

namespace LiveMonitor
{
    /// <summary>
    /// Plays the service and its monitor in one process: the service's hub reports the jobs given
    /// as arguments (document titles) to the monitor's client, which prints what it hears.
    /// </summary>
    internal class Program
    {
        private static void Main(string[] titles)
        {
            // The service's side.
            var settingsManager = new ServerSettingsManager(new ServerSettingsLoader(InstallationPathProviders.PDFCreatorServerProvider));
            var settingsProvider = new ServerSettingsProvider(settingsManager);
            var tracker = new RunningJobsTracker();
            var reportingSettingsManager = new ReportingSettingsManager(settingsManager);
            // Registered before the server starts, so every hub the resolver creates gets this
            // tracker and the reporting manager rather than being built through a parameterless
            // constructor.
            GlobalHost.DependencyResolver.Register(typeof(TaldaRioServiceHub), () => new TaldaRioServiceHub(tracker, reportingSettingsManager));
            var server = new CommunicationServerController(settingsProvider);
            // Each job event in the loop below goes to both of these, the tracker first.
            var jobEventsHandlers = new IJobEventsHandler[] { tracker, new ServiceServerEventsHandler(server) };
            server.Start();
            // The server starts on a worker thread; the client connects once the service runs.
            Thread.Sleep(1000);

            // The monitor's side.
            var events = new ServiceClientEvents();
            // Starts at zero and is released on each connect, so the wait below passes after the
            // first connection.
            var connected = new SemaphoreSlim(0);
            // Set when the client hears that the service stopped; the end of Main waits on it.
            var stopped = new ManualResetEventSlim();
            events.ServiceStarted += (s, e) => Console.WriteLine("Service started");
            events.ServiceStopped += (s, e) => { Console.WriteLine("Service stopped"); stopped.Set(); };
            events.ConnectionChanged += (s, isConnected) => { Console.WriteLine("Connected: " + isConnected); if (isConnected) connected.Release(); };
            events.JobStarted += (s, e) => Console.WriteLine("Job started: " + Titles(e));
            events.JobFinished += (s, e) => Console.WriteLine("Job finished: " + Titles(e));
            events.JobFailed += (s, e) => Console.WriteLine("Job failed: " + Titles(e));

            // LoginRequestHandler raises the jobs sent at login as JobStarted, so connecting also
            // prints a "Job started" line, which reads "(no running jobs)" when that list is
            // empty.
            var handlers = new List<IServerToClientHandler> { new LoginRequestHandler(events), new InformJobStartedRequestHandler(events), new InformJobEndRequestHandler(events), new InformJobFailedRequestHandler(events) };
            var service = new PdfCreatorServiceStandIn();
            var serverAppSettings = new ServerCurrentSettings<ServerAppSettings>(s => s.ServerAppSettings, new ServerCurrentSettingsProvider(settingsProvider));
            var client = new CommunicationClientController(handlers, service, serverAppSettings, events);
            // Added once the client exists, since this handler takes the client.
            handlers.Add(new DisconnectRequestHandler(client));

            service.Start();
            // If no connection comes within 30 seconds, the program exits with code 1 instead of
            // sending job events that nobody hears.
            if (!connected.Wait(TimeSpan.FromSeconds(30)))
            {
                Console.WriteLine("The client could not connect to the service's hub.");
                Environment.Exit(1);
            }

            // The last title's job fails and all earlier ones complete. With titles "a" and "b", a
            // starts and completes on "JobThread0", then b starts and fails with Error on
            // "JobThread1". With one title, that job fails, and with none the loop is skipped.
            for (var i = 0; i < titles.Length; i++)
            {
                var job = new Job(new JobInfo { Title = titles[i] });
                foreach (var handler in jobEventsHandlers)
                    handler.HandleJobStarted(job, "JobThread" + i);
                Thread.Sleep(200);
                foreach (var handler in jobEventsHandlers)
                {
                    if (i == titles.Length - 1)
                        handler.HandleJobFailed(job, TimeSpan.FromSeconds(1), FailureReason.Error);
                    else
                        handler.HandleJobCompleted(job, TimeSpan.FromSeconds(1));
                }
                Thread.Sleep(200);
            }

            // If the request reaches the hub and it reloads, ReportingSettingsManager prints its
            // line; the pause leaves time for that before the server stops.
            events.RaiseRequestReloadSettings();
            Thread.Sleep(500);

            server.Stop();
            // Waits up to 30 seconds for ServiceStopped, and Main returns either way.
            stopped.Wait(TimeSpan.FromSeconds(30));
        }

        /// <summary>
        /// Tells when the hub reloads the server settings.
        /// </summary>
        private class ReportingSettingsManager : IServerSettingsManager
        {
            /// <summary>
            /// Every member hands on to this manager, and only LoadSettings adds a console line.
            /// </summary>
            private readonly IServerSettingsManager _manager;

            public ReportingSettingsManager(IServerSettingsManager manager)
            {
                _manager = manager;
            }

            public ServerSettings Settings => _manager.Settings;

            public void LoadSettings()
            {
                // Printed before loading, so the line shows even if loading throws.
                Console.WriteLine("Server reloads its settings");
                _manager.LoadSettings();
            }

            public void SaveSettings(ServerSettings settings) => _manager.SaveSettings(settings);
        }

        private static string Titles(InformJobArgs args)
        {
            // Titles are joined in list order, so jobs "a" and "b" give "a, b"; a null job adds an
            // empty entry.
            return args.Jobs.Count == 0 ? "(no running jobs)" : string.Join(", ", args.Jobs.Select(job => job?.JobInfo.Title));
        }
    }
}
