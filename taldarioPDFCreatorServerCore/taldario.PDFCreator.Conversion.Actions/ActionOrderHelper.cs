using taldario.PDFCreator.Conversion.ActionsInterface;

// Registered in the container only; nothing in this project calls their members.
namespace taldario.PDFCreator.Conversion.Actions
{
    public class ActionOrderHelper : IActionOrderHelper
    {
    }
}
