/*
 * Thirteen action classes without members, each implementing IAction. ScriptAction also implements
 * IScriptActionHelper, so one instance can be handed out for either interface.
 */
using taldario.PDFCreator.Conversion.ActionsInterface;

// Registered in the container only; nothing in this project calls their members.
namespace taldario.PDFCreator.Conversion.Actions.Actions
{
    public interface IScriptActionHelper
    {
    }

    /// <summary>
    /// The only class here with two interfaces, so a container can resolve either IAction or
    /// IScriptActionHelper to this type.
    /// </summary>
    public class ScriptAction : IAction, IScriptActionHelper
    {
    }

    public class UserTokensAction : IAction
    {
    }

    public class CoverAction : IAction
    {
    }

    public class AttachmentAction : IAction
    {
    }

    public class BackgroundAction : IAction
    {
    }

    public class WatermarkAction : IAction
    {
    }

    public class StampAction : IAction
    {
    }

    public class PageNumbersAction : IAction
    {
    }

    public class EncryptionAction : IAction
    {
    }

    public class SigningAction : IAction
    {
    }

    public class PrintingAction : IAction
    {
    }

    public class SmtpMailAction : IAction
    {
    }

    public class HttpAction : IAction
    {
    }
}
