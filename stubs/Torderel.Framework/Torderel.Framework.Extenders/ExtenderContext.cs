// Stand-in for Torderel.Framework (extenders): a plain extender context with nothing more to say.
namespace Torderel.Framework.Extenders
{
    public class ExtenderContext : IExtenderContext
    {
    }
}
