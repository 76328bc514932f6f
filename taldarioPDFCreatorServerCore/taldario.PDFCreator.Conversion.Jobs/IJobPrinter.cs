// Registered in the container; the jobs of this project call nothing of these.
namespace taldario.PDFCreator.Conversion.Jobs
{
    public interface IJobPrinter
    {
    }
}
