/*
 * Administration facade over users, groups, roles, profiles and access lists. Entries are added
 * and deleted by name, searches return typed objects, and collections serve for listing. Roles
 * come back as IProfile, and access lists can be added and searched but not deleted here.
 */
using System;

namespace Torderel.PeldeRel.Shared.Saperion
{
	public interface ISaperionAdministration : IDisposable
	{
		ISaperionUserCollection Users { get; }
		void AddUser(string userName);
		IUser SearchUser(string userName);
		void DeleteUser(string userName);
		ISaperionGroupCollection Groups { get; }
		void AddGroup(string groupName);
		IGroup SearchGroup(string groupName);
		void DeleteGroup(string groupName);
		void AddRole(string roleName);
		IProfile SearchRole(string roleName);
		void DeleteRole(string roleName);
		ISaperionProfileCollection Profiles { get; }
		IProfile SearchProfile(string profileName);
		ISaperionAclCollection Acls { get; }
		void AddAcl(string aclName);
		IAcl SearchAcl(string aclName);
	}
}
