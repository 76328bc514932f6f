using taldario.PDFCreator.Conversion.ActionsInterface;

// Registered in the container; the jobs of this project call nothing of these.
namespace taldario.PDFCreator.Conversion.Actions.Actions.Ftp
{
    public interface IFtpConnectionTester
    {
    }

    public class FtpConnectionTester : IFtpConnectionTester
    {
    }

    public interface IFtpConnectionFactory
    {
    }

    public class FtpConnectionFactory : IFtpConnectionFactory
    {
    }

    public class FtpAction : IAction
    {
    }
}
