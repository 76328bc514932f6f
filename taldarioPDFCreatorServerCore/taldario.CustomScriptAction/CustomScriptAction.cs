using taldario.PDFCreator.Conversion.ActionsInterface;

// Registered in the container only; nothing in this project calls their members.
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
