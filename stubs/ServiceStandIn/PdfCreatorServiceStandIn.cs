// Stand-in for the server's Windows service, whose service control manager Mono does not
// implement: it only holds the running state and raises StatusChanged when started or stopped.
using System;
using taldario.PDFCreatorServer.UI.Presentation.Helper;

namespace ServiceStandIn
{
    public class PdfCreatorServiceStandIn : IPdfCreatorService
    {
        private bool _isRunning;

        public event EventHandler<ServiceStatusChangedEventArgs> StatusChanged;

        public bool IsRunning()
        {
            return _isRunning;
        }

        public void Start()
        {
            _isRunning = true;
            StatusChanged?.Invoke(this, new ServiceStatusChangedEventArgs());
        }

        public void Stop()
        {
            _isRunning = false;
            StatusChanged?.Invoke(this, new ServiceStatusChangedEventArgs());
        }
    }
}
