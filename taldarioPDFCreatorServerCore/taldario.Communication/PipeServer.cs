using System;
using System.IO;
using System.IO.Pipes;

namespace taldario.Communication
{
    /// <summary>
    /// The listening side of a named pipe, as the service runs it; other processes ask it whether
    /// the service is listening. The name tells the server's instances apart.
    /// </summary>
    public class PipeServer
    {
        private readonly string _pipeName;
        public PipeServer(string pipeName, string name)
        {
            _pipeName = pipeName;
        }

        /// <summary>
        /// True when a server in any process listens on the pipe: a short connection attempt that
        /// sends nothing, so the server reads an empty message.
        /// </summary>
        public bool IsServerRunning()
        {
            try
            {
                using (var pipe = new NamedPipeClientStream(".", _pipeName, PipeDirection.Out))
                {
                    pipe.Connect(200);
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
