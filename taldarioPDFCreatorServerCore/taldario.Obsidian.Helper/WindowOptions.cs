// Registered in the container; the jobs of this project call nothing of these.
namespace taldario.Obsidian.Helper
{
    public class WindowOptions
    {
    }
}
