// Stand-in for Torderel.ConfigDB: one installed software component and its folders and settings.
namespace Torderel.ConfigDB
{
    public interface IConfigComponent
    {
        bool IsAvailable();
        bool IsSuccessfullyInstalled();
        string CompVersion { get; }
        string InstallDate { get; }
        string ProgPath { get; }
        string ProgPathLocal { get; }
        bool ProgPathExists();
        string ConfigPath { get; }
        string ConfigPathLocal { get; }
        string ConfigPathCurrentUser { get; }
        bool ConfigPathExists();
        string LogPath { get; }
        string LogPathLocal { get; }
        bool LogPathExists();
        IConfigDataCategory GetDataCategory(string dataCategory);
        IConfigKey GetAppSectionCurrentUser(ConfigKeySection section);
        IConfigKey GetAppSectionMachine(ConfigKeySection section);
    }
}
