/*
 * Reads an inf-file path from the "InfoDataFile" argument and makes sure the job sits in the
 * server's spool folder, moving the inf and its source files into a new subfolder if it does not.
 * It then sends the path to the running pipe server as a "NewJob|" message. Logging is set up
 * first, with a level read from the registry, and the entries collected for this thread are
 * written out when Main ends. EnsureJobFileIsInSpoolForService stores the spool path in a static
 * field that MoveSpoolFile reads, so the two must run in that order.
 */
using NLog;
using taldario.Communication;
using taldario.PDFCreator.Conversion.Jobs;
using taldario.PDFCreator.Conversion.Settings;
using taldario.PDFCreator.Conversion.Settings.Enums;
using taldario.PDFCreator.Core.Printing.Port;
using taldario.PDFCreator.Core.Services.Logging;
using taldario.PDFCreator.Core.SettingsManagement.Helper;
using taldario.PDFCreator.Utilities;
using taldario.PDFCreator.Utilities.IO;
using taldario.PDFCreatorServer.Service.ServiceCore;
using taldario.PDFCreatorServer.Service.ServiceCore.Wrapper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using SystemWrapper.IO;
using SystemWrapper.Microsoft.Win32;

namespace taldario.PDFCreatorServer.Service.PrintJobSource
{
    internal class Program
    {
        private const string PipeName = "PDFCreator-Server";
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Null until EnsureJobFileIsInSpoolForService sets it; MoveSpoolFile depends on that.
        /// </summary>
        private static string _spoolFolder;
        /// <summary>
        /// Stays null if InitializeLogging fails, which is why Main flushes it with a
        /// null-conditional call.
        /// </summary>
        private static PerThreadLogCollector _logCollector;

        /// <summary>
        /// A new client is made per call; a false result means the message was not delivered.
        /// </summary>
        private static bool TrySendPipeMessage(string message)
        {
            var pipeClient = new PipeClient(PipeName);

            return pipeClient.SendMessage(message);
        }

        private static void SendNewPrintJob(string path)
        {
            // The message is "NewJob|" followed by the path, for example
            // "NewJob|C:\Spool\job\job.inf".
            if (TrySendPipeMessage("NewJob|" + path))
                Logger.Info("PrintJob {0} sent through Pipe.", path);
            else
                Logger.Warn("Print Job {0} could not be sent.", path);
        }

        private static void InitializeLogging()
        {
            try
            {
                var loggingLevel = ReadLogLevel();

                var logName = "PrintJobSource";
                // The thread gets the same name that is handed to the collector below.
                Thread.CurrentThread.Name = logName;

                _logCollector = new PerThreadLogCollector(new[] { logName });
                LoggingHelper.InitEventLogLogger("PDFCreatorPrintJobSource", "PDFCreator Server", loggingLevel, _logCollector);
            }
            catch (Exception ex)
            {
                // Failures go only to the console, because the logger may not be set up at this
                // point.
                Console.WriteLine("Warning: Could not initlaize logging: " + ex);
            }
        }

