// Stand-in for Torderel.Sdd (mask data enums): the index mask imports this namespace but uses none of
// its members; this empty enum only lets that import resolve.
namespace Torderel.Sdd.UI.ClientInterfaces.MaskData.Enums
{
    public enum MaskDataKind
    {
    }
}
