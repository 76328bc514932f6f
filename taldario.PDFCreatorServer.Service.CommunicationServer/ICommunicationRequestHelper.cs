/*
 * Sends job start, end and failure notices to connected clients as strings.
 */
namespace taldario.PDFCreatorServer.Service.CommunicationServer
{
    public interface ICommunicationRequestHelper
    {
        void InformJobStarted(string jobJson, string message);

        void InformJobEnd(string message);

        void InformJobFailed(string message);
    }
}
