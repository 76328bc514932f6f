/*
 * Prints the PDF Architect offer option for each argument, or the ArgumentException message when
 * one is rejected. It then prints the parameters built for a campaign, a new install and an
 * update.
 */
using System;
using EditionBase;
using taldario.PDFCreator.Setup.Shared.Helper;

namespace SetupExample
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            var offerHelper = new ArchitectOfferHelper();
            foreach (var resourceString in args)
            {
                try
                {
                    Console.WriteLine($"\"{resourceString}\" -> {offerHelper.GetPDFArchitectOfferOption(resourceString)}");
                }
                catch (ArgumentException e)
                {
                    Console.WriteLine($"\"{resourceString}\" -> {e.Message}");
                }
            }

            // These show how the two factory methods fill Campaign, Key1, Key2 and the extra
            // parameters; the last two differ only in the bool argument.
            Print("campaign", PdfArchitectParameters.CreateFromCampaign("spring_sale", "setup", "/channel=web"));
            Print("new install", PdfArchitectParameters.CreateWithoutCampaign("setup", false));
            Print("update", PdfArchitectParameters.CreateWithoutCampaign("setup", true));
        }

        private static void Print(string label, PdfArchitectParameters parameters)
        {
            Console.WriteLine($"{label}: Campaign={parameters.Campaign} Key1={parameters.Key1} Key2={parameters.Key2} AdditionalRegParams={parameters.PDFArchitectAdditionalRegParams}");
        }
    }
}
