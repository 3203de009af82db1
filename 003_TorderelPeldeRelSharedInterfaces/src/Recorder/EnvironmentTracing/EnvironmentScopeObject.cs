/*
 * Wraps an optional native IDisposable, and Empty is the default value with nothing wrapped.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.EnvironmentTracing
{
    using System;

    internal struct EnvironmentScopeObject : IDisposable
    {
        private static readonly EnvironmentScopeObject EmptyInstance;

        internal static EnvironmentScopeObject Empty
        {
            get
            {
                return EmptyInstance;
            }
        }

        internal IDisposable NativeScopeObject { get; set; }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Disposes the wrapped object and clears the property, so a second Dispose on the same
        /// variable does nothing.
        /// </summary>
        private void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                if (NativeScopeObject != null)
                {
                    NativeScopeObject.Dispose();
                    NativeScopeObject = null;
                }
            }
        }

    }
}
