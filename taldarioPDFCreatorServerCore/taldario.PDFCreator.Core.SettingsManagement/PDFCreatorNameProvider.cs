// Registered in the container; the jobs of this project call nothing of these.
namespace taldario.PDFCreator.Core.SettingsManagement
{
    public interface IPDFCreatorNameProvider
    {
    }

    public class PDFCreatorNameProvider : IPDFCreatorNameProvider
    {
    }
}
