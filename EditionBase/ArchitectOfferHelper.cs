/*
 * Maps a resource string to a PDF Architect offer option. Blank input means no offer, a defined
 * member name or number is returned, and anything else throws an ArgumentException.
 */
using System;
using taldario.PDFCreator.Setup.Shared;

namespace EditionBase
{
    public class ArchitectOfferHelper
    {
        public PDFArchitectOfferOptions GetPDFArchitectOfferOption(string pdfArchitectResourceString)
        {
            // Null, empty or whitespace-only input returns NoPdfArchitect here and never reaches
            // the parse or its exception.
            if (string.IsNullOrWhiteSpace(pdfArchitectResourceString))
                return PDFArchitectOfferOptions.NoPdfArchitect;

            // Enum.TryParse accepts a member name, case-sensitive, or a numeric string, even one
            // that names no option.
            if (!Enum.TryParse<PDFArchitectOfferOptions>(pdfArchitectResourceString, out PDFArchitectOfferOptions pdfArchitectOptions)
                || !Enum.IsDefined(typeof(PDFArchitectOfferOptions), pdfArchitectOptions))
                throw new ArgumentException("The PDF Architect resource string must be 0 or 2 or 3!");

            // Only values IsDefined accepts get here. A numeric string with no matching member has
            // already thrown.
            return pdfArchitectOptions;
        }
    }
}
