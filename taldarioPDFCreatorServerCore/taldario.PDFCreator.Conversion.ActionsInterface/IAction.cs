// Registered in the container only; nothing in this project calls their members.
namespace taldario.PDFCreator.Conversion.ActionsInterface
{
    public interface IAction
    {
    }

    public interface IActionOrderHelper
    {
    }
}
