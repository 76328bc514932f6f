/*
 * Contract that takes an Action and returns a Task the caller can await.
 */
using System;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Conversion.Jobs
{
    public interface IDispatcher
    {
        Task InvokeAsync(Action action);
    }
}
