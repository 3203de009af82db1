// Stand-in for Torderel.Framework (security): whether the user management (with its roles on the
// thread's principal) is in force.
namespace Torderel.Framework.Security
{
    public interface ISecurityManager
    {
        bool IsActive { get; }
    }
}
