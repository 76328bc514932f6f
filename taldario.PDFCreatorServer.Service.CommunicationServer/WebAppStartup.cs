/*
 * Configures the self-hosted app by mapping SignalR at its default path.
 */
using Owin;

namespace taldario.PDFCreatorServer.Service.CommunicationServer
{
    public class WebAppStartup
    {
        public void Configuration(IAppBuilder appBuilder)
        {
            appBuilder.MapSignalR();
        }
    }
}
