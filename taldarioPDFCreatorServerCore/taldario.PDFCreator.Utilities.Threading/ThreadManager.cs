// Registered in the container; the jobs of this project call nothing of these.
namespace taldario.PDFCreator.Utilities.Threading
{
    public interface IThreadManager
    {
    }

    public class ThreadManager : IThreadManager
    {
    }
}
