/*
 * One access list entry, with settable rights and expiry strings and its own Save.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IAclMember
    {
        int Id { get; }
        string Name { get; }
        string FullName { get; }
        string Rights { get; set;}
        string ExpiryDate { get; set; }
        void Save();
    }
}
