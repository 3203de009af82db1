/*
 * Component identifiers numbered sequentially from 1, with None as zero.
 */
namespace Torderel.PeldeRel.Shared.Interfaces
{
    public enum DmsComponentId
    {
        None     = 0,
        K0000150 = 1,
        K0000128 = 2,
        K0000180 = 3,
        K0005198 = 4,
        K0005199 = 5,
        K0005201 = 6,
        K0000127 = 7,
        DmsNet   = 8,
        UserAuthentication = 9
    }
}
