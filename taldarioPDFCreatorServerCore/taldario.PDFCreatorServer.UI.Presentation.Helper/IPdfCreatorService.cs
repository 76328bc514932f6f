using System;

namespace taldario.PDFCreatorServer.UI.Presentation.Helper
{
    /// <summary>
    /// The server's Windows service; StatusChanged is raised when its state changes, whoever
    /// changed it.
    /// </summary>
    public interface IPdfCreatorService
    {
        event EventHandler<ServiceStatusChangedEventArgs> StatusChanged;

        bool IsRunning();

        void Start();

        void Stop();
    }

    public class ServiceStatusChangedEventArgs : EventArgs
    {
    }
}
