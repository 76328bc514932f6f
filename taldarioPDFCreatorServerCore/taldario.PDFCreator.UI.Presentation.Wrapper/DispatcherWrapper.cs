using System;
using System.Threading.Tasks;
using System.Windows.Threading;
using taldario.PDFCreator.Conversion.Jobs;

namespace taldario.PDFCreator.UI.Presentation.Wrapper
{
    /// <summary>
    /// Runs actions on the dispatcher of the thread that created the wrapper; that thread must run
    /// its dispatcher for the actions to run.
    /// </summary>
    public class DispatcherWrapper : IDispatcher
    {
        private readonly Dispatcher _dispatcher = Dispatcher.CurrentDispatcher;

        public Task InvokeAsync(Action action)
        {
            var done = new TaskCompletionSource<bool>();
            _dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    action();
                    done.SetResult(true);
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            }));
            return done.Task;
        }
    }

    public class DispatcherFactory
    {
        public IDispatcher CreateDispatcher()
        {
            return new DispatcherWrapper();
        }
    }
}
