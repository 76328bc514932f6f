/*
 * Contract for the current language, the available languages, a translation check, and best-match
 * lookup by culture or by name.
 */
using System.Collections.Generic;
using System.Globalization;


namespace taldario.PDFCreator.Core.Services.Translation
{
    public interface ILanguageProvider
    {
        Language CurrentLanguage { get; }

        IEnumerable<Language> GetAvailableLanguages();

        bool HasTranslation(string language);

        Language FindBestLanguage(CultureInfo culture);

        Language FindBestLanguage(string language);
    }
}
