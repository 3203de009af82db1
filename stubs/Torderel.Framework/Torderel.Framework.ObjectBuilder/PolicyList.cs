// Stand-in for Torderel.Framework (object builder): build policies handed along with a plug-in.
namespace Torderel.Framework.ObjectBuilder
{
    public class PolicyList
    {
    }
}
