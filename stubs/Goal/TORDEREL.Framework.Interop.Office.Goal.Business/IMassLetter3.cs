// Stand-in for the Goal framework: version 3 of the mass-letter interface.
namespace TORDEREL.Framework.Interop.Office.Goal.Business
{
    public interface IMassLetter3 : IMassLetter2
    {
    }
}
