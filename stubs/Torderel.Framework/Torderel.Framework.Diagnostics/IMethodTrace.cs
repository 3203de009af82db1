// Stand-in for Torderel.Framework (diagnostics): the scope of one traced method call.
using System;

namespace Torderel.Framework.Diagnostics
{
    public interface IMethodTrace : IDisposable
    {
        string MethodName { get; }

        object ReturnValue { get; set; }

        void SetReturnValue(object returnValue);

        void SetMethodReturnValue(object returnValue);
    }
}
