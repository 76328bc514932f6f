/*
 * Runs one benchmark pass of the PDFCreator server. It prepares printers and server settings,
 * feeds print jobs through an external helper process, and times how long it takes until every
 * expected output file exists. The constructor does all preparation through Setup, which stops the
 * service, replaces the PDFCreator printers, and rewrites and saves the server settings, so merely
 * constructing an instance changes the machine. RunTest then picks one of two timing modes from
 * CreatePrintJobsFirst and returns the total time and milliseconds per job. Printer names built
 * from _printerNameBase link AddNewPrinters to CreatePrintJobs, and queue Guid "1" links
 * CreateQueue to the printer mappings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using NLog;
using taldario.PDFCreator.Conversion.Jobs;
using taldario.PDFCreator.Core.Printing.Printer;
using taldario.PDFCreator.Core.Services.Logging;
using taldario.PDFCreator.UI.Presentation.Assistants;
using taldario.PDFCreator.UI.Presentation.Wrapper;
using taldario.PDFCreatorServer.PerformanceTest.Result;
using taldario.PDFCreatorServer.Service.ServiceCore.Factories;
using taldario.PDFCreatorServer.Service.ServiceCore.SettingsHandling;
using taldario.PDFCreatorServer.Service.ServiceCore.Wrapper;
using taldario.PDFCreatorServer.UI.Presentation.Helper;

namespace taldario.PDFCreatorServer.PerformanceTest.Test
{
    public class PerformanceTest
    {
        private readonly GeneralSettings _settings;
        private readonly IServerFolderProvider _tempFolderProvider;
        private readonly IUacAssistant _uacAssistant;
        private readonly string _documentName;
        private readonly int _numberOfJobs;
        private readonly int _numberOfPrinters;
        private readonly int _numberOfThreads;
        /// <summary>
        /// Replaced on each StopServiceIfRunning call. StartService uses whichever instance was
        /// created last, so Setup must run before RunTest.
        /// </summary>
        private PdfCreatorService _service;
        private readonly IServerSettingsManager _serverSettingsManager;
        private readonly IPrinterProvider _printerProvider;
        /// <summary>
        /// Set by CreateQueue during setup; both timing modes wait for the expected files in this
        /// folder.
        /// </summary>
        private string _targetDirectory;
        private readonly IDispatcher _dispatcher;

        private readonly string _printerNameBase = "PDFCreator_PerformanceTest_Printer_";

        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public PerformanceTest(Preset preset, GeneralSettings settings, IServerFolderProvider tempFolderProvider,
            IUacAssistant uacAssistant, IServerSettingsManager serverSettingsManager, IPrinterProvider printerProvider, IDispatcher dispatcher)
        {
            _settings = settings;
            _tempFolderProvider = tempFolderProvider;
            _uacAssistant = uacAssistant;
            _serverSettingsManager = serverSettingsManager;
            _printerProvider = printerProvider;

            _numberOfPrinters = preset.Printers;
            _numberOfThreads = preset.Threads;
            _numberOfJobs = preset.Jobs;
            _documentName = preset.Document;
            _dispatcher = dispatcher;
            Setup();
        }

        /// <summary>
        /// Order matters here. The service is stopped before printers and settings change, and
        /// settings are saved only after AdjustSettings has loaded and edited them.
        /// </summary>
        private void Setup()
        {
            StopServiceIfRunning();
            RemoveExistingPrinters();
            AddNewPrinters(_settings.OnePortPerPrinter);
            AdjustSettings();
            _serverSettingsManager.SaveSettings(_serverSettingsManager.Settings);
        }

        public TestResult RunTest()
        {
            var time = _settings.CreatePrintJobsFirst ? RunTestCreatingPrintJobsBeforehand() : RunTestAndCreatePrintJobsSimultaneously();
            // Example: 2,500 ms for 5 jobs gives 500 ms per job. The int cast truncates, so 2,499
            // ms gives 499.
            var msPerJob = time.TotalMilliseconds / _numberOfJobs;
            return new TestResult(time, (int)msPerJob);
        }

        /// <summary>
        /// Jobs are spooled first, and in this mode CreatePrintJobs waits for their .inf files. The
        /// stopwatch therefore covers only the service's processing, and the service is stopped
        /// again afterwards.
        /// </summary>
        private TimeSpan RunTestCreatingPrintJobsBeforehand()
        {
            var stopwatch = new Stopwatch();
            CreatePrintJobs();
            StartService();
            stopwatch.Start();
            WaitUntilAllFilesAreThere(_targetDirectory, _numberOfJobs);
            stopwatch.Stop();
            StopServiceIfRunning();
            return stopwatch.Elapsed;
        }

        /// <summary>
        /// Timing includes job creation, because the stopwatch starts before CreatePrintJobs. The
        /// service is not stopped here; the next test's Setup stops it.
        /// </summary>
        private TimeSpan RunTestAndCreatePrintJobsSimultaneously()
        {
            var stopwatch = new Stopwatch();

            StartService();
            stopwatch.Start();
            CreatePrintJobs();
            WaitUntilAllFilesAreThere(_targetDirectory, _numberOfJobs);
            stopwatch.Stop();
            return stopwatch.Elapsed;
        }

        private void StartService()
        {
            _logger.Info("Starting Service");
            _service.Start();
        }

        /// <summary>
        /// Polls every 50 ms, counting files recursively, until the folder exists and holds exactly
        /// numFiles matching files.
        /// </summary>
        private void WaitUntilAllFilesAreThere(string folder, int numFiles, string searchPattern = "*.*")
        {
            _logger.Info($"Waiting for {numFiles} files");
            while (!Directory.Exists(folder) ||
                Directory.EnumerateFiles(folder, searchPattern, SearchOption.AllDirectories).Count() != numFiles)
            {
                Thread.Sleep(50);
            }
            _logger.Info("All files found");
        }

        private void CreatePrintJobs()
        {
            _logger.Info("Creating {0} Printjobs with {1} printers", _numberOfJobs, _numberOfPrinters);

            var threads = new List<Thread>();
            // Jobs are split evenly, and the remainder goes one each to the first printers. For
            // example, 7 jobs on 3 printers gives 3, 2 and 2.
            var jobsPerPrinter = _numberOfJobs / _numberOfPrinters;
            var numberOfJobLeftoverToDistribute = _numberOfJobs % _numberOfPrinters;
            for (var i = 0; i < _numberOfPrinters; i++)
            {
                var printerName = _printerNameBase + i;
                var jobsForPrinter = jobsPerPrinter;
                if (numberOfJobLeftoverToDistribute > 0)
                {
                    jobsForPrinter++;
                    numberOfJobLeftoverToDistribute--;
                }
                // printerName and jobsForPrinter are declared inside the loop, so each lambda
                // captures its own values. Each printer gets its own STA thread, which runs the
                // helper process and blocks until it exits.
                var thread = new Thread(() => { CreatePrintJobs(printerName, jobsForPrinter); });
                thread.SetApartmentState(ApartmentState.STA);
                threads.Add(thread);
                thread.Start();
            }

            // Every thread is joined, so all helper processes have finished before the spool
            // folder is checked.
            foreach (var thread in threads)
            {
                thread.Join();
            }
            _logger.Info("Waiting for jobs");

            var folder = _tempFolderProvider.SpoolFolder;
            // Only the jobs-first mode waits here, for one .inf file per job in the spool folder,
            // so all jobs are spooled before the service starts.
            if (_settings.CreatePrintJobsFirst)
            {
                WaitUntilAllFilesAreThere(folder, _numberOfJobs, "*.inf");
            }
        }

        private void AdjustSettings()
        {
            // Current server settings are loaded before editing, so the changes below apply on top
            // of the saved configuration.
            LoadSettings();

            _serverSettingsManager.Settings.ServerAppSettings.NumberOfThreads = _numberOfThreads;
            _serverSettingsManager.Settings.ApplicationSettings.JobHistory.Enabled = false;
            _serverSettingsManager.Settings.ApplicationSettings.UsageStatistics.Enable = false;

            CreateQueue();

            SetPrinterMappingsQueueId();
        }

        private void SetPrinterMappingsQueueId()
        {
            // No UI present, so we force all printer mappings to use TheQueue
            foreach (var printerMapping in _serverSettingsManager.Settings.ApplicationSettings.PrinterMappings)
            {
                // "1" must equal the Guid given to the queue in CreateQueue.
                printerMapping.ProfileGuid = "1";
            }
        }

        private void CreateQueue()
        {
            var settings = _serverSettingsManager.Settings;
            // Existing queues are removed, so TheQueue is the only one.
            settings.Queues.Clear();
            var queue = ConversionProfileFactory.BuildConversionProfile();
            queue.Name = "TheQueue";
            queue.Guid = "1";
            // Append "_" so numbers are separated.
            queue.FileNameTemplate += "_<Counter>";
            _targetDirectory = Path.Combine(Path.GetTempPath(), "PDFCreator-PerformanceTest\\OutputFiles");
            if (!Directory.Exists(_targetDirectory))
                Directory.CreateDirectory(_targetDirectory);

            // Deletes files left directly in the output folder by earlier runs, because the wait
            // counts files there against the job total.
            foreach (var file in Directory.GetFiles(_targetDirectory))
            {
                File.Delete(file);
            }

            queue.TargetDirectory = _targetDirectory;
            settings.Queues.Add(queue);
        }

        private void AddNewPrinters(bool singlePort)
        {
            // The printer work runs through the dispatcher, and GetAwaiter().GetResult() blocks
            // until it completes. Setup therefore continues only after AddPrinters has finished.
            _dispatcher.InvokeAsync(() =>
            {
                // Names are the base plus 0 to N-1, e.g. PDFCreator_PerformanceTest_Printer_0.
                // CreatePrintJobs builds the same names.
                var printerNames = Enumerable.Range(0, _numberOfPrinters).Select(i => _printerNameBase + i).ToArray();

                _uacAssistant.AddPrinters(printerNames, singlePort);
            }).GetAwaiter().GetResult();
        }

        private void LoadSettings()
        {
            _serverSettingsManager.LoadSettings();
        }

        private void RemoveExistingPrinters()
        {
            _dispatcher.InvokeAsync(() =>
            {
                // Deletes every printer that GetPDFCreatorPrinters returns, not only printers from
                // earlier tests. Like AddNewPrinters, it blocks until the dispatcher work is done.
                foreach (var printerName in _printerProvider.GetPDFCreatorPrinters())
                {
                    _uacAssistant.DeletePrinter(printerName);
                }
            }).GetAwaiter().GetResult();
        }

        private void StopServiceIfRunning()
        {
            _service = new PdfCreatorService(new ServiceControllerWrapper(new ServiceFactory()), new DispatcherFactory());
            if (_service.IsRunning())
                _service.Stop();
        }

        private void CreatePrintJobs(string printerName, int numberOfJobs)
        {
            // The document path is resolved against PrintDocumentsFolder, made absolute, and
            // quoted in the arguments so spaces survive.
            var documentPath = Path.GetFullPath(Path.Combine(_settings.PrintDocumentsFolder, _documentName));
            var parameters = $"/PrinterName={printerName} /NumberOfJobs={numberOfJobs} /Document=\"{documentPath}\"";
            // The helper gets /log only when this process logs to a file.
            if (LoggingHelper.LogFile != null)
                parameters += " /log";

            using var pdfCreatorPrinterProcess = new Process();

            var startInfo = new ProcessStartInfo("PerformanceTestPrinter.exe", parameters)
            {
                UseShellExecute = false,
                WindowStyle = ProcessWindowStyle.Hidden
            };

            pdfCreatorPrinterProcess.StartInfo = startInfo;
            pdfCreatorPrinterProcess.Start();
            // Blocks the worker thread until the helper exits; the joins in CreatePrintJobs wait
            // on exactly this.
            pdfCreatorPrinterProcess.WaitForExit();
        }
    }
}
