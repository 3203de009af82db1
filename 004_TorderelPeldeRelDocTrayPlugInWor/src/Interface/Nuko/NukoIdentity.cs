/*
 * A user signed in to the user management (Nuko), with the built-in role the user holds.
 */
using System.Security.Principal;

namespace Torderel.PeldeRel.Interface.Nuko
{
    public class NukoIdentity : GenericIdentity
    {
        public NukoIdentity(string name, NukoBuiltInRole userRole)
            : base(name, "Nuko")
        {
            UserRole = userRole;
        }

        public NukoBuiltInRole UserRole { get; private set; }
    }
}
