/*
 * Empty marker contract for building default settings.
 */
namespace taldario.PDFCreator.Core.SettingsManagement.DefaultSettings
{
    public interface IDefaultSettingsBuilder
    {
    }
}
