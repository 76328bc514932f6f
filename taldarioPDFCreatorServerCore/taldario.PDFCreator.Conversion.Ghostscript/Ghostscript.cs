using taldario.PDFCreator.Conversion.Jobs;

// Registered in the container; the jobs of this project call nothing of these.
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
