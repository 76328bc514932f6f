/*
 * Declares IPdfArchitectTool as an interface with no members.
 */
namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public interface IPdfArchitectTool
    {
    }
}
