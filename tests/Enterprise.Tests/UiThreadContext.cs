using System;
using System.Threading;
using System.Windows.Forms;

namespace Enterprise.Tests
{
    /// <summary>
    /// Mono's WindowsFormsSynchronizationContext posts to the thread that made the process's first control, which in a
    /// test run need not be the test's thread. While this context is set, posts go to the test thread's own message
    /// queue, as a program's one UI thread gets them, and controls made meanwhile keep it.
    /// </summary>
    internal sealed class UiThreadContext : SynchronizationContext, IDisposable
    {
        private readonly SynchronizationContext _previous = Current;
        private readonly Control _thread = new Control();

        public UiThreadContext()
        {
            _thread.CreateControl();
            GC.KeepAlive(_thread.Handle);
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SetSynchronizationContext(this);
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            _thread.BeginInvoke(d, state);
        }

        public void Dispose()
        {
            WindowsFormsSynchronizationContext.AutoInstall = true;
            SetSynchronizationContext(_previous);
            _thread.Dispose();
        }
    }
}
