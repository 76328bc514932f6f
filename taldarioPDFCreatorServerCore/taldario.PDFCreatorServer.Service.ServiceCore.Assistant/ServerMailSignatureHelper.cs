using taldario.PDFCreator.Conversion.Actions.Actions.Mail;

// Registered in the container; the jobs of this project call nothing of these.
namespace taldario.PDFCreatorServer.Service.ServiceCore.Assistant
{
    public class ServerMailSignatureHelper : IMailSignatureHelper
    {
    }
}
