using taldario.PDFCreator.Conversion.Settings;

namespace taldario.PDFCreatorServer.Service.ServiceCore.Factories
{
    public static class ConversionProfileFactory
    {
        /// <summary>
        /// A new queue with the default values.
        /// </summary>
        public static ConversionProfile BuildConversionProfile()
        {
            return new ConversionProfile();
        }
    }
}
