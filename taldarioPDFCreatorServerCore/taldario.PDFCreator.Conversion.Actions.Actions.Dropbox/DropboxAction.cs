using taldario.PDFCreator.Conversion.ActionsInterface;

// Registered in the container; the jobs of this project call nothing of these.
namespace taldario.PDFCreator.Conversion.Actions.Actions.Dropbox
{
    public interface IDropboxService
    {
    }

    public class DropboxAction : IAction
    {
    }

    public class DropboxAppData
    {
        public DropboxAppData(string appKey)
        {
        }
    }
}
