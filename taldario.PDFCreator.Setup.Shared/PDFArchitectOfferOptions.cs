/*
 * Ways PDF Architect can be offered, with explicit numeric values that skip 1.
 */
namespace taldario.PDFCreator.Setup.Shared
{
    public enum PDFArchitectOfferOptions
    {
        NoPdfArchitect = 0,
        Included = 2,
        Mandatory = 3
    }
}
