// Stand-in for the Goal framework: a group of receivers (such as the clients) and the way to find
// a letter's receiver in it.
using System;
using TORDEREL.Framework.Interop.Office.Goal.Common;

namespace TORDEREL.Framework.Interop.Office.Goal.Business
{
    public interface IReceiverGroup : IDisposable
    {
        ReceiverGroupID ID { get; }
        IReceiver ProvideReceiver(IMetaData metadata);
    }
}
