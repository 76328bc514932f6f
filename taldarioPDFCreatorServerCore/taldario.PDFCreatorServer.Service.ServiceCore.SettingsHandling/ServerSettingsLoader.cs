/*
 * Moves ServerSettings between the registry and a Data store. Loading reads the registry key into
 * an empty Data and lets the settings parse it. Saving lets the settings fill an empty Data and
 * writes that out.
 */
using Microsoft.Win32;
using taldario.DataStorage;
using taldario.DataStorage.Storage;
using taldario.PDFCreator.Core.SettingsManagementInterface;
using taldario.PDFCreatorServer.Service.Settings;

namespace taldario.PDFCreatorServer.Service.ServiceCore.SettingsHandling
{
    public interface IServerSettingsLoader
    {
        ServerSettings LoadSettings();

        void SaveSettingsInRegistry(ServerSettings settings);
    }

    /// <summary>
    /// Keeps the server settings below HKEY_LOCAL_MACHINE at the settings registry path; with
    /// nothing stored there, LoadSettings gives the defaults.
    /// </summary>
    public class ServerSettingsLoader : IServerSettingsLoader
    {
        private readonly IInstallationPathProvider _installationPathProvider;

        public ServerSettingsLoader(IInstallationPathProvider installationPathProvider)
        {
            _installationPathProvider = installationPathProvider;
        }

        private IStorage BuildStorage()
        {
            // Built anew for each load or save, so the registry path is read from the installation
            // path provider at every call.
            return new RegistryStorage(Registry.LocalMachine, _installationPathProvider.SettingsRegistryPath);
        }

        public ServerSettings LoadSettings()
        {
            var data = Data.CreateDataStorage();
            BuildStorage().ReadData(data);
            var settings = new ServerSettings();
            settings.ReadValues(data);
            return settings;
        }

        public void SaveSettingsInRegistry(ServerSettings settings)
        {
            var data = Data.CreateDataStorage();
            // The empty prefix keys the values from the top of the settings key, which matches
            // LoadSettings, where ReadValues uses its default empty path.
            settings.StoreValues(data, "");
            BuildStorage().WriteData(data);
        }
    }
}
