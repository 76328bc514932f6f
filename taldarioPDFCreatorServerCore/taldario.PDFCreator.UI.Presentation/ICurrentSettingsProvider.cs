/*
 * Declares two memberless interfaces, both implemented by ServerCurrentSettingsProvider.
 */
namespace taldario.PDFCreator.UI.Presentation
{
    public interface ICurrentSettingsProvider
    {
    }

    public interface ISelectedProfileProvider
    {
    }
}
