// Registered in the container only; nothing in this project calls their members.
namespace taldario.PDFCreator.Conversion.Actions.Actions.Mail
{
    public interface IMailHelper
    {
    }

    public class MailHelper : IMailHelper
    {
    }

    public interface IMailSignatureHelper
    {
    }
}
