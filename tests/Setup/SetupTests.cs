/*
 * Checks two setup helpers: how offer parameters are filled with and without a campaign, and how
 * an offer option string is parsed.
 */
using System;
using EditionBase;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using Xunit;

namespace Tests.Setup
{
    public class SetupTests
    {
        [Fact]
        public void PdfArchitectParameters_CampaignSetsKey1_OtherwiseInstallKindDoes()
        {
            var withCampaign = PdfArchitectParameters.CreateFromCampaign("spring", "k2", "/x");
            // With a campaign, Key1 repeats the campaign name and the extra registry parameters
            // pass through.
            Assert.Equal(("spring", "spring", "k2", "/x"), (withCampaign.Campaign, withCampaign.Key1, withCampaign.Key2, withCampaign.PDFArchitectAdditionalRegParams));

            var newInstall = PdfArchitectParameters.CreateWithoutCampaign("k2", false);
            var update = PdfArchitectParameters.CreateWithoutCampaign("k2", true);
            // Without a campaign, the campaign is "default" and Key1 depends on the update flag;
            // an update keeps Key2, while a new install gets empty extra parameters.
            Assert.Equal(("default", "inst_pdfcreator_new", ""), (newInstall.Campaign, newInstall.Key1, newInstall.PDFArchitectAdditionalRegParams));
            Assert.Equal(("default", "inst_pdfcreator_existing", "k2"), (update.Campaign, update.Key1, update.Key2));
        }

        [Fact]
        public void ArchitectOfferHelper_ReadsBlankNamesAndNumbers_RejectsOthers()
        {
            var helper = new ArchitectOfferHelper();
            // Blank input gives NoPdfArchitect, while option names and numbers are accepted and
            // text such as "5x" throws ArgumentException.
            Assert.Equal(PDFArchitectOfferOptions.NoPdfArchitect, helper.GetPDFArchitectOfferOption(" "));
            Assert.Equal(PDFArchitectOfferOptions.Mandatory, helper.GetPDFArchitectOfferOption("Mandatory"));
            Assert.Equal(PDFArchitectOfferOptions.Included, helper.GetPDFArchitectOfferOption("2"));
            Assert.Throws<ArgumentException>(() => helper.GetPDFArchitectOfferOption("5x"));
        }
    }
}
