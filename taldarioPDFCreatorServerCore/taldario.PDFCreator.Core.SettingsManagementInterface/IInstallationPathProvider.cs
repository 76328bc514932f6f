namespace taldario.PDFCreator.Core.SettingsManagementInterface
{
    public interface IInstallationPathProvider
    {
        /// <summary>
        /// The settings' key below HKEY_LOCAL_MACHINE.
        /// </summary>
        string SettingsRegistryPath { get; }
    }
}
