using taldario.PDFCreator.Conversion.ActionsInterface;

// Registered in the container only; nothing in this project calls their members.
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
