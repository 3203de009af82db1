/*
 * Integer constants for error code ranges; for example, one named range spans 101 through 200,
 * which is 100 codes.
 */
namespace Torderel.PeldeRel.Shared.Interfaces
{
    public static class DmsErrorCode
    {
        public const int StartValue = 100;
        public const int DefaultRangeSize = 99;

        public const int SaperionDataStart = 101;
        public const int SaperionDataEnd = 200;
    }
}
