/*
 * Contract for reading the application language and raising LanguageChanged when it changes.
 */
using System;

namespace taldario.PDFCreator.Core.SettingsManagementInterface
{
    public interface IApplicationLanguageProvider
    {
        event EventHandler<LanguageChangedEventArgs> LanguageChanged;

        string GetApplicationLanguage();
    }

    public class LanguageChangedEventArgs : EventArgs
    {
    }
}
