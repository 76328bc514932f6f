/*
 * Passes the current server settings on to the user interface, fetching them from
 * IServerSettingsProvider at each read rather than keeping its own copy.
 */
using taldario.PDFCreator.UI.Presentation;
using taldario.PDFCreatorServer.Service.ServiceCore.SettingsHandling;
using taldario.PDFCreatorServer.Service.Settings;

namespace taldario.PDFCreatorServer.UI.Presentation.Settings
{
    public class ServerCurrentSettingsProvider : ICurrentSettingsProvider, ISelectedProfileProvider
    {
        private readonly IServerSettingsProvider _settingsProvider;

        public ServerCurrentSettingsProvider(IServerSettingsProvider settingsProvider)
        {
            _settingsProvider = settingsProvider;
        }

        public ServerSettings Settings => _settingsProvider.Settings;
    }
}
