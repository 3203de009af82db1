/*
 * Server administration handle. It connects, optionally with a server name and password, reports
 * Connected, changes the password and shuts the server down. It also reaches drives, caches,
 * server pools and global pools as typed collections.
 */
using System;
using System.Net.Mime;

namespace Torderel.PeldeRel.Shared.Saperion
{
	public interface ISaperionServer : IDisposable
	{
		string DefaultServer { get; set; }
		string MediaDirectory { get; set; }
		string Protocols { get; set; }
		bool ServerProblems { get; }
		bool Connect();
		bool Connect(string serverName);
		bool Connect(string serverName, string password);
		bool Connected { get; }
		bool SetPassword(string oldPwd, string newPwd);
		IDrivesCollection Drives { get; }
		IDrive GetDrive(string driveName);
		bool Shutdown();
		ICacheCollection Caches { get; }
		IServerPoolCollection ServerPools  { get; }
		IGlobalPoolCollection GlobalPools { get; }
	}
}
