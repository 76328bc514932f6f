/*
 * Starts and stops the Windows service through ServiceControllerWrapper and watches its state with
 * a timer, comparing each reading with the last one remembered in _wasRunning. Only a change
 * between running and not running raises StatusChanged, so pending states count as not running.
 */
using System;
using System.ServiceProcess;
using System.Threading;
using taldario.PDFCreator.Conversion.Jobs;
using taldario.PDFCreator.UI.Presentation.Wrapper;
using taldario.PDFCreatorServer.Service.ServiceCore.Wrapper;

namespace taldario.PDFCreatorServer.UI.Presentation.Helper
{
    /// <summary>
    /// The server's Windows service. Its state is checked every second, so StatusChanged is raised
    /// on the dispatcher whenever the state changes, whoever changed it.
    /// </summary>
    public class PdfCreatorService : IPdfCreatorService
    {
        private readonly ServiceControllerWrapper _serviceController;
        private readonly IDispatcher _dispatcher;
        private readonly Timer _statusTimer;
        private bool _wasRunning;

        public PdfCreatorService(ServiceControllerWrapper serviceController, DispatcherFactory dispatcherFactory)
        {
            _serviceController = serviceController;
            // The dispatcher belongs to the thread that builds this object, because
            // DispatcherWrapper captures the current dispatcher when it is created.
            _dispatcher = dispatcherFactory.CreateDispatcher();
            _wasRunning = IsRunning();
            _statusTimer = new Timer(_ => CheckStatus(), null, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(1));
        }

        public event EventHandler<ServiceStatusChangedEventArgs> StatusChanged;

        public bool IsRunning()
        {
            return _serviceController.Status == ServiceControllerStatus.Running;
        }

        public void Start()
        {
            _serviceController.Start();
            // Start already waits until the service is Running, so this check reports the change
            // at once instead of on the next timer tick.
            CheckStatus();
        }

        public void Stop()
        {
            _serviceController.Stop();
            CheckStatus();
        }

        private void CheckStatus()
        {
            var isRunning = IsRunning();
            if (isRunning == _wasRunning)
                return;

            _wasRunning = isRunning;
            _dispatcher.InvokeAsync(() => StatusChanged?.Invoke(this, new ServiceStatusChangedEventArgs()));
        }
    }
}
