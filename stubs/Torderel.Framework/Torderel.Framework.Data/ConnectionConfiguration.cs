// Stand-in for Torderel.Framework (data): the settings of one database connection, registered under a key.
namespace Torderel.Framework.Data
{
    public class ConnectionConfiguration
    {
        public string Key { get; set; }
        public string ComponentId { get; set; }
        public string DatabasePathName { get; set; }
        public string DatabaseUserName { get; set; }
        public string DatabaseFileName { get; set; }
        public string DataCategory { get; set; }
        public DatabaseDefinition DatabaseIsDefinedBy { get; set; }
        public bool UseConserve { get; set; }
        public string ApplicationName { get; set; }
    }
}
