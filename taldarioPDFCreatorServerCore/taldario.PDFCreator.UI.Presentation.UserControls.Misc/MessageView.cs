// Registered in the container; the jobs of this project call nothing of these.
namespace taldario.PDFCreator.UI.Presentation.UserControls.Misc
{
    public class MessageView
    {
    }
}
