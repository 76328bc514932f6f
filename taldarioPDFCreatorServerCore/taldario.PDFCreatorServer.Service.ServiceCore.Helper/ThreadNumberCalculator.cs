// Registered in the container only; nothing in this project calls their members.
namespace taldario.PDFCreatorServer.Service.ServiceCore.Helper
{
    public interface IThreadNumberCalculator
    {
    }

    public class ThreadNumberCalculator : IThreadNumberCalculator
    {
    }
}
