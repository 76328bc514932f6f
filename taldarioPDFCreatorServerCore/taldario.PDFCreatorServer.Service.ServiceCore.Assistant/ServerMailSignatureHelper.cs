using taldario.PDFCreator.Conversion.Actions.Actions.Mail;

// Registered in the container only; nothing in this project calls their members.
namespace taldario.PDFCreatorServer.Service.ServiceCore.Assistant
{
    public class ServerMailSignatureHelper : IMailSignatureHelper
    {
    }
}
