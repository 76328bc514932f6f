// Stand-in for the hub API of the ASP.NET SignalR server (Microsoft.AspNet.SignalR), which no
// registry serves here: hubs, typed and dynamic hub contexts, GlobalHost. Only the members that the
// project calls are here; HubServer.cs serves them to the real SignalR .NET client.
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Hubs;

namespace Microsoft.AspNet.SignalR.Hubs
{
    [AttributeUsage(AttributeTargets.Class)]
    public class HubNameAttribute : Attribute
    {
        public HubNameAttribute(string hubName)
        {
            HubName = hubName;
        }

        public string HubName { get; }
    }

    public interface IHubConnectionContext<out T>
    {
        T All { get; }
    }

    public interface IHubCallerConnectionContext<out T> : IHubConnectionContext<T>
    {
        T Caller { get; }
    }
}

namespace Microsoft.AspNet.SignalR
{
    public interface IHubContext
    {
        IHubConnectionContext<dynamic> Clients { get; }
    }

    public interface IHubContext<out T>
    {
        IHubConnectionContext<T> Clients { get; }
    }

    internal interface IHubInstance
    {
        void Initialize(string hubName, string connectionId);

        Task OnConnected();
    }

    public abstract class Hub<T> : IHubInstance where T : class
    {
        public IHubCallerConnectionContext<T> Clients { get; set; }

        void IHubInstance.Initialize(string hubName, string connectionId)
        {
            Clients = new HubConnectionContext<T>(hubName, connectionId);
        }

        public virtual Task OnConnected()
        {
            return Task.FromResult(0);
        }
    }

    public static class GlobalHost
    {
        public static ConnectionManager ConnectionManager { get; } = new ConnectionManager();

        public static DependencyResolver DependencyResolver { get; } = new DependencyResolver();
    }

    public class ConnectionManager
    {
        public IHubContext<TClient> GetHubContext<THub, TClient>() where TClient : class
        {
            return new HubContext<TClient>(HubServer.HubNameOf(typeof(THub)));
        }
    }

    /// <summary>
    /// Creates hubs: through the factory registered for the hub's type, else its parameterless
    /// constructor.
    /// </summary>
    public class DependencyResolver
    {
        private readonly ConcurrentDictionary<Type, Func<object>> _factories = new ConcurrentDictionary<Type, Func<object>>();

        public void Register(Type serviceType, Func<object> activator)
        {
            _factories[serviceType] = activator;
        }

        public object GetService(Type serviceType)
        {
            return _factories.TryGetValue(serviceType, out var activator) ? activator() : Activator.CreateInstance(serviceType);
        }
    }

    internal class HubContext<T> : IHubContext<T> where T : class
    {
        public HubContext(string hubName)
        {
            Clients = new HubConnectionContext<T>(hubName, null);
        }

        public IHubConnectionContext<T> Clients { get; }
    }
}
