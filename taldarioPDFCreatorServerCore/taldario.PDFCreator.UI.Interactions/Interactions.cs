// Registered in the container only; nothing in this project calls their members.
namespace taldario.PDFCreator.UI.Interactions
{
    public class MessageInteraction
    {
    }

    public class InputInteraction
    {
    }
}
