// Registered in the container only; nothing in this project calls their members.
namespace taldario.PDFCreator.Utilities.Process
{
    public interface IProcessStarter
    {
    }

    public class ProcessStarter : IProcessStarter
    {
    }
}
