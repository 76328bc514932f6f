using taldario.PDFCreatorServer.Service.Settings;

namespace taldario.PDFCreatorServer.Service.ServiceCore.SettingsHandling
{
    public interface IServerSettingsProvider
    {
        ServerSettings Settings { get; }
    }

    /// <summary>
    /// Gives the manager's current settings at each read, so a reload is seen by every reader.
    /// </summary>
    public class ServerSettingsProvider : IServerSettingsProvider
    {
        private readonly IServerSettingsManager _manager;

        public ServerSettingsProvider(IServerSettingsManager manager)
        {
            _manager = manager;
        }

        public ServerSettings Settings => _manager.Settings;
    }
}
