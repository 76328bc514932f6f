// Registered in the container only; nothing in this project calls their members.
namespace taldario.PDFCreator.Utilities
{
    /// <summary>
    /// Each interface here declares no members and is implemented by the class right after it, so
    /// an object obtained through one offers nothing beyond what object itself has.
    /// </summary>
    public interface IPathUtil
    {
    }

    public class PathUtil : IPathUtil
    {
    }

    public interface IAssemblyHelper
    {
    }

    public class AssemblyHelper : IAssemblyHelper
    {
    }

    public interface IFontHelper
    {
    }

    public class FontHelper : IFontHelper
    {
    }

    public interface IHashUtil
    {
    }

    public class HashUtil : IHashUtil
    {
    }

    public interface ISignaturePasswordCheck
    {
    }

    public class SignaturePasswordCheckCached : ISignaturePasswordCheck
    {
    }

    public interface IPrinterWrapper
    {
    }

    public class PrinterWrapper : IPrinterWrapper
    {
    }

    public interface IOsHelper
    {
    }

    public class OsHelper : IOsHelper
    {
    }

    public interface ICommandLineUtil
    {
    }

    public class CommandLineUtil : ICommandLineUtil
    {
    }

    public interface IProgramDataDirectoryHelper
    {
    }

    /// <summary>
    /// The one class here that needs an argument to be built, so whoever creates it must supply a
    /// string for applicationName.
    /// </summary>
    public class ProgramDataDirectoryHelper : IProgramDataDirectoryHelper
    {
        public ProgramDataDirectoryHelper(string applicationName)
        {
        }
    }
}
