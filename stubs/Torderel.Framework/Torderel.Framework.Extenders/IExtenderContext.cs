// Stand-in for Torderel.Framework (extenders): what an extender is asked to extend in.
namespace Torderel.Framework.Extenders
{
    public interface IExtenderContext
    {
    }
}
