using System.IO;
using taldario.PDFCreator.Core.Printing.Port;

namespace taldario.PDFCreatorServer.Service.ServiceCore.Wrapper
{
    public interface IServerFolderProvider
    {
        string SpoolFolder { get; }
    }

    /// <summary>
    /// The folder that the service takes print jobs from: the printer port's temp folder, or
    /// "PDFCreator Server\Spool" in the system temp folder when the port names none.
    /// </summary>
    public class ServerFolderProvider : IServerFolderProvider
    {
        private readonly IPrinterPortReader _printerPortReader;

        public ServerFolderProvider(IPrinterPortReader printerPortReader)
        {
            _printerPortReader = printerPortReader;
        }

        public string SpoolFolder => _printerPortReader.ReadTempFolder() ?? Path.Combine(Path.GetTempPath(), "PDFCreator Server", "Spool");
    }
}
