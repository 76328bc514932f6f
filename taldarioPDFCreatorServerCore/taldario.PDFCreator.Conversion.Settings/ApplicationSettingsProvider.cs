/*
 * Declares the application-settings provider contract and a class built from a delegate that
 * yields ApplicationSettings.
 */
using System;

namespace taldario.PDFCreator.Conversion.Settings
{
    public interface IAppSettingsProvider
    {
    }

    public class ApplicationSettingsProvider : IAppSettingsProvider
    {
        public ApplicationSettingsProvider(Func<ApplicationSettings> getSettings)
        {
        }
    }
}
