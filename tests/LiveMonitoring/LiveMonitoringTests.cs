/*
 * Exercises the live link between the service's communication server and a monitoring client over
 * a real loopback port. Each end-to-end test picks a free port and stores it in the one settings
 * object that both the hub side and the client read. It starts the server and waits until a TCP
 * connect succeeds before the client runs. Client events are recorded as strings in a blocking
 * collection, so the test thread can wait for them in order with a timeout. Smaller tests check
 * the tracker's JSON list and a handler's treatment of a null payload without any network.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CommunicationClient;
using CommunicationClient.ServerToClient;
using Microsoft.AspNet.SignalR;
using Newtonsoft.Json;
using ServiceStandIn;
using taldario.PDFCreator.Conversion.Jobs.JobInfo;
using taldario.PDFCreator.Conversion.Jobs.Jobs;
using taldario.PDFCreator.Core.Services.JobEvents;
using taldario.PDFCreatorServer.Service.CommunicationServer;
using taldario.PDFCreatorServer.Service.CommunicationServer.Hubs;
using taldario.PDFCreatorServer.Service.ServiceCore.EventHandling;
using taldario.PDFCreatorServer.Service.ServiceCore.Helper;
using taldario.PDFCreatorServer.Service.ServiceCore.SettingsHandling;
using taldario.PDFCreatorServer.Service.Settings;
using taldario.PDFCreatorServer.UI.Presentation.Settings;
using Xunit;

namespace Tests.LiveMonitoring
{
    public class LiveMonitoringTests
    {
        /// <summary>
        /// Only the title is set because titles are all the tests use to tell jobs apart, both in
        /// event strings and in the tracker's JSON.
        /// </summary>
        private static Job NewJob(string title) => new Job(new JobInfo { Title = title });

        [Fact]
        public void JobEventsAndReloadRequestsTravelBetweenHubAndClient()
        {
            var port = FreePort();
            var settingsManager = new CountingSettingsManager();
            // Server and client both find the port through this settings manager, which is why the
            // client reaches this server without any address being passed to it.
            settingsManager.Settings.ServerAppSettings.ServiceIOPort = port;
            var settingsProvider = new ServerSettingsProvider(settingsManager);
            var tracker = new RunningJobsTracker();
            // The hub is created through SignalR's global dependency resolver, so this
            // registration comes before Start; every hub instance gets this test's tracker and
            // counting manager, which lets the test see the earlier job and the reload request.
            GlobalHost.DependencyResolver.Register(typeof(TaldaRioServiceHub), () => new TaldaRioServiceHub(tracker, settingsManager));
            var server = new CommunicationServerController(settingsProvider);
            // Each job event below goes first to the tracker and then to the handler built on the
            // server, in this array order.
            var jobEventsHandlers = new IJobEventsHandler[] { tracker, new ServiceServerEventsHandler(server) };
            // Started before any client exists, so hearing "Started Before" later shows that a
            // connecting client is told of jobs already running.
            tracker.HandleJobStarted(NewJob("Before"), "Thread0");
            server.Start();
            // Without this wait the client's first connect could run before the server accepts
            // connections.
            WaitUntilListening(port);

            var heard = new BlockingCollection<string>();
            var events = new ServiceClientEvents();
            events.ConnectionChanged += (s, connected) => heard.Add("Connected " + connected);
            events.ServiceStopped += (s, e) => heard.Add("Stopped");
            // JobStarted may carry several jobs, so their titles are joined with commas; the
            // finished and failed handlers use Single, which throws unless the event carries
            // exactly one job.
            events.JobStarted += (s, e) => heard.Add("Started " + string.Join(",", e.Jobs.Select(j => j.JobInfo.Title)));
            events.JobFinished += (s, e) => heard.Add("Finished " + e.Jobs.Single().JobInfo.Title);
            events.JobFailed += (s, e) => heard.Add("Failed " + e.Jobs.Single().JobInfo.Title);
            // The list stays mutable because the disconnect handler needs the client, and the
            // client needs this list.
            var handlers = new List<IServerToClientHandler> { new LoginRequestHandler(events), new InformJobStartedRequestHandler(events), new InformJobEndRequestHandler(events), new InformJobFailedRequestHandler(events) };
            var service = new PdfCreatorServiceStandIn();
            var client = new CommunicationClientController(handlers, service, new ServerCurrentSettings<ServerAppSettings>(s => s.ServerAppSettings, new ServerCurrentSettingsProvider(settingsProvider)), events);
            // Added only after the client exists, since this handler takes the client itself.
            handlers.Add(new DisconnectRequestHandler(client));

            service.Start();
            // The login's job report and the connection event may arrive in either order, so both
            // are sorted descending before comparing: "Started Before" sorts above "Connected
            // True".
            Assert.Equal(new[] { "Started Before", "Connected True" }, Take(heard, 2).OrderByDescending(e => e));

            var done = NewJob("Done");
            var broken = NewJob("Broken");
            // The tracker receives all four events before the server handler receives any of them.
            foreach (var handler in jobEventsHandlers)
            {
                handler.HandleJobStarted(done, "Thread1");
                handler.HandleJobCompleted(done, TimeSpan.FromSeconds(1));
                handler.HandleJobStarted(broken, "Thread2");
                handler.HandleJobFailed(broken, TimeSpan.FromSeconds(1), FailureReason.Error);
            }
            // Unlike the connect pair, these four must arrive in exactly the order they were sent.
            Assert.Equal(new[] { "Started Done", "Finished Done", "Started Broken", "Failed Broken" }, Take(heard, 4));

            // The reload goes from client to hub; LoadSettings on the counting manager releases
            // its semaphore, which is what the ten-second wait observes.
            events.RaiseRequestReloadSettings();
            Assert.True(settingsManager.Reloaded.Wait(TimeSpan.FromSeconds(10)));

            server.Stop();
            // Stopping the server must first surface as a lost connection and only then as a
            // stopped service.
            Assert.Equal(new[] { "Connected False", "Stopped" }, Take(heard, 2));
            Assert.False(client.IsConnected);
        }

        [Fact]
        public void AFailedConnectReturnsAndLeavesTheClientFreeToConnectLater()
        {
            var port = FreePort();
            var settingsManager = new CountingSettingsManager();
            settingsManager.Settings.ServerAppSettings.ServiceIOPort = port;
            var settingsProvider = new ServerSettingsProvider(settingsManager);
            var heard = new BlockingCollection<string>();
            var events = new ServiceClientEvents();
            events.ConnectionChanged += (s, connected) => heard.Add("Connected " + connected);
            events.ServiceStarted += (s, e) => heard.Add("Started");
            events.ServiceStopped += (s, e) => heard.Add("Stopped");
            var service = new PdfCreatorServiceStandIn();
            var client = new CommunicationClientController(new List<IServerToClientHandler>(), service, new ServerCurrentSettings<ServerAppSettings>(s => s.ServerAppSettings, new ServerCurrentSettingsProvider(settingsProvider)), events);

            // Nothing listens yet, so the connect fails and the reconnect loop waits for its next try.
            service.Start();
            // No connection was made, so no "Connected" string may come before these two.
            Assert.Equal(new[] { "Stopped", "Started" }, Take(heard, 2));

            // The hub is registered only now, after the client has failed once; a fresh tracker
            // suffices because no jobs are checked in this test.
            GlobalHost.DependencyResolver.Register(typeof(TaldaRioServiceHub), () => new TaldaRioServiceHub(new RunningJobsTracker(), settingsManager));
            var server = new CommunicationServerController(settingsProvider);
            server.Start();
            WaitUntilListening(port);
            try
            {
                // Start returns a task; finishing within ten seconds and then reporting
                // IsConnected shows the earlier failure did not block a later connect.
                Assert.True(client.Start().Wait(TimeSpan.FromSeconds(10)));
                Assert.True(client.IsConnected);
            }
            finally
            {
                // Stopped in finally so that a failed assertion still releases the port.
                server.Stop();
            }
        }

        /// <summary>
        /// Collects up to count items, waiting up to 30 seconds for each; on a timeout it returns
        /// what it has, so a missing event fails the assertion as a shorter array instead of
        /// hanging.
        /// </summary>
        private static string[] Take(BlockingCollection<string> heard, int count)
        {
            var taken = new List<string>();
            while (taken.Count < count && heard.TryTake(out var item, TimeSpan.FromSeconds(30)))
                taken.Add(item);
            return taken.ToArray();
        }

        /// <summary>
        /// Binding to port 0 lets the OS choose an unused loopback port; the listener is closed at
        /// once so the server can bind the same number.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Tries up to 100 times, 100 ms apart, so about ten seconds; it returns on the first
        /// successful connect and returns silently after the last try, leaving later steps to fail.
        /// </summary>
        private static void WaitUntilListening(int port)
        {
            for (var i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                        return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Settings is one in-memory object shared by server and client, saving does nothing, and
        /// each LoadSettings call adds one to the semaphore so the test can wait for a reload.
        /// </summary>
        private class CountingSettingsManager : IServerSettingsManager
        {
            public readonly SemaphoreSlim Reloaded = new SemaphoreSlim(0);

            public ServerSettings Settings { get; } = new ServerSettings();

            public void LoadSettings() => Reloaded.Release();

            public void SaveSettings(ServerSettings settings)
            {
            }
        }

        [Fact]
        public void RunningJobsTracker_ListsStartedJobsUntilTheyCompleteOrFail()
        {
            var tracker = new RunningJobsTracker();
            var first = NewJob("First");
            var second = NewJob("Second");
            tracker.HandleJobStarted(first, "Thread1");
            tracker.HandleJobStarted(second, "Thread2");
            // The tracker's JSON list is expected in the order the jobs were started.
            Assert.Equal(new[] { "First", "Second" }, Titles(tracker));

            tracker.HandleJobCompleted(first, TimeSpan.Zero);
            Assert.Equal(new[] { "Second" }, Titles(tracker));
            tracker.HandleJobFailed(second, TimeSpan.Zero, FailureReason.Error);
            // Completion and failure both remove a job, and with none left the tracker serializes
            // an empty JSON array.
            Assert.Equal("[]", tracker.GenerateJobArrayAsJson());
        }

        private static IEnumerable<string> Titles(RunningJobsTracker tracker)
        {
            // Reads the tracker only through its JSON output and keeps the titles.
            return JsonConvert.DeserializeObject<List<Job>>(tracker.GenerateJobArrayAsJson()).Select(j => j.JobInfo.Title);
        }

        [Fact]
        public void AMessageWithANullPayloadStillRaisesItsEvent()
        {
            var events = new ServiceClientEvents();
            InformJobArgs failed = null;
            events.JobFailed += (s, e) => failed = e;

            // The payload is the JSON text null; JobFailed must still be raised, with a job list
            // holding one null entry.
            new InformJobFailedRequestHandler(events).InformJobFailed("null");

            Assert.Null(Assert.Single(failed.Jobs));
        }
    }
}
