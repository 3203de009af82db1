/*
 * Holds one traced scope's data between the adapter's GetScopeObject, BeginScope and EndScope
 * calls, and times the scope with a stopwatch started in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Torderel.PeldeRel.OI.AddIn.OfficeApp.Tracing
{
    /// <summary class="code">
    /// Represents OI specific scope object.
    /// </summary>
    /// <seealso cref="#IDisposable" />
    public sealed class OiEnvironmentScope : IDisposable
    {
        public OiEnvironmentScope()
        {
            Watch = Stopwatch.StartNew();
        }


        /// <summary class="code">
        /// Releases all resources used by current <see cref="OiEnvironmentScope"/> instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true);
        }


        public string Text { get; set; }
        public object Instance { get; set; }
        public IReadOnlyCollection<object> Arguments { get; set; }
        public string Configuration { get; set; }

        /// <summary>
        /// Set by BeginScope to "Type.Method" or null; EndScope reads it.
        /// </summary>
        public string ScopedMethod { get; set; }

        public long Duration
        {
            get
            {
                long duration = 0;

                // One-shot: the first read stops the watch, returns whole elapsed milliseconds and
                // drops the watch. Any later read, or a read after Dispose, returns 0.
                if (Watch != null && Watch.IsRunning)
                {
                    Watch.Stop();
                    duration = Watch.ElapsedMilliseconds;
                    Watch = null;
                }

                return duration;
            }
        }

        private Stopwatch Watch { get; set; }


        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                Text = null;
                Arguments = null;
                Instance = null;
                Configuration = null;
                ScopedMethod = null;

                // A watch that was never read is stopped and dropped without its time being
                // reported.
                if (Watch != null && Watch.IsRunning)
                {
                    Watch.Stop();
                    Watch = null;
                }
            }
        }
    }
}
