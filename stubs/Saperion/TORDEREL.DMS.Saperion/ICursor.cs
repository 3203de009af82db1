// Stand-in for the archive's typed interop (TORDEREL.DMS.Saperion): the result of a query.
namespace TORDEREL.DMS.Saperion
{
    public interface ICursor
    {
        int Count { get; }
        bool First();
        bool Next();
        IDocument Document { get; }
    }
}
