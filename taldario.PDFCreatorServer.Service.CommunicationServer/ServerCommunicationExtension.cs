using Microsoft.AspNet.SignalR;

namespace taldario.PDFCreatorServer.Service.CommunicationServer
{
    /// <summary>
    /// Broadcast helpers for the untyped hub context; calls resolve dynamically, so a misspelled
    /// method fails only at the client.
    /// </summary>
    public static class ServerCommunicationExtension
    {
        /// <summary>
        ///     Stops the service.
        /// </summary>
        /// <param name="context">The context.</param>
        public static void StopService(this IHubContext context)
        {
            context.Clients.All.Stop();
        }

        /// <summary>
        ///     Informs the job started.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="jobJson">The job json.</param>
        /// <param name="message">The message.</param>
        public static void InformJobStarted(this IHubContext context, string jobJson, string message)
        {
            context.Clients.All.InformJobStarted(jobJson, message);
        }
    }
}
