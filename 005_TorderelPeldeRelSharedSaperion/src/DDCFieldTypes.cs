/*
 * Field data types, with TextRetrieval as zero; IDdcField exposes its type only as an int.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public enum DdcFieldTypes
    {
        TextRetrieval = 0,
        Integer,
        Real,
        String,
        Date,
        Time,
        Boolean,
        Counter,
        Thumbnail,
        Key,
    };
}
