// Registered in the container only; nothing in this project calls their members.
namespace taldario.PDFCreator.UI.Presentation.Help
{
    public class HelpCommandHandler
    {
    }
}
