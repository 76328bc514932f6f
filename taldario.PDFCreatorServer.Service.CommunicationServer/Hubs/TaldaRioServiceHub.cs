/*
 * Acts as the SignalR hub that clients connect to: it lets them ask for settings to be reloaded,
 * and on each new connection sends that client the currently running jobs as JSON before any later
 * job broadcasts.
 */
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using taldario.PDFCreatorServer.Service.ServiceCore.DirectCommunication;
using taldario.PDFCreatorServer.Service.ServiceCore.Helper;
using taldario.PDFCreatorServer.Service.ServiceCore.SettingsHandling;

namespace taldario.PDFCreatorServer.Service.CommunicationServer.Hubs
{
    /// <summary>
    /// Clients address the hub by this name, not by the class name.
    /// </summary>
    [HubName("taldarioServiceHub")]
    public class TaldaRioServiceHub : Hub<IAllServerToClientRequests>, IClientToServerRequests
    {
        private readonly IRunningJobsTracker _runningJobTracker;
        private readonly IServerSettingsManager _settingsManager;

        public TaldaRioServiceHub(IRunningJobsTracker runningJobTracker, IServerSettingsManager settingsManager)
        {
            _runningJobTracker = runningJobTracker;
            _settingsManager = settingsManager;
        }

        public void RequestReloadSettings()
        {
            _settingsManager.LoadSettings();
        }

        public override Task OnConnected()
        {
            var runningJobJsonArray = _runningJobTracker.GenerateJobArrayAsJson();
            Clients.Caller.LoginData(runningJobJsonArray);
            return base.OnConnected();
        }
    }
}
