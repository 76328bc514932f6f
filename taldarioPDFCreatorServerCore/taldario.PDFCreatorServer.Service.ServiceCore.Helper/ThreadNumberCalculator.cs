// Registered in the container; the jobs of this project call nothing of these.
namespace taldario.PDFCreatorServer.Service.ServiceCore.Helper
{
    public interface IThreadNumberCalculator
    {
    }

    public class ThreadNumberCalculator : IThreadNumberCalculator
    {
    }
}
