// Stand-in for PeldeRel.ConvertService (print and convert service): the target formats.
namespace PeldeRel.ConvertService
{
    public enum ConvertFormat
    {
        Pdf,
        Pdfa,
        Tif
    }
}
