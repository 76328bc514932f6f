// Registered in the container; the jobs of this project call nothing of these.
namespace taldario.PDFCreator.Core.Printing.Printer
{
    public interface ISystemPrinterProvider
    {
    }

    public class SystemPrinterProvider : ISystemPrinterProvider
    {
    }
}
