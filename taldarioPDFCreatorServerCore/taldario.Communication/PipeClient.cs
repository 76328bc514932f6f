using System;
using System.IO;
using System.IO.Pipes;
using System.Text;

namespace taldario.Communication
{
    /// <summary>
    /// Sends one text message through a named pipe to the process listening on it.
    /// </summary>
    public class PipeClient
    {
        private readonly string _pipeName;

        public PipeClient(string pipeName)
        {
            _pipeName = pipeName;
        }

        /// <summary>
        /// True when the message reached the pipe; false when no server accepted it within a
        /// second or the write failed.
        /// </summary>
        public bool SendMessage(string message)
        {
            try
            {
                using (var pipe = new NamedPipeClientStream(".", _pipeName, PipeDirection.Out))
                {
                    pipe.Connect(1000);
                    var bytes = Encoding.UTF8.GetBytes(message);
                    pipe.Write(bytes, 0, bytes.Length);
                    pipe.Flush();
                    return true;
                }
            }
            catch (Exception ex) when (ex is IOException || ex is TimeoutException || ex is UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}
