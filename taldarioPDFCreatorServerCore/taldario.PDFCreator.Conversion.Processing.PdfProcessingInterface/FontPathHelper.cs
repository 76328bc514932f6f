// Registered in the container only; nothing in this project calls their members.
namespace taldario.PDFCreator.Conversion.Processing.PdfProcessingInterface
{
    public interface IFontPathHelper
    {
    }

    public class FontPathHelper : IFontPathHelper
    {
    }
}
