using taldario.PDFCreator.Conversion.Actions.Actions.Dropbox;

// Registered in the container only; nothing in this project calls their members.
namespace taldario.PDFCreator.Conversion.Dropbox
{
    public interface IDropboxTokenCache
    {
    }

    public class DropboxTokenCache : IDropboxTokenCache
    {
    }

    public class DropboxService : IDropboxService
    {
    }

    public static class DropboxAppKey
    {
        /// <summary>
        /// No key is shipped with this build.
        /// </summary>
        public static string Encrypted_DropboxAppKey = "";
    }
}
