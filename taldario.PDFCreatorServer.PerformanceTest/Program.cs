/*
 * Loads the performance-test settings, keeps the enabled presets and runs them through a
 * PerformanceTestManager on a worker thread while the main thread pumps a WPF dispatcher. File
 * logging is optional. A failed setup check ends the run with exit code 1 before any settings are
 * touched. Existing settings are backed up before the run and restored after it, even when the run
 * throws.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using SimpleInjector;
using taldario.PDFCreator.Conversion.Settings.Enums;
using taldario.PDFCreator.Core.Services.Logging;
using taldario.PDFCreatorServer.PerformanceTest.Test;

namespace taldario.PDFCreatorServer.PerformanceTest
{
    /// <summary>
    /// Runs the enabled presets of PerformanceTestSettings.ini in the working folder against the
    /// server's service and prints what it measures.
    /// </summary>
    internal class Program
    {
        private static int Main()
        {
            var container = new Container();
            new PerformanceTestBootstrapper().ConfigureContainer(container);

            // Resolved on this thread, so the dispatcher that it posts to is the one run below.
            var settingsManager = container.GetInstance<PerformanceTestSettingsManager>();
            var settings = settingsManager.LoadSettings();
            // Disabled presets are dropped; with three presets of which two are enabled, the line
            // reads "3 presets, 2 enabled:" followed by their names.
            var presets = settings.Presets.Where(preset => preset.IsEnabled).ToList();
            Console.WriteLine($"{settings.Presets.Count} presets, {presets.Count} enabled: {string.Join(", ", presets.Select(p => p.Name))}");

            if (settings.GeneralSettings.Log)
            {
                LoggingHelper.InitFileLogger("PerformanceTest", LoggingLevel.Debug, Path.GetFullPath("PerformanceTest.log"));
                Console.WriteLine("Logging to " + LoggingHelper.LogFile);
            }

            var factory = container.GetInstance<IPerformanceTestFactory>();
            // Returns before the backup, so there is nothing to restore on this path.
            if (!factory.CheckSetup())
            {
                Console.WriteLine("The printer helper program is missing: the test printers cannot be set up.");
                return 1;
            }

            var manager = new PerformanceTestManager(settings.GeneralSettings, factory);
            presets.ForEach(manager.AddPreset);
            manager.UpdateStatus += (sender, args) => Console.WriteLine(args.Message);
            manager.SetDisplayTime += (sender, args) => Console.WriteLine(DateTime.Now.ToString("T"));
            manager.AddResult += (sender, result) => Console.WriteLine(result);

            // The finally on the worker restores these settings and stops the dispatcher whether
            // RunTestSet returns or throws.
            settingsManager.BackUpExistingSettings();
            var dispatcher = Dispatcher.CurrentDispatcher;
            new Thread(() =>
            {
                try
                {
                    manager.RunTestSet();
                }
                finally
                {
                    settingsManager.RestoreSettings();
                    dispatcher.InvokeShutdown();
                }
            }).Start();
            // Blocks this thread until the worker calls InvokeShutdown, so work posted to this
            // dispatcher runs while the test set runs.
            Dispatcher.Run();

            // Printed only after the dispatcher has stopped, that is, after the run and the
            // restore are done.
            Console.WriteLine("Results: " + manager.ResultFolderPath);
            return 0;
        }
    }
}
