/*
 * Runs a printer helper program with administrator rights to add or remove printers. UacAssistant
 * builds the helper's command line from the printer names and hands it to
 * IShellExecuteHelper.RunAsAdmin. Each change reports whatever that call returns, and AddPrinter
 * goes through AddPrinters with a one-name list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using taldario.PDFCreator.Utilities;

namespace taldario.PDFCreator.UI.Presentation.Assistants
{
    public interface IUacAssistant
    {
        bool CheckForPrinterHelper();

        bool AddPrinter(string printerName, bool singlePort);

        bool AddPrinters(IEnumerable<string> printerNames, bool singlePort);

        bool DeletePrinter(string printerName);
    }

    /// <summary>
    /// Changes printers through the elevated printer helper program beside this program; each
    /// call returns when the helper has ended.
    /// </summary>
    public class UacAssistant : IUacAssistant
    {
        private readonly IShellExecuteHelper _shellExecuteHelper;
        /// <summary>
        /// Resolved against the application's base folder rather than the working folder, so the
        /// path is the same whichever folder the process was started from.
        /// </summary>
        private readonly string _printerHelperPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrinterHelper.exe");

        public UacAssistant(IShellExecuteHelper shellExecuteHelper)
        {
            _shellExecuteHelper = shellExecuteHelper;
        }

        public bool CheckForPrinterHelper()
        {
            return File.Exists(_printerHelperPath);
        }

        public bool AddPrinter(string printerName, bool singlePort)
        {
            return AddPrinters(new[] { printerName }, singlePort);
        }

        /// <summary>
        /// The helper is told /SinglePort when singlePort is set.
        /// </summary>
        public bool AddPrinters(IEnumerable<string> printerNames, bool singlePort)
        {
            // Each name is wrapped in double quotes so a name with spaces stays one argument. For
            // example, names A and B C with singlePort set give /AddPrinters "A" "B C"
            // /SinglePort.
            var names = string.Join(" ", printerNames.Select(name => "\"" + name + "\""));
            return _shellExecuteHelper.RunAsAdmin(_printerHelperPath, "/AddPrinters " + names + (singlePort ? " /SinglePort" : ""));
        }

        public bool DeletePrinter(string printerName)
        {
            return _shellExecuteHelper.RunAsAdmin(_printerHelperPath, "/DeletePrinter \"" + printerName + "\"");
        }
    }
}
