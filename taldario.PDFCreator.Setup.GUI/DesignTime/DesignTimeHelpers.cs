/*
 * Two memberless classes that implement ITranslationUpdater and IPdfArchitectTool, so both
 * interfaces can be supplied without real behavior.
 */
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.UI.Presentation.Helper.Translation;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    internal class DesignTimeTranslationUpdater : ITranslationUpdater
    {
    }

    internal class DesignTimePdfArchitectTool : IPdfArchitectTool
    {
    }
}
