/*
 * Declares the server's IDefaultSettingsBuilder, a class with no members of its own.
 */
using taldario.PDFCreator.Core.SettingsManagement.DefaultSettings;

namespace taldario.PDFCreatorServer.Service.ServiceCore.SettingsHandling
{
    public class ServerDefaultSettingsBuilder : IDefaultSettingsBuilder
    {
    }
}
