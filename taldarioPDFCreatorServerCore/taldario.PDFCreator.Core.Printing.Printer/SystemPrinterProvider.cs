// Registered in the container only; nothing in this project calls their members.
namespace taldario.PDFCreator.Core.Printing.Printer
{
    public interface ISystemPrinterProvider
    {
    }

    public class SystemPrinterProvider : ISystemPrinterProvider
    {
    }
}
