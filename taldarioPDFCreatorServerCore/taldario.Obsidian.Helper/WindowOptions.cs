// Registered in the container only; nothing in this project calls their members.
namespace taldario.Obsidian.Helper
{
    public class WindowOptions
    {
    }
}
