// Registered in the container; the jobs of this project call nothing of these.
namespace taldario.PDFCreator.Conversion.Processing.PdfProcessingInterface
{
    public interface IFontPathHelper
    {
    }

    public class FontPathHelper : IFontPathHelper
    {
    }
}
