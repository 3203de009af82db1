/*
 * Holds a named mutex, shared across processes, until it is disposed.
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business
{
    using System;
    using System.Threading;

    public sealed class ProcessSyncLock : IDisposable
    {
        private Mutex _mutex;

        public ProcessSyncLock(string mutexName)
        {
            _mutex = new Mutex(false, mutexName);
            try
            {
                _mutex.WaitOne();
            }
            catch (AbandonedMutexException)
            {
                // the mutex is ours now all the same
            }
        }

        public void Dispose()
        {
            if (_mutex != null)
            {
                _mutex.ReleaseMutex();
                _mutex.Dispose();
                _mutex = null;
            }
        }
    }
}
