using taldario.PDFCreator.Utilities.UserGuide;

// Registered in the container; the jobs of this project call nothing of these.
namespace taldario.PDFCreatorServer.UI.Presentation
{
    public class ServerUserGuideLauncher : IUserGuideLauncher
    {
    }
}
