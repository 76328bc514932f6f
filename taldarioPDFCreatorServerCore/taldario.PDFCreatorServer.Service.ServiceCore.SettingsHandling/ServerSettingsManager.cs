using taldario.PDFCreatorServer.Service.Settings;

namespace taldario.PDFCreatorServer.Service.ServiceCore.SettingsHandling
{
    public interface IServerSettingsManager
    {
        ServerSettings Settings { get; }

        void LoadSettings();

        void SaveSettings(ServerSettings settings);
    }

    /// <summary>
    /// Holds the server's current settings; they are loaded when the manager is created and again
    /// on each LoadSettings.
    /// </summary>
    public class ServerSettingsManager : IServerSettingsManager
    {
        private readonly IServerSettingsLoader _loader;

        public ServerSettingsManager(IServerSettingsLoader loader)
        {
            _loader = loader;
            LoadSettings();
        }

        public ServerSettings Settings { get; private set; }

        public void LoadSettings()
        {
            Settings = _loader.LoadSettings();
        }

        public void SaveSettings(ServerSettings settings)
        {
            _loader.SaveSettingsInRegistry(settings);
            Settings = settings;
        }
    }
}
