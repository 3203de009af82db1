// Stand-in for Torderel.Framework (security): the user management is in force when the host
// signed a user in, that is when the thread's principal is authenticated.
using System.Threading;

namespace Torderel.Framework.Security
{
    public class SecurityManager : ISecurityManager
    {
        public bool IsActive
        {
            get { return Thread.CurrentPrincipal != null && Thread.CurrentPrincipal.Identity.IsAuthenticated; }
        }
    }
}
