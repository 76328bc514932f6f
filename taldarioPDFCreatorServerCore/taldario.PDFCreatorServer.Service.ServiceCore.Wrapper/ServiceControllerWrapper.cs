using System;
using System.ServiceProcess;
using taldario.PDFCreatorServer.Service.ServiceCore.Factories;

namespace taldario.PDFCreatorServer.Service.ServiceCore.Wrapper
{
    /// <summary>
    /// The server's Windows service as the service control manager sees it; Start and Stop return
    /// when the service has reached the new state.
    /// </summary>
    public class ServiceControllerWrapper
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromMinutes(1);
        private readonly ServiceController _serviceController;

        public ServiceControllerWrapper(ServiceFactory serviceFactory)
        {
            _serviceController = serviceFactory.CreateServiceController();
        }

        public ServiceControllerStatus Status
        {
            get
            {
                _serviceController.Refresh();
                return _serviceController.Status;
            }
        }

        public void Start()
        {
            _serviceController.Start();
            _serviceController.WaitForStatus(ServiceControllerStatus.Running, Timeout);
        }

        public void Stop()
        {
            _serviceController.Stop();
            _serviceController.WaitForStatus(ServiceControllerStatus.Stopped, Timeout);
        }
    }
}
