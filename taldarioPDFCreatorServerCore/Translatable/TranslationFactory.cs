// Registered in the container only; nothing in this project calls their members.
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
