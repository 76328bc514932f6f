/*
 * Contract for starting, stopping and checking the hub connection.
 */
using System.Threading.Tasks;

namespace CommunicationClient
{
    public interface ICommunicationClientController
    {
        Task Start();
        Task Stop();
        bool IsConnected { get; set; }
    }
}
