/*
 * Declares how to read the application version and format it as two-digit, three-digit or
 * build-number text.
 */
using System;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public interface IPDFCreatorVersionHelper
    {
        Version GetApplicationVersion();

        string FormatWithTwoDigits();

        string FormatWithThreeDigits();

        string FormatWithBuildNumber();
    }
}
