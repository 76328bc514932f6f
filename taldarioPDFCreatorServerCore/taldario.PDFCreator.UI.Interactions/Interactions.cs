// Registered in the container; the jobs of this project call nothing of these.
namespace taldario.PDFCreator.UI.Interactions
{
    public class MessageInteraction
    {
    }

    public class InputInteraction
    {
    }
}
