/*
 * Starts and stops the communication server that clients connect to.
 */
namespace taldario.PDFCreatorServer.Service.CommunicationServer
{
    public interface ICommunicationServerController
    {
        void Stop();

        void Start();
    }
}
