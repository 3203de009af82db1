/*
 * The built-in roles of the user management (Nuko).
 */
namespace Torderel.PeldeRel.Interface.Nuko
{
    public enum NukoBuiltInRole
    {
        User,
        Operator,
        Administrator
    }
}
