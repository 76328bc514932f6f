// Registered in the container; the jobs of this project call nothing of these.
namespace taldario.PDFCreator.Utilities.Process
{
    public interface IProcessStarter
    {
    }

    public class ProcessStarter : IProcessStarter
    {
    }
}
