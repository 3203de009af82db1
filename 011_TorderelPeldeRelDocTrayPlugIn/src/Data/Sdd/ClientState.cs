/*
 * Client states, some under a second name; Inactive comes first, so default(ClientState) is Inactive.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd
{
    /// <summary>
    /// Defines the state of the client.
    /// </summary>
    public enum ClientState
    {
        Inactive,
        Active,
        Both,
        Central,
        None = Inactive,
        Normal = Active,
        OnlyExists = Both
    }
}
