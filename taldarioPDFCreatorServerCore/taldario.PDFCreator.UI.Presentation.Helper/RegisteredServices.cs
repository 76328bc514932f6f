// Registered in the container only; nothing in this project calls their members.
namespace taldario.PDFCreator.UI.Presentation.Helper
{
    public interface IUserGuideHelper
    {
    }

    public class UserGuideHelper : IUserGuideHelper
    {
    }

    public interface IClipboardService
    {
    }

    public class ClipboardService : IClipboardService
    {
    }

    public interface ISoundPlayer
    {
    }

    public class SoundPlayer : ISoundPlayer
    {
    }

    /// <summary>
    /// Takes the highlight color of the user interface, which does not run here.
    /// </summary>
    public class HighlightColorRegistration
    {
        public HighlightColorRegistration(System.Windows.Media.Color highlightColor)
        {
        }
    }
}
