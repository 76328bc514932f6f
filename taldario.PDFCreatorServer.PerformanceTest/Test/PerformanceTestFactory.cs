/*
 * Builds PerformanceTest instances, passing the same shared service objects it received to every
 * test. It also checks whether the printer helper needed for setup is available. Because the
 * PerformanceTest constructor performs setup, each BuildPerformanceTest call stops the service and
 * reconfigures printers and settings.
 */
using taldario.PDFCreator.Conversion.Jobs;
using taldario.PDFCreator.Core.Printing.Printer;
using taldario.PDFCreator.UI.Presentation.Assistants;
using taldario.PDFCreatorServer.Service.ServiceCore.SettingsHandling;
using taldario.PDFCreatorServer.Service.ServiceCore.Wrapper;

namespace taldario.PDFCreatorServer.PerformanceTest.Test
{
    internal class PerformanceTestFactory : IPerformanceTestFactory
    {
        private readonly IServerFolderProvider _tempFolderProvider;
        private readonly IUacAssistant _uacAssistant;
        private readonly IServerSettingsManager _serverSettingsManager;
        private readonly IPrinterProvider _printerProvider;
        private readonly IDispatcher _dispatcher;

        public PerformanceTestFactory(IServerFolderProvider tempFolderProvider, IUacAssistant uacAssistant, IServerSettingsManager serverSettingsManager, IPrinterProvider printerProvider, IDispatcher dispatcher)
        {
            _tempFolderProvider = tempFolderProvider;
            _uacAssistant = uacAssistant;
            _serverSettingsManager = serverSettingsManager;
            _printerProvider = printerProvider;
            _dispatcher = dispatcher;
        }

        public PerformanceTest BuildPerformanceTest(Preset preset, GeneralSettings settings)
        {
            return new PerformanceTest(preset, settings, _tempFolderProvider, _uacAssistant, _serverSettingsManager, _printerProvider, _dispatcher);
        }

        /// <summary>
        /// Returns the UAC assistant's printer-helper check. The tests built here add and delete
        /// printers through that same assistant.
        /// </summary>
        public bool CheckSetup()
        {
            return _uacAssistant.CheckForPrinterHelper();
        }
    }
}
