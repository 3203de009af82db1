// Stand-in for the Goal framework: the receiver of a letter.
using System;

namespace TORDEREL.Framework.Interop.Office.Goal.Business
{
    public interface IReceiver : IDisposable
    {
        string ID { get; }
        string Name { get; }
    }
}
