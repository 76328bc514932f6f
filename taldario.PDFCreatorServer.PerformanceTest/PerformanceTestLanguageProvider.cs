/*
 * Fixed, English-only language provider. Every lookup returns the same English Language based on
 * the invariant culture, and no translation is reported as available.
 */
using taldario.PDFCreator.Core.Services;
using taldario.PDFCreator.Core.Services.Translation;
using taldario.PDFCreator.Core.SettingsManagementInterface;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace taldario.PDFCreatorServer.PerformanceTest
{
    public class PerformanceTestLanguageProvider : IApplicationLanguageProvider, ILanguageProvider
    {
        public event EventHandler<LanguageChangedEventArgs> LanguageChanged;

        public string GetApplicationLanguage()
        {
            return "en";
        }

        /// <summary>
        /// Each read builds a new Language object, so two reads have equal content but are
        /// different references.
        /// </summary>
        public Language CurrentLanguage => new Language()
        {
            CommonName = "English",
            CultureInfo = CultureInfo.InvariantCulture,
            Iso2 = "en",
            NativeName = "English"
        };


        public IEnumerable<Language> GetAvailableLanguages()
        {
            return new Language[] { CurrentLanguage };
        }


        /// <summary>
        /// Returns false for any language, including "en".
        /// </summary>
        public bool HasTranslation(string language)
        {
            return false;
        }

        /// <summary>
        /// Both overloads ignore the argument and return English.
        /// </summary>
        public Language FindBestLanguage(CultureInfo culture)
        {
            return CurrentLanguage;
        }

        public Language FindBestLanguage(string language)
        {
            return CurrentLanguage;
        }
    }
}
