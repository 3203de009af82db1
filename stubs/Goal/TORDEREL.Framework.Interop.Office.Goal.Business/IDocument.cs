// Stand-in for the Goal framework: a document open in the Office application.
using System;
using TORDEREL.Framework.Interop.Office.Goal.Common;

namespace TORDEREL.Framework.Interop.Office.Goal.Business
{
    public interface IDocument : IDisposable
    {
        string Fullname { get; }
        void Close(CloseOptions options);
    }
}
