/*
 * The principal of a user signed in to the user management (Nuko); the thread carries it.
 */
using System.Security.Principal;

namespace Torderel.PeldeRel.Interface.Nuko
{
    public class NukoPrincipal : GenericPrincipal
    {
        public NukoPrincipal(NukoIdentity identity)
            : base(identity, new[] { identity.UserRole.ToString() })
        {
            Identity = identity;
        }

        public new NukoIdentity Identity { get; private set; }
    }
}
