using taldario.PDFCreator.Conversion.Jobs;

// Registered in the container only; nothing in this project calls their members.
namespace taldario.PDFCreator.Conversion.Ghostscript
{
    public class GhostScriptPrinter : IJobPrinter
    {
    }

    public interface IGhostscriptDiscovery
    {
    }

    public class GhostscriptDiscovery : IGhostscriptDiscovery
    {
    }
}
