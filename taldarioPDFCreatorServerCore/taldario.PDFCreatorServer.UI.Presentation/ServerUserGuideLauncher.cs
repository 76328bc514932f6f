using taldario.PDFCreator.Utilities.UserGuide;

// Registered in the container only; nothing in this project calls their members.
namespace taldario.PDFCreatorServer.UI.Presentation
{
    public class ServerUserGuideLauncher : IUserGuideLauncher
    {
    }
}
