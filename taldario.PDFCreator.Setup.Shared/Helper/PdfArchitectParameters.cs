/*
 * Holds the campaign and two key values for a PDF Architect setup. Because the constructor is
 * private, instances come only from the two factory methods below.
 */
namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class PdfArchitectParameters
    {
        private PdfArchitectParameters(string campaign, string key1, string key2, string pdfArchitectAdditionalRegParams = "")
        {
            Campaign = campaign;
            Key1 = key1;
            Key2 = key2;
            PDFArchitectAdditionalRegParams = pdfArchitectAdditionalRegParams;
        }

        public string Campaign { get; }
        public string Key1 { get; }
        public string Key2 { get; }
        public string PDFArchitectAdditionalRegParams { get; }

        public static PdfArchitectParameters CreateFromCampaign(string campaign, string key2, string pdfArchitectAdditionalRegParams)
        {
            // The campaign value fills both Campaign and Key1.
            return new PdfArchitectParameters(campaign, campaign, key2, pdfArchitectAdditionalRegParams);
        }

        public static PdfArchitectParameters CreateWithoutCampaign(string key2, bool isUpdate)
        {
            // Key1 depends only on whether this is an update. Campaign becomes "default", and the
            // additional parameters are an empty string.
            var key1 = isUpdate ? "inst_pdfcreator_existing" : "inst_pdfcreator_new";
            return new PdfArchitectParameters("default", key1, key2, "");
        }
    }
}
