using taldario.PDFCreator.Conversion.ActionsInterface;

// Registered in the container; the jobs of this project call nothing of these.
namespace taldario.PDFCreator.Conversion.Actions
{
    public class ActionOrderHelper : IActionOrderHelper
    {
    }
}
