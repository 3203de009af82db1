/*
 * User account with names, e-mail, description, id, password and flags. Group membership is read
 * as a string and changed by AddGroup and RemoveGroup, followed by Save.
 */
using System;

namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IUser : IDisposable
    {
        string Groups { get; }
        string Name { get; set; }
        string Fullname { get; set; }
        string EMail { get; set; }
        string Description { get; set; }
        string Id { get; set; }
        bool OsSynchr { get; set; }
        void Save();
		long DfPresent { get; set; }
		string Password { get; set; }
		void AddGroup(string group);
		void RemoveGroup(string group);
		bool PasswordRequired { get; set; }
    }
}
