// Stand-in for the Goal framework: version 5 of the mass-letter interface, the one the admin
// dialog puts in its extension buttons' Tag.
namespace TORDEREL.Framework.Interop.Office.Goal.Business
{
    public interface IMassLetter5 : IMassLetter3
    {
    }
}
