/*
 * Access list contract with a name and description. Members are added by user or group name, with
 * an optional rights string, and each add returns the new IAclMember. Members are removed by name,
 * listed through Users and Groups, and the list ends with Save.
 */
using System.Security.Cryptography.X509Certificates;

namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IAcl
    {
        string Name { get; set; }
        string Description { get; set; }
        IAclMember AddUser(string userName);
        IAclMember AddUser(string userName, string rights);
        IAclMember AddGroup(string groupName);
        IAclMember AddGroup(string groupName, string rights);
        void DeleteUser(string userName);
        void DeleteGroup(string groupName);
        ISaperionCollection Users { get; }
        ISaperionCollection Groups { get; }
        void Save();
    }
}
