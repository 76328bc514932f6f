/*
 * Declares InstallCheckProperties, a class with no members or state.
 */
namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class InstallCheckProperties
    {
    }
}
