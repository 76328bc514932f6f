// Registered in the container only; nothing in this project calls their members.
namespace taldario.PDFCreator.Utilities.Threading
{
    public interface IThreadManager
    {
    }

    public class ThreadManager : IThreadManager
    {
    }
}
