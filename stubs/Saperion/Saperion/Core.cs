// Stand-in for the archive server (Saperion): the server administration object "SAPERION.Core":
// connection to the archive database, server settings (kept as INI entries of section SAPERION.Core),
// and the server's drives, media, caches, server pools and global pools (sap_* tables).
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Saperion
{
    [ComVisible(true)]
    [ProgId("SAPERION.Core")]
    public class Core
    {
        private const string Section = "SAPERION.Core";
        private readonly Application _settings = new Application();

        public bool Connected { get; private set; }

        public string DefaultServer
        {
            get { return _settings.ReadString(Section, "DefaultServer", Environment.MachineName); }
            set { _settings.WriteString(Section, "DefaultServer", value, 1); }
        }

        public string MediaDirectory
        {
            get { return MediaFolder; }
            set { _settings.WriteString(Section, "MediaDirectory", value, 1); }
        }

        public string Protocols
        {
            get { return _settings.ReadString(Section, "Protocols", "TCP"); }
            set { _settings.WriteString(Section, "Protocols", value, 1); }
        }

        public bool ServerProblems => !Connect();

        internal static string MediaFolder => new Application().ReadString(Section, "MediaDirectory", Path.Combine(Archive.Folder, "media"));

        public bool Connect()
        {
            try
            {
                Archive.Scalar("select 1");
                Connected = true;
            }
            catch (Exception)
            {
                Connected = false;
            }
            return Connected;
        }

        /// <summary>Connects to the named server, which must be this archive's server.</summary>
        public bool Connect(string serverName)
        {
            return string.Equals(serverName, DefaultServer, StringComparison.OrdinalIgnoreCase) && Connect();
        }

        /// <summary>Connects to the named server as the logged-in user, whose password must match.</summary>
        public bool Connect(string serverName, string password)
        {
            return Archive.Scalar("select 1 from sap_user where upper(name) = upper(@p0) and password = @p1", Archive.CurrentUserName, Archive.Hash(password)) != null
                   && Connect(serverName);
        }

        /// <summary>Changes the logged-in user's password.</summary>
        public bool SetPassword(string oldPwd, string newPwd)
        {
            return Archive.Execute("update sap_user set password = @p2 where upper(name) = upper(@p0) and password = @p1",
                Archive.CurrentUserName, Archive.Hash(oldPwd), Archive.Hash(newPwd)) == 1;
        }

        public bool Shutdown()
        {
            Connected = false;
            return true;
        }

        public Collection Drives()
        {
            return Collection.Of(() => Archive.Query("select name from sap_drive order by name").Select(r => new Drive(Archive.Text(r["name"]))),
                args => Drive.Add(Archive.Text(args[0]), Archive.Text(args[1])), item => ((Drive)item).Delete());
        }

        public Drive Drives(string driveName)
        {
            object name = Archive.Scalar("select name from sap_drive where upper(name) = upper(@p0)", driveName);
            return name == null ? null : new Drive((string)name);
        }

        public Collection Caches()
        {
            return Collection.Of(() => Archive.Query("select name from sap_cache order by name").Select(r => new Cache(Archive.Text(r["name"]))),
                args => Cache.Add(Archive.Text(args[0]), Archive.Text(args[1])), item => ((Cache)item).Delete());
        }

        public Collection ServerPools()
        {
            return Collection.Of(() => Archive.Query("select name from sap_server_pool order by name").Select(r => new ServerPool(Archive.Text(r["name"]))),
                args => ServerPool.Add(Archive.Text(args[0]), Archive.Text(args[1]), args.Length > 2 ? Convert.ToInt32(args[2]) : 0, args.Length > 3 && Convert.ToBoolean(args[3])),
                item => ((ServerPool)item).Delete());
        }

        public Collection GlobalPools()
        {
            return Collection.Of(() => Archive.Query("select name from sap_global_pool order by name").Select(r => new GlobalPool(Archive.Text(r["name"]))),
                args => GlobalPool.Add(Archive.Text(args[0]), Archive.Text(args[1]), args.Length > 2 ? Archive.Text(args[2]) : string.Empty),
                item => ((GlobalPool)item).Delete());
        }
    }
}
