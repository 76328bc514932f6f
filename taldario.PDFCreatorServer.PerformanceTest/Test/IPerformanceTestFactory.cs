/*
 * Declares how a performance test is built from a preset and general settings, plus a setup check.
 */
namespace taldario.PDFCreatorServer.PerformanceTest.Test
{
    internal interface IPerformanceTestFactory
    {
        PerformanceTest BuildPerformanceTest(Preset preset, GeneralSettings settings);

        bool CheckSetup();
    }
}
