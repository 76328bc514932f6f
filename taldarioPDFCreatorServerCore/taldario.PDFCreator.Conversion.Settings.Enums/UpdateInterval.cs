/*
 * Update intervals, stored by name; ApplicationSettings defaults to Weekly.
 */
namespace taldario.PDFCreator.Conversion.Settings.Enums
{
    public enum UpdateInterval
    {
        Never,
        Daily,
        Weekly,
        Monthly
    }
}
