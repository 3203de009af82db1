/*
 * Three client states; Inactive comes first, so default(ClientState) is Inactive.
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
        Both
    }
}
