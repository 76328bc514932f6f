using taldario.PDFCreator.Conversion.Actions.Actions.Dropbox;

// Registered in the container; the jobs of this project call nothing of these.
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
