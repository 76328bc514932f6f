namespace taldario.PDFCreatorServer.Service.ServiceCore.DirectCommunication
{
    /// <summary>
    /// The hub's calls to a monitoring client; jobs travel as JSON.
    /// </summary>
    public interface IServerToClientLoginRequest
    {
        /// <summary>
        /// The JSON array of the jobs running when the client connected.
        /// </summary>
        void LoginData(string data);
    }

    public interface IServerToClientInformJobStartedRequest
    {
        void InformJobStarted(string jobJson, string message);
    }

    public interface IServerToClientInformJobEndRequest
    {
        void InformJobEnd(string jobJson);
    }

    public interface IServerToClientInformJobFailedRequest
    {
        void InformJobFailed(string jobJson);
    }

    public interface IAllServerToClientRequests : IServerToClientLoginRequest, IServerToClientInformJobStartedRequest, IServerToClientInformJobEndRequest, IServerToClientInformJobFailedRequest
    {
        void Disconnect();
    }

    /// <summary>
    /// The calls a monitoring client makes on the hub.
    /// </summary>
    public interface IClientToServerRequests
    {
        void RequestReloadSettings();
    }
}
