/*
 * Exposes one shared provider holding the server's settings key below HKEY_LOCAL_MACHINE. The
 * nested class is private, so this static property is its only instance.
 */
using taldario.PDFCreator.Core.SettingsManagementInterface;

namespace taldario.PDFCreator.Core.SettingsManagement.Helper
{
    public static class InstallationPathProviders
    {
        /// <summary>
        /// Created once and shared by every caller.
        /// </summary>
        public static IInstallationPathProvider PDFCreatorServerProvider { get; } = new InstallationPathProvider(@"SOFTWARE\taldario\PDFCreator Server\Settings");

        private class InstallationPathProvider : IInstallationPathProvider
        {
            public InstallationPathProvider(string settingsRegistryPath)
            {
                SettingsRegistryPath = settingsRegistryPath;
            }

            public string SettingsRegistryPath { get; }
        }
    }
}
