/*
 * Lists the printers whose Port value starts with the server's port name. Printer subkey names
 * come straight from HKEY_LOCAL_MACHINE, and each Port value is read through the injected
 * IRegistry.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using SystemInterface.Microsoft.Win32;
using taldario.PDFCreator.Core.Printing.Port;

namespace taldario.PDFCreator.Core.Printing.Printer
{
    public interface IPrinterProvider
    {
        IList<string> GetPDFCreatorPrinters();
    }

    public interface IPrinterHelper : IPrinterProvider
    {
    }

    /// <summary>
    /// Finds the installed printers that print to the server's port, as the spooler lists them in
    /// the registry.
    /// </summary>
    public class PrinterHelper : IPrinterHelper
    {
        private const string PrintersKey = @"SYSTEM\CurrentControlSet\Control\Print\Printers";
        private readonly IRegistry _registry;

        public PrinterHelper(IRegistry registry)
        {
            _registry = registry;
        }

        public IList<string> GetPDFCreatorPrinters()
        {
            // The Printers key is opened through Registry.LocalMachine, while each printer's value
            // goes through _registry with a full path.
            using (var printers = Registry.LocalMachine.OpenSubKey(PrintersKey))
            {
                // Without a Printers key, callers get an empty list rather than null.
                if (printers == null)
                    return new List<string>();

                // A printer without a string Port value is dropped, because the null from ?. is
                // not equal to true. The StartsWith check also accepts a port such as
                // "PDFCreatorServer2".
                return printers.GetSubKeyNames()
                    .Where(name => (_registry.GetValue(@"HKEY_LOCAL_MACHINE\" + PrintersKey + @"\" + name, "Port", null) as string)?.StartsWith(PrinterPortReader.PortName) == true)
                    .ToList();
            }
        }
    }
}
