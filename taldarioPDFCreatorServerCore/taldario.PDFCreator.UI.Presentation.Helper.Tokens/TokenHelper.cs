// Registered in the container only; nothing in this project calls their members.
namespace taldario.PDFCreator.UI.Presentation.Helper.Tokens
{
    public interface ITokenHelper
    {
    }

    public class TokenHelper : ITokenHelper
    {
    }
}
