// Registered in the container only; nothing in this project calls their members.
namespace taldario.PDFCreator.Core.SettingsManagement
{
    public interface IPDFCreatorNameProvider
    {
    }

    public class PDFCreatorNameProvider : IPDFCreatorNameProvider
    {
    }
}
