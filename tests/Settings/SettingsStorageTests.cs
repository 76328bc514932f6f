/*
 * Tests settings storage at two layers: the INI backend with escaped values, and the server
 * settings loaded from and saved to the machine registry. The registry test works on the real
 * settings key. It first reads whatever is stored there and, after deleting the key, writes that
 * backup back in finally if the key existed before.
 */
using System;
using System.IO;
using Microsoft.Win32;
using taldario.DataStorage;
using taldario.DataStorage.Storage;
using taldario.PDFCreator.Conversion.Settings;
using taldario.PDFCreator.Conversion.Settings.Enums;
using taldario.PDFCreator.Core.SettingsManagement.Helper;
using taldario.PDFCreatorServer.Service.ServiceCore.SettingsHandling;
using Xunit;

namespace Tests.Settings
{
    public class SettingsStorageTests
    {
        [Fact]
        public void IniStorage_WritesAndReadsBackSectionsWithEscapedValues()
        {
            var file = Path.GetTempFileName();
            try
            {
                // The value holds backslashes, an equals sign and a CRLF, all of which an INI line
                // cannot carry unless escaped.
                var text = "C:\\Documents\\a=b\r\nsecond line";
                var data = Data.CreateDataStorage();
                data.SetValue("Top", "1");
                data.SetValue("Presets\\0\\Name", Data.EscapeString(text));
                // A count key nested under Presets is written and read back like any other value.
                data.SetValue("Presets\\numClasses", "1");
                new IniStorage(file).WriteData(data);

                var read = Data.CreateDataStorage();
                new IniStorage(file).ReadData(read);

                Assert.Equal("1", read.GetValue("Top"));
                Assert.Equal("1", read.GetValue("Presets\\numClasses"));
                Assert.Equal(text, Data.UnescapeString(read.GetValue("Presets\\0\\Name")));
                // A key never written reads as null, and UnescapeString throws
                // ArgumentNullException for it instead of returning an empty string.
                Assert.Null(read.GetValue("Presets\\1\\Name"));
                Assert.Throws<ArgumentNullException>(() => Data.UnescapeString(read.GetValue("Presets\\1\\Name")));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ServerSettings_RoundTripThroughTheRegistry_AndDefaultsWhenNothingIsStored()
        {
            var path = InstallationPathProviders.PDFCreatorServerProvider.SettingsRegistryPath;
            var storage = new RegistryStorage(Registry.LocalMachine, path);
            // Remembered so that finally restores the key only if it was there before the test.
            var existed = Registry.LocalMachine.OpenSubKey(path) != null;
            var backup = Data.CreateDataStorage();
            storage.ReadData(backup);
            var loader = new ServerSettingsLoader(InstallationPathProviders.PDFCreatorServerProvider);
            try
            {
                Registry.LocalMachine.DeleteSubKeyTree(path, false);
                // With the key deleted, loading falls back to defaults: port 49600, logging level
                // Info and no queues.
                var defaults = loader.LoadSettings();
                Assert.Equal(49600, defaults.ServerAppSettings.ServiceIOPort);
                Assert.Equal(LoggingLevel.Info, defaults.ApplicationSettings.LoggingLevel);
                Assert.Empty(defaults.Queues);

                // Loaded again so the edits start from a default object.
                var settings = loader.LoadSettings();
                settings.ServerAppSettings.ServiceIOPort = 51234;
                settings.ApplicationSettings.LoggingLevel = LoggingLevel.Debug;
                settings.Queues.Add(new ConversionProfile { Name = "Invoices", Guid = "q1", TargetDirectory = "C:\\Out" });
                settings.ApplicationSettings.PrinterMappings.Add(new PrinterMapping { PrinterName = "Printer A", ProfileGuid = "q1" });
                loader.SaveSettingsInRegistry(settings);

                // Settings is read without calling LoadSettings, so a new manager must already
                // hold the stored values after construction.
                var loaded = new ServerSettingsManager(loader).Settings;
                Assert.Equal(51234, loaded.ServerAppSettings.ServiceIOPort);
                Assert.Equal(("Invoices", "q1", "C:\\Out"), (loaded.Queues[0].Name, loaded.Queues[0].Guid, loaded.Queues[0].TargetDirectory));
                Assert.Equal(("Printer A", "q1"), (loaded.ApplicationSettings.PrinterMappings[0].PrinterName, loaded.ApplicationSettings.PrinterMappings[0].ProfileGuid));

                // The print job source's rule: the value LoggingLevel of the settings path's ApplicationSettings key.
                var stored = Registry.GetValue("HKEY_LOCAL_MACHINE\\" + path + "\\ApplicationSettings", "LoggingLevel", null).ToString();
                Assert.Equal(LoggingLevel.Debug, (LoggingLevel)Enum.Parse(typeof(LoggingLevel), stored));
            }
            finally
            {
                // The key is deleted in any case and rewritten from the backup only if it existed.
                Registry.LocalMachine.DeleteSubKeyTree(path, false);
                if (existed)
                    storage.WriteData(backup);
            }
        }
    }
}
