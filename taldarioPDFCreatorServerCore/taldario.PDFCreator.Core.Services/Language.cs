/*
 * Plain data describing one language: names, ISO code and CultureInfo.
 */
using System.Globalization;

namespace taldario.PDFCreator.Core.Services
{
    public class Language
    {
        public string CommonName { get; set; }
        public CultureInfo CultureInfo { get; set; }
        public string Iso2 { get; set; }
        public string NativeName { get; set; }
    }
}
