/*
 * Declares ITranslationUpdater and its implementing class, both without members.
 */
namespace taldario.PDFCreator.UI.Presentation.Helper.Translation
{
    public interface ITranslationUpdater
    {
    }

    public class TranslationUpdater : ITranslationUpdater
    {
    }
}
