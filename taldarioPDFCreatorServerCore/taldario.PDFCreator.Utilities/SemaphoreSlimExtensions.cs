/*
 * Runs an action or an async function while holding one slot of the semaphore. It waits for the
 * slot asynchronously and releases it in finally, so an exception still frees the slot.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Utilities
{
    public static class SemaphoreSlimExtensions
    {
        public static async Task RunSynchronized(this SemaphoreSlim semaphore, Action action)
        {
            await semaphore.WaitAsync();
            try
            {
                action();
            }
            finally
            {
                semaphore.Release();
            }
        }

        public static async Task<T> RunSynchronized<T>(this SemaphoreSlim semaphore, Func<Task<T>> function)
        {
            await semaphore.WaitAsync();
            try
            {
                // The slot is held until the function's task has finished, not only until the task
                // is created.
                return await function();
            }
            finally
            {
                semaphore.Release();
            }
        }
    }
}
