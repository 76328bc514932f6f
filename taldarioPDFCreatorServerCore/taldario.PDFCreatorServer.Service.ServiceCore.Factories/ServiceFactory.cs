using System.ServiceProcess;

namespace taldario.PDFCreatorServer.Service.ServiceCore.Factories
{
    public class ServiceFactory
    {
        public const string ServiceName = "PDFCreatorServer";

        /// <summary>
        /// The controller of the server's Windows service.
        /// </summary>
        public ServiceController CreateServiceController()
        {
            return new ServiceController(ServiceName);
        }
    }
}
