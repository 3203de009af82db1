// Stand-in for Torderel.Framework (extenders): one item an extender context carries to its extenders.
namespace Torderel.Framework.Extenders
{
    public interface IExtenderContextItem
    {
        object Value { get; }
    }
}
