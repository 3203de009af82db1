// Stand-in for the Goal framework: the Office application as the mass-letter framework sees it.
using TORDEREL.Framework.Interop.Office.Goal.Business;
using TORDEREL.Framework.Interop.Office.Goal.ComponentInterface;

namespace TORDEREL.Framework.Interop.Office.Goal.Base
{
    public interface IApplication6
    {
        bool IsRunning { get; }
        void Connect();
        IDocuments Documents { get; }
        IExtensions Extensions { get; }
    }
}
