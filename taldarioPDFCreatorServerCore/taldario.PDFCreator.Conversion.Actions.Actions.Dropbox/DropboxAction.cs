using taldario.PDFCreator.Conversion.ActionsInterface;

// Registered in the container only; nothing in this project calls their members.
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
