// Registered in the container only; nothing in this project calls their members.
namespace taldario.PDFCreator.Utilities.UserGuide
{
    public interface IUserGuideLauncher
    {
    }
}
