using System.Diagnostics;

namespace taldario.PDFCreator.Utilities
{
    public interface IShellExecuteHelper
    {
        bool RunAsAdmin(string fileName, string arguments);
    }

    /// <summary>
    /// Starts a program elevated (Windows asks the user) and waits until it ends.
    /// </summary>
    public class ShellExecuteHelper : IShellExecuteHelper
    {
        /// <summary>
        /// True when the program ran and ended with exit code 0.
        /// </summary>
        public bool RunAsAdmin(string fileName, string arguments)
        {
            var startInfo = new ProcessStartInfo(fileName, arguments) { UseShellExecute = true, Verb = "runas" };
            using (var process = System.Diagnostics.Process.Start(startInfo))
            {
                if (process == null)
                    return false;
                process.WaitForExit();
                return process.ExitCode == 0;
            }
        }
    }
}