        private static void Main(string[] args)
        {
            InitializeLogging();
            try
            {
                var commandLineParser = new CommandLineParser(args);
                // If the argument is missing, nothing happens except the log flush at the end.
                if (commandLineParser.HasArgumentWithValue("InfoDataFile"))
                {
                    var path = commandLineParser.GetArgument("InfoDataFile");

                    Logger.Debug("PrintJobSource called with inf file: {0}", path);

                    try
                    {
                        // If the move fails, the files moved so far go back, the failure is logged
                        // and the original path is sent to the service.
                        path = EnsureJobFileIsInSpoolForService(path);
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn("Print Job {0} could not be moved to the spool folder: {1}", path, ex.Message);
                    }

                    var pipeServer = new PipeServer(PipeName, PipeName);
                    // If no server is running, the path is not sent anywhere and only a debug
                    // entry is written, even if the job was already moved to the spool folder.
                    if (pipeServer.IsServerRunning())
                    {
                        SendNewPrintJob(path);
                    }
                    else
                    {
                        Logger.Debug("Pipe server {0} not found", PipeName);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"An unexpected error occured. {ex}");
            }

            // Runs after both normal completion and caught errors.
            _logCollector?.WriteAndClearLogs(Thread.CurrentThread);
        }

        private static LoggingLevel ReadLogLevel()
        {
            // Info is kept if the registry value is missing, because calling ToString on null
            // throws and the exception is caught, or if the value does not parse as a
            // LoggingLevel.
            var logLevel = LoggingLevel.Info;
            try
            {
                var provider = InstallationPathProviders.PDFCreatorServerProvider;
                // Registry.GetValue expects a full key name that starts with the root hive, hence
                // the "HKEY_LOCAL_MACHINE" prefix.
                var settingsRegistryPath = PathSafe.Combine("HKEY_LOCAL_MACHINE", provider.SettingsRegistryPath, "ApplicationSettings");
                var val = Registry.GetValue(settingsRegistryPath, "LoggingLevel", null).ToString();

                logLevel = (LoggingLevel) Enum.Parse(typeof(LoggingLevel), val);
            }
            catch (Exception)
            {
                // Could not read registry value, use default logging level
            }

            return logLevel;
        }

        private static string EnsureJobFileIsInSpoolForService(string path)
        {
            _spoolFolder = GetSpoolFolderPath();
            var pdfCreatorJob = Path.GetFullPath(path);

            // The full path is compared with the spool path as a case-insensitive prefix, but the
            // original path is what gets returned.
            if (pdfCreatorJob.StartsWith(_spoolFolder, StringComparison.InvariantCultureIgnoreCase))
                return path;

            return MoveSpoolFile(path);
        }

        private static string GetSpoolFolderPath()
        {
            var reader = new PrinterPortReader(new RegistryWrap());
            var serverFolderProvider = new ServerFolderProvider(reader);
            return serverFolderProvider.SpoolFolder;
        }

        private static string MoveSpoolFile(string infFile)
        {
            if (!Directory.Exists(_spoolFolder))
                Directory.CreateDirectory(_spoolFolder);

            var titleReplacerProvider = new LocalTitleReplacerProvider(new TitleReplacement[0]);
            var jobInfoManager = new ServerJobInfoManager(titleReplacerProvider);

            var oldJobInfo = jobInfoManager.ReadFromInfFile(infFile);
            var infFileName = Path.GetFileNameWithoutExtension(infFile);
            // For "job.inf" the target becomes "<spool>\job", before MakeUniqueDirectory adjusts
            // it.
            var newOutputFolder = Path.Combine(_spoolFolder, infFileName);

            newOutputFolder = new UniqueDirectory(new DirectoryWrap(), new FileWrap()).MakeUniqueDirectory(newOutputFolder);

            Directory.CreateDirectory(newOutputFolder);

            var newInfFilename = Path.Combine(newOutputFolder, infFileName + ".inf");
            // Holds each moved file's new and old path, so a failure can put the files back.
            var movedFiles = new Dictionary<string, string>();
            try
            {
                foreach (var sourceFile in oldJobInfo.SourceFiles)
                {
                    var newJobFilename = Path.Combine(newOutputFolder, Path.GetFileName(sourceFile.Filename));
                    File.Move(sourceFile.Filename, newJobFilename);
                    movedFiles.Add(newJobFilename, sourceFile.Filename);
                    // After each move, the job info keeps only the bare file name, so the saved
                    // inf names the files with no folder.
                    sourceFile.Filename = Path.GetFileName(sourceFile.Filename);
                }

                jobInfoManager.SaveToInfFile(oldJobInfo, newInfFilename);
            }
            catch
            {
                // Each moved file is moved back to its old path. The new folder is left in place,
                // and the exception is rethrown so that Main logs it.
                foreach (var movedFile in movedFiles)
                    File.Move(movedFile.Key, movedFile.Value);
                throw;
            }
            // The old inf is deleted only after every source file has been moved and the new inf
            // has been saved.
            File.Delete(infFile);

            Logger.Info("File moved from {0} to {1}", infFile, newInfFilename);

            // Main sends this new inf path to the pipe server.
            return newInfFilename;
        }
    }
}
