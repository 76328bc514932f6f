// Registered in the container only; nothing in this project calls their members.
namespace taldario.Obsidian.Interaction
{
    public interface IInteractionInvoker
    {
    }

    public class InteractionInvoker : IInteractionInvoker
    {
    }
}
