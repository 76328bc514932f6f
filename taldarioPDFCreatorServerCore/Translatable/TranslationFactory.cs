// Registered in the container; the jobs of this project call nothing of these.
namespace Translatable
{
    public interface ITranslationFactory
    {
    }

    public class TranslationFactory : ITranslationFactory
    {
        /// <summary>
        /// Without a translation source, the built-in texts are used.
        /// </summary>
        public TranslationFactory(object translationSource)
        {
        }
    }
}
