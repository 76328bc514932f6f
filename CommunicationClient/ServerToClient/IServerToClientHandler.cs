/*
 * Contract for classes that bind server-to-client hub messages to a proxy.
 */
using Microsoft.AspNet.SignalR.Client;

namespace CommunicationClient.ServerToClient
{
    public interface IServerToClientHandler
    {
        void RegisterActionToProxy(IHubProxy proxy);
    }
}
