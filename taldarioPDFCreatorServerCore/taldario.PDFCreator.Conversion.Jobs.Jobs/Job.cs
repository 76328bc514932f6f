namespace taldario.PDFCreator.Conversion.Jobs.Jobs
{
    /// <summary>
    /// A print job on its way through the service; it travels to monitoring clients as JSON.
    /// </summary>
    public class Job
    {
        public Job(JobInfo.JobInfo jobInfo)
        {
            JobInfo = jobInfo;
        }

        public JobInfo.JobInfo JobInfo { get; }
    }
}
