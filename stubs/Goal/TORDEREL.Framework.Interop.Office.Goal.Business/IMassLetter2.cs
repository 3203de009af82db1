// Stand-in for the Goal framework: a mass letter with the application it was merged in.
using TORDEREL.Framework.Interop.Office.Goal.Base;

namespace TORDEREL.Framework.Interop.Office.Goal.Business
{
    public interface IMassLetter2 : IMassLetter
    {
        IApplication6 Application { get; }
    }
}
