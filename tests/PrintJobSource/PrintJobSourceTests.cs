/*
 * Checks the print job source executable end to end, plus two of its helpers. The end-to-end tests
 * write .ps files and an INF file listing them and run the executable under mono with the INF
 * path. They then inspect the shared spool folder, the moved INF's data and the messages the
 * test's own named pipe receives. A background thread plays the server's end of that pipe until
 * cancelled. Each test uses a random job name and removes its job and spool folders in finally.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Threading;
using SystemWrapper.IO;
using taldario.Communication;
using taldario.DataStorage;
using taldario.DataStorage.Storage;
using taldario.PDFCreator.Utilities;
using taldario.PDFCreator.Utilities.IO;
using Xunit;

namespace Tests.PrintJobSource
{
    public class PrintJobSourceTests
    {
        /// <summary>
        /// Jobs are moved into this fixed folder under the temp path, so job names are randomized
        /// to keep runs from colliding.
        /// </summary>
        private static readonly string SpoolFolder = Path.Combine(Path.GetTempPath(), "PDFCreator Server", "Spool");

        [Fact]
        public void MovesAJobIntoTheSpoolFolderAndAnnouncesItThroughThePipe()
        {
            var jobFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            // Dots from the random name are removed so the job name has no extension of its own.
            var jobName = "job" + Path.GetRandomFileName().Replace(".", "");
            var messages = new List<string>();
            using (var stop = new CancellationTokenSource())
            {
                var firstPipe = NewPipeServer();
                new Thread(() => Listen(firstPipe, messages, stop.Token)).Start();
                try
                {
                    RunOnNewInf(jobFolder, jobName);
                    // The second run reuses the job name with freshly written files, so its job
                    // must land in a folder with the suffix _2.
                    RunOnNewInf(jobFolder, jobName);

                    // The INF keeps its original file name inside each job folder; only the folder
                    // name differs.
                    var first = Path.Combine(SpoolFolder, jobName, jobName + ".inf");
                    var second = Path.Combine(SpoolFolder, jobName + "_2", jobName + ".inf");
                    Assert.True(File.Exists(second));
                    Assert.Equal("Page 1", File.ReadAllText(Path.Combine(SpoolFolder, jobName, "a.ps")));
                    Assert.True(File.Exists(Path.Combine(SpoolFolder, jobName, "b.ps")));
                    // The INF is moved, not copied.
                    Assert.False(File.Exists(Path.Combine(jobFolder, jobName + ".inf")));

                    var inf = Data.CreateDataStorage();
                    new IniStorage(first).ReadData(inf);
                    // Spool file names in the moved INF become bare names inside the job folder,
                    // whether given relative (a.ps) or by full path (b.ps).
                    Assert.Equal(("a.ps", "b.ps"), (inf.GetValue("0\\SpoolFileName"), inf.GetValue("1\\SpoolFileName")));
                    // Other keys in each section are carried over unchanged.
                    Assert.Equal(("Report", "alice"), (inf.GetValue("0\\DocumentTitle"), inf.GetValue("1\\UserName")));

                    // The listener runs on its own thread, so the test polls for up to ten seconds
                    // for both announcements.
                    for (var i = 0; i < 100 && messages.Count < 2; i++)
                        Thread.Sleep(100);
                    lock (messages)
                        Assert.Equal(new[] { "NewJob|" + first, "NewJob|" + second }, messages);
                }
                finally
                {
                    // Cancelling takes effect only after the listener's next connection, so the
                    // check through PipeServer connects once more to release WaitForConnection and
                    // let the thread end.
                    stop.Cancel();
                    new PipeServer("PDFCreator-Server", "PDFCreator-Server").IsServerRunning();
                    Directory.Delete(jobFolder, true);
                    foreach (var folder in new[] { jobName, jobName + "_2" })
                        if (Directory.Exists(Path.Combine(SpoolFolder, folder)))
                            Directory.Delete(Path.Combine(SpoolFolder, folder), true);
                }
            }
        }

        [Fact]
        public void AJobWhoseFilesCannotAllBeMovedStaysWhereItWas()
        {
            var jobFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            var jobName = "job" + Path.GetRandomFileName().Replace(".", "");
            try
            {
                // Two files of the same name cannot both land in the job's one spool folder.
                foreach (var folder in new[] { "first", "second" })
                    File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(jobFolder, folder)).FullName, "page.ps"), folder);
                var infFile = Path.Combine(jobFolder, jobName + ".inf");
                // Both entries point into different subfolders but share the file name page.ps.
                File.WriteAllText(infFile, "[0]\r\nSpoolFileName=first/page.ps\r\n[1]\r\nSpoolFileName=second/page.ps\r\n");

                // Run waits for the process to exit, so the checks below see its final state.
                Run(infFile, jobFolder);

                // Nothing was moved: the INF and both source files remain with their content.
                Assert.True(File.Exists(infFile));
                Assert.Equal("first", File.ReadAllText(Path.Combine(jobFolder, "first", "page.ps")));
                Assert.Equal("second", File.ReadAllText(Path.Combine(jobFolder, "second", "page.ps")));
                // Under mono's local event log type, entries are written as files under the folder
                // set in Run, which is how the logged reason is read here.
                Assert.Contains("could not be moved to the spool folder", string.Join("\n", Directory.GetFiles(Path.Combine(jobFolder, "eventlog"), "*", SearchOption.AllDirectories).Select(File.ReadAllText)));
            }
            finally
            {
                Directory.Delete(jobFolder, true);
                if (Directory.Exists(Path.Combine(SpoolFolder, jobName)))
                    Directory.Delete(Path.Combine(SpoolFolder, jobName), true);
            }
        }

        private static void RunOnNewInf(string jobFolder, string jobName)
        {
            File.WriteAllText(Path.Combine(jobFolder, "a.ps"), "Page 1");
            File.WriteAllText(Path.Combine(jobFolder, "b.ps"), "Page 2");
            var infFile = Path.Combine(jobFolder, jobName + ".inf");
            // a.ps is given relative to the INF and b.ps by full path, so each run covers both
            // forms.
            File.WriteAllText(infFile, "[0]\r\nSpoolFileName=a.ps\r\nDocumentTitle=Report\r\n[1]\r\nSpoolFileName=" + Path.Combine(jobFolder, "b.ps") + "\r\nUserName=alice\r\n");
            Run(infFile, jobFolder);
        }

        private static void Run(string infFile, string jobFolder)
        {
            // The whole /InfoDataFile=... argument is quoted so spaces in the temp path stay in
            // one argument.
            var startInfo = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrintJobSource.exe") + "\" \"/InfoDataFile=" + infFile + "\"") { UseShellExecute = false };
            // Sends event log writes to files inside the job folder, which the finally block
            // deletes.
            startInfo.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + Path.Combine(jobFolder, "eventlog");
            using (var process = Process.Start(startInfo))
                process.WaitForExit();
        }

        /// <summary>
        /// Plays the service's side of the pipe; the print job source's check that the server runs
        /// arrives as an empty message.
        /// </summary>
        private static void Listen(NamedPipeServerStream pipe, List<string> messages, CancellationToken stop)
        {
            // Handles one pipe instance per client connection.
            while (true)
            {
                pipe.WaitForConnection();
                // The next instance listens before this one closes, so a client that connects in
                // between is not lost.
                var next = stop.IsCancellationRequested ? null : NewPipeServer();
                using (pipe)
                {
                    // ReadToEnd returns when the client closes its end, so each connection carries
                    // one message.
                    var message = new StreamReader(pipe).ReadToEnd();
                    if (message != "")
                        lock (messages)
                            messages.Add(message);
                }
                // After cancellation no new instance was made, so the thread ends once this last
                // connection is handled.
                if (next == null)
                    return;
                pipe = next;
            }
        }

        private static NamedPipeServerStream NewPipeServer()
        {
            // Inbound-only, and allowing the maximum number of instances so the next one can be
            // created while the current one is still open.
            return new NamedPipeServerStream("PDFCreator-Server", PipeDirection.In, NamedPipeServerStream.MaxAllowedServerInstances);
        }

        [Fact]
        public void CommandLineParser_ReadsValuesWhateverTheNamesCase()
        {
            // Covers a name in other case, a name with an empty value, and a bare flag without an
            // equals sign.
            var parser = new CommandLineParser(new[] { "/infodatafile=C:\\job.inf", "/Empty=", "/Flag" });
            Assert.True(parser.HasArgumentWithValue("InfoDataFile"));
            Assert.Equal("C:\\job.inf", parser.GetArgument("INFODATAFILE"));
            // An empty value and a bare flag both count as having no value, and a missing name
            // gives null from GetArgument.
            Assert.False(parser.HasArgumentWithValue("Empty"));
            Assert.False(parser.HasArgumentWithValue("Flag"));
            Assert.False(parser.HasArgumentWithValue("Missing"));
            Assert.Null(parser.GetArgument("Missing"));
        }

        [Fact]
        public void UniqueDirectory_KeepsAFreePath_AndSkipsTakenFoldersAndFiles()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            try
            {
                var unique = new UniqueDirectory(new DirectoryWrap(), new FileWrap());
                var path = Path.Combine(folder, "job");
                // A path that does not exist yet is returned unchanged.
                Assert.Equal(path, unique.MakeUniqueDirectory(path));

                Directory.CreateDirectory(path);
                File.WriteAllText(path + "_2", "");
                // With a folder at the path and a file at the _2 name, the result is _3: files
                // also block a name, and numbering starts at 2.
                Assert.Equal(path + "_3", unique.MakeUniqueDirectory(path));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
