/*
 * Document kinds with explicit, non-contiguous numbers, so existing values must keep their
 * numbers.
 */
namespace Torderel.PeldeRel.Shared.Saperion.Data
{
    public enum DocumentType { 
        Image = 0, 
        Application = 1, 
        Scan = 2, 
        Document = 3,
        Link = 14,
        Dlk = 99,
    }
}
