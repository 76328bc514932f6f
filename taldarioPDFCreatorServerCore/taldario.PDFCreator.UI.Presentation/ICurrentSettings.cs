/*
 * Gives read access to one settings value of type T.
 */
namespace taldario.PDFCreator.UI.Presentation
{
    public interface ICurrentSettings<T>
    {
        T Settings { get; }
    }
}
