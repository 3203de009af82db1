/*
 * User group with a role, names and a description. Member users and groups are exposed only as
 * strings and are changed through the Add and Remove calls, followed by Save.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IGroup
    {
        string Role { get; set; }
        string Name { get; set; }
        string Users { get; }
        string Groups { get; }
        string FullName { get; set; }
        string Description { get; set; }
        void Save();
        void AddUser(string userName);
        void AddGroup(string groupName);
        void RemoveUser(string userName);
        void RemoveGroup(string groupName);
    }
}
