// Registered in the container only; nothing in this project calls their members.
namespace taldario.PDFCreator.UI.Presentation.UserControls.Dialogs
{
    public class InputInteractionView
    {
    }
}
