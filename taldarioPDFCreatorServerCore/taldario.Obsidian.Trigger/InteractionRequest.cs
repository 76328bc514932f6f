// Registered in the container; the jobs of this project call nothing of these.
namespace taldario.Obsidian.Trigger
{
    public interface IInteractionRequest
    {
    }

    public class InteractionRequest : IInteractionRequest
    {
    }
}
