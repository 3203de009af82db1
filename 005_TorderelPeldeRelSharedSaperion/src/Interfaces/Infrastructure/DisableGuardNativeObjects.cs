/*
 * Switches native-object guarding off for a scope. Guard rejects null and returns a disposable
 * that sets DisableGuarding to true on objects implementing ISupportDisableGuardNativeObject, then
 * back to its earlier value on Dispose, so callers wrap the work in a using block. Any other object gets a
 * guard that does nothing.
 */
using System;

namespace Torderel.PeldeRel.Shared.Saperion.Interfaces.Infrastructure
{
    public static class DisableGuardNativeObject
    {
        public static IDisposable Guard(object saperionObject)
        {
            if (saperionObject == null)
            {
                throw new ArgumentNullException("saperionObject", "NO saperion-object given!");
            }

            return new NativeObjectGuard(saperionObject);
        }
    }

    internal sealed class NativeObjectGuard : IDisposable
    {
        private ISupportDisableGuardNativeObject DisableGuardSupporter { get; set; }

        private bool previousDisableGuarding;

        internal NativeObjectGuard(object saperionObject)
        {
            this.DisableGuardSupporter = saperionObject as ISupportDisableGuardNativeObject;

            if (this.DisableGuardSupporter != null)
            {
                this.previousDisableGuarding = this.DisableGuardSupporter.DisableGuarding;
                this.DisableGuardSupporter.DisableGuarding = true;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposing && this.DisableGuardSupporter != null)
            {
                // Restores the value found before the guard was created.
                this.DisableGuardSupporter.DisableGuarding = this.previousDisableGuarding;
            }
        }
    }
}
