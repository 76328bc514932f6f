// Registered in the container; the jobs of this project call nothing of these.
namespace taldario.Obsidian.Interaction
{
    public interface IInteractionInvoker
    {
    }

    public class InteractionInvoker : IInteractionInvoker
    {
    }
}
