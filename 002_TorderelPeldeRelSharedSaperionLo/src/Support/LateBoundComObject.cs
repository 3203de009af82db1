/*
 * Base of every wrapper: holds the archive's automation object, created by ProgID through the
 * project's ProgID helper or handed in, and calls its members by name through late binding,
 * ignoring case. Before each call the native object is guarded (created when missing).
 */
namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api.Support
{
    using System;
    using System.Reflection;
    using Torderel.PeldeRel.Shared.Interfaces.Utilities;
    using Torderel.PeldeRel.Shared.Saperion.Interfaces.Infrastructure;

    /// <summary>
    /// Late-bound access to a COM automation object (IDispatch) by member name.
    /// </summary>
    public abstract class LateBoundComObject : IDisposable, INativeObjectSupplier, ISupportDisableGuardNativeObject
    {
        private const BindingFlags Binding = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;

        private readonly string _progId;

        /// <summary>
        /// Binds to a new instance of the coclass registered under <paramref name="progId"/>.
        /// </summary>
        protected LateBoundComObject(string progId)
        {
            _progId = progId;
            Obj = ProgIdActivator.CreateInstance(progId);
        }

        /// <summary>
        /// Binds to an existing automation object.
        /// </summary>
        protected LateBoundComObject(object comObj)
        {
            Obj = comObj;
        }

        /// <summary>
        /// The automation object currently held.
        /// </summary>
        protected object Obj { get; set; }

        public object NativeObject => Obj;

        public bool DisableGuarding { get; set; }

        /// <summary>
        /// Makes sure a native object is available; creates it by ProgID when none is held.
        /// </summary>
        public virtual object GuardNativeObject(string progId = null)
        {
            if (Obj == null && !DisableGuarding)
            {
                Obj = ProgIdActivator.CreateInstance(progId ?? _progId);
            }
            return Obj;
        }

        /// <summary>
        /// Drops the current native object and creates a new one.
        /// </summary>
        public void ResetNativeObject(string progId = null)
        {
            Dispose(true);
            Obj = null;
            GuardNativeObject(progId);
        }

        public void AssureValid()
        {
            if (GuardNativeObject() == null)
            {
                throw new InvalidOperationException(string.Format("no native object for '{0}'", _progId ?? GetType().Name));
            }
        }

        public object Invoke(string name, params object[] args)
        {
            return Call(name, BindingFlags.InvokeMethod, args);
        }

        public object this[string name]
        {
            get { return Call(name, BindingFlags.GetProperty, null); }
            set { Call(name, BindingFlags.SetProperty, new[] { value }); }
        }

        /// <summary>
        /// Reads a (parameterised) property.
        /// </summary>
        public object Property(string name, params object[] args)
        {
            return Call(name, BindingFlags.GetProperty | BindingFlags.InvokeMethod, args);
        }

        public object InvokeIndexField(string name, int index)
        {
            return Call(name, BindingFlags.GetProperty | BindingFlags.InvokeMethod, new object[] { index });
        }

        public object InvokeWithProperty(string name, object value)
        {
            return Call(name, BindingFlags.GetProperty | BindingFlags.InvokeMethod, value == null ? null : new[] { value });
        }

        /// <summary>
        /// The native object behind a wrapper, or the value itself when it is none.
        /// </summary>
        public static object AsNativeInterface(object value)
        {
            var supplier = value as INativeObjectSupplier;
            return supplier != null ? supplier.NativeObject : value;
        }

        private object Call(string name, BindingFlags flags, object[] args)
        {
            object target = GuardNativeObject();
            if (target == null)
            {
                throw new InvalidOperationException(string.Format("no native object to call '{0}'", name));
            }
            try
            {
                return target.GetType().InvokeMember(name, flags | Binding, null, target, args);
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                throw ex.InnerException;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Obj = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
