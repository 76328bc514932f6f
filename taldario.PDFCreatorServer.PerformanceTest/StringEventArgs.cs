/*
 * Event data that carries one text message to handlers.
 */
using System;

namespace taldario.PDFCreatorServer.PerformanceTest
{
    internal class StringEventArgs : EventArgs
    {
        public StringEventArgs(string message)
        {
            Message = message;
        }

        /// <summary>
        /// Settable, so handlers can replace it.
        /// </summary>
        public string Message { get; set; }
    }
}
