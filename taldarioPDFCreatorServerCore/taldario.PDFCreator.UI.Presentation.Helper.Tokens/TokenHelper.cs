// Registered in the container; the jobs of this project call nothing of these.
namespace taldario.PDFCreator.UI.Presentation.Helper.Tokens
{
    public interface ITokenHelper
    {
    }

    public class TokenHelper : ITokenHelper
    {
    }
}
