using taldario.PDFCreator.Conversion.ActionsInterface;

// Registered in the container; the jobs of this project call nothing of these.
namespace taldario.CustomScriptAction
{
    public interface ICustomScriptLoader
    {
    }

    public class CsScriptLoader : ICustomScriptLoader
    {
    }

    public interface ICustomScriptHandler
    {
    }

    public class CustomScriptHandler : ICustomScriptHandler
    {
    }

    public class PreConversionScriptAction : IAction
    {
    }

    public class PostConversionScriptAction : IAction
    {
    }
}
