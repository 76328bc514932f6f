using System;
using SystemInterface.Microsoft.Win32;

namespace taldario.PDFCreator.Core.Printing.Port
{
    public interface IPrinterPortReader
    {
        string ReadTempFolder();
    }

    /// <summary>
    /// Reads the settings of the server's printer port from its port monitor's registry key.
    /// </summary>
    public class PrinterPortReader : IPrinterPortReader
    {
        /// <summary>
        /// The port that the server's printers print to.
        /// </summary>
        internal const string PortName = "PDFCreatorServer";

        private const string PortKey = @"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Control\Print\Monitors\PDFCreator Server\Ports\" + PortName;
        private readonly IRegistry _registry;

        public PrinterPortReader(IRegistry registry)
        {
            _registry = registry;
        }

        /// <summary>
        /// The folder that the port spools jobs into, with environment variables expanded; null
        /// when the port has none.
        /// </summary>
        public string ReadTempFolder()
        {
            var tempFolder = _registry.GetValue(PortKey, "TempFolderName", null) as string;
            return string.IsNullOrWhiteSpace(tempFolder) ? null : Environment.ExpandEnvironmentVariables(tempFolder);
        }
    }
}
