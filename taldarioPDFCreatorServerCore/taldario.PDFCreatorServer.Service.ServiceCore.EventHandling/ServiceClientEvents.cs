/*
 * Carries the service's notices to a monitoring client as events. Service code calls the Raise
 * methods through IServiceClientEvents, and listeners subscribe to the events of
 * ServiceClientEvents. Job notices carry an InformJobArgs with the jobs concerned. The interface
 * exposes RequestReloadSettings only as an event, with no way to raise it; raising it takes
 * RaiseRequestReloadSettings on the class.
 */
using System;
using System.Collections.Generic;
using taldario.PDFCreator.Conversion.Jobs.Jobs;

namespace taldario.PDFCreatorServer.Service.ServiceCore.EventHandling
{
    public interface IServiceClientEvents
    {
        event EventHandler RequestReloadSettings;

        void RaiseServiceStarted();

        void RaiseServiceStopped();

        void RaiseConnectionChanged(bool isConnected);

        void RaiseJobStarted(InformJobArgs args);

        void RaiseJobFinished(InformJobArgs args);

        void RaiseJobFailed(InformJobArgs args);
    }

    /// <summary>
    /// What the monitoring client hears of the service; each Raise method raises the event of the
    /// same name.
    /// </summary>
    public class ServiceClientEvents : IServiceClientEvents
    {
        public event EventHandler RequestReloadSettings;
        public event EventHandler ServiceStarted;
        public event EventHandler ServiceStopped;
        public event EventHandler<bool> ConnectionChanged;
        public event EventHandler<InformJobArgs> JobStarted;
        public event EventHandler<InformJobArgs> JobFinished;
        public event EventHandler<InformJobArgs> JobFailed;

        /// <summary>
        /// The ?. operator reads the delegate once, so with no subscribers each Raise method does
        /// nothing, and a handler removed in the meantime causes no null error.
        /// </summary>
        public void RaiseRequestReloadSettings() => RequestReloadSettings?.Invoke(this, EventArgs.Empty);

        public void RaiseServiceStarted() => ServiceStarted?.Invoke(this, EventArgs.Empty);

        public void RaiseServiceStopped() => ServiceStopped?.Invoke(this, EventArgs.Empty);

        public void RaiseConnectionChanged(bool isConnected) => ConnectionChanged?.Invoke(this, isConnected);

        public void RaiseJobStarted(InformJobArgs args) => JobStarted?.Invoke(this, args);

        public void RaiseJobFinished(InformJobArgs args) => JobFinished?.Invoke(this, args);

        public void RaiseJobFailed(InformJobArgs args) => JobFailed?.Invoke(this, args);
    }

    public class InformJobArgs : EventArgs
    {
        /// <summary>
        /// Keeps the list it is given rather than a copy, so later changes to that list show
        /// through Jobs.
        /// </summary>
        public InformJobArgs(List<Job> jobs)
        {
            Jobs = jobs;
        }

        public List<Job> Jobs { get; }
    }
}
