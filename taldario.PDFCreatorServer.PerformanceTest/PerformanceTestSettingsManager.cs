/*
 * Loads and saves the performance test's own INI presets, keeping a copy of the last loaded or
 * saved state so unsaved edits can be detected. It also backs up the server's settings so that
 * settings and printers can be put back after a test. BackUpExistingSettings must run before
 * RestoreSettings, and LoadSettings or SaveSettings before CheckForChangesInPresets. Printer
 * changes run through the dispatcher, and the caller waits for them to finish.
 */
using taldario.DataStorage.Storage;
using taldario.PDFCreator.Conversion.Jobs;
using taldario.PDFCreator.Conversion.Settings;
using taldario.PDFCreator.Core.Printing.Printer;
using taldario.PDFCreator.Core.SettingsManagement;
using taldario.PDFCreator.UI.Presentation.Assistants;
using taldario.PDFCreatorServer.Service.ServiceCore.SettingsHandling;
using taldario.PDFCreatorServer.Service.Settings;
using System.Collections.Generic;

namespace taldario.PDFCreatorServer.PerformanceTest
{
    public class PerformanceTestSettingsManager
    {
        private readonly IServerSettingsLoader _serverSettingsLoader;
        private readonly IUacAssistant _uacAssistant;
        private readonly IPrinterHelper _printerHelper;
        /// <summary>
        /// Static, so it is shared by all instances. Load and Save set it, and
        /// CheckForChangesInPresets compares against it.
        /// </summary>
        private static PerformanceTestSettings _settingsCopy;
        private ServerSettings _originalSettings;
        private readonly IDispatcher _dispatcher;

        public PerformanceTestSettingsManager(IServerSettingsLoader serverSettingsLoader, IUacAssistant uacAssistant, IPrinterHelper printerHelper, IDispatcher dispatcher)
        {
            _serverSettingsLoader = serverSettingsLoader;
            _uacAssistant = uacAssistant;
            _printerHelper = printerHelper;
            _dispatcher = dispatcher;
        }

        public PerformanceTestSettings LoadSettings()
        {
            var iniStorage = new IniStorage("PerformanceTestSettings.ini");
            var settings = new PerformanceTestSettings();
            settings.LoadData(iniStorage);
            // The copy is kept separate from the returned object, so edits to the returned
            // settings show up as changes.
            _settingsCopy = settings.Copy();
            return settings;
        }

        public void SaveSettings(PerformanceTestSettings settings)
        {
            var iniStorage = new DataStorageFactory().BuildIniStorage("PerformanceTestSettings.ini");
            settings.SaveData(iniStorage);
            _settingsCopy = settings.Copy();
        }

        /// <summary>
        /// Returns true when the given settings differ from the last loaded or saved state.
        /// </summary>
        public bool CheckForChangesInPresets(PerformanceTestSettings settings)
        {
            return !_settingsCopy.Equals(settings);
        }

        public void BackUpExistingSettings()
        {
            // Copied so that later changes to the loaded settings don't alter the backup.
            _originalSettings = _serverSettingsLoader.LoadSettings().Copy();
        }

        /// <summary>
        /// First deletes every current PDFCreator printer, then re-adds the backed-up ones, then
        /// writes the backed-up settings to the registry.
        /// </summary>
        public void RestoreSettings()
        {
            RemoveExistingPrinters();
            RestorePrinters(_originalSettings.ApplicationSettings.PrinterMappings);
            _serverSettingsLoader.SaveSettingsInRegistry(_originalSettings);
        }

        private void RemoveExistingPrinters()
        {
            // Blocking on the dispatcher call makes all deletions finish before RestorePrinters
            // starts adding printers.
            _dispatcher.InvokeAsync(() =>
            {
                foreach (string printerName in _printerHelper.GetPDFCreatorPrinters())
                {
                    _uacAssistant.DeletePrinter(printerName);
                }
            }).GetAwaiter().GetResult();
        }

        private void RestorePrinters(IList<PrinterMapping> printerMappings)
        {
            _dispatcher.InvokeAsync(() =>
            {
                foreach (var printerMapping in printerMappings)
                {
                    _uacAssistant.AddPrinter(printerMapping.PrinterName, true);
                }
            }).GetAwaiter().GetResult();
        }
    }
}
