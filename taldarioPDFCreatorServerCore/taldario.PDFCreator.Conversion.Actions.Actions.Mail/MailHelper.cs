// Registered in the container; the jobs of this project call nothing of these.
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
