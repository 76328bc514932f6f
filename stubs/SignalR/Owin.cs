// Stand-in for the OWIN self-host (Owin, Microsoft.Owin.Hosting) and SignalR's MapSignalR, which no
// registry serves here: WebApp.Start runs the startup's Configuration and, when SignalR was mapped,
// serves the hubs over HTTP on the given URL (see HubServer.cs).
using System;
using System.Collections.Generic;
using Microsoft.AspNet.SignalR;
using Owin;

namespace Owin
{
    public interface IAppBuilder
    {
        IDictionary<string, object> Properties { get; }
    }

    public static class OwinExtensions
    {
        internal const string SignalRPathKey = "signalr.Path";

        public static IAppBuilder MapSignalR(this IAppBuilder builder)
        {
            builder.Properties[SignalRPathKey] = "signalr";
            return builder;
        }
    }
}

namespace Microsoft.Owin.Hosting
{
    public class StartOptions
    {
        public StartOptions(string url)
        {
            Urls.Add(url);
        }

        public IList<string> Urls { get; } = new List<string>();

        public int? Port { get; set; }
    }

    public static class WebApp
    {
        /// <summary>
        /// Hosts the application on the first URL until the result is disposed; a port in use
        /// throws here.
        /// </summary>
        public static IDisposable Start<TStartup>(StartOptions options)
        {
            var builder = new AppBuilder();
            var startup = Activator.CreateInstance<TStartup>();
            typeof(TStartup).GetMethod("Configuration", new[] { typeof(IAppBuilder) }).Invoke(startup, new object[] { builder });

            builder.Properties.TryGetValue(OwinExtensions.SignalRPathKey, out var path);
            return new HubServer(options.Urls[0], path as string);
        }

        private class AppBuilder : IAppBuilder
        {
            public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>();
        }
    }
}
