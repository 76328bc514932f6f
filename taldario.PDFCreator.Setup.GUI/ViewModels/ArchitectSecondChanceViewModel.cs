using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.UI.Presentation.Helper.Translation;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    /// <summary>
    /// Offers PDF Architect once more to a user who declined it; the translations and the
    /// installer tool are handed in.
    /// </summary>
    public class ArchitectSecondChanceViewModel
    {
        protected readonly ITranslationUpdater TranslationUpdater;
        protected readonly IPdfArchitectTool PdfArchitectTool;

        public ArchitectSecondChanceViewModel(ITranslationUpdater translationUpdater, IPdfArchitectTool pdfArchitectTool)
        {
            TranslationUpdater = translationUpdater;
            PdfArchitectTool = pdfArchitectTool;
        }
    }
}
