// Registered in the container only; nothing in this project calls their members.
namespace taldario.Obsidian.Trigger
{
    public interface IInteractionRequest
    {
    }

    public class InteractionRequest : IInteractionRequest
    {
    }
}
