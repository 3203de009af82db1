// Stand-in for Torderel.ConfigDB (the maker's configuration database): opens the store and hands
// it to the caller's action.
//
// The store is one XML file. Its path comes from the environment variable PELDEREL_CONFIGDB or,
// when that is not set, from the appSettings entry "PELDEREL_CONFIGDB" of the program's .config
// file; with neither the store is empty and every component lookup gives null. The file is read
// anew by every Run, and written back when a transaction commits or a data directory is
// activated. %VARIABLES% in paths are expanded; a relative path is taken from the current
// directory. Format (see config/ConfigDB.xml):
//
//   <ConfigDB systemPath="...">                      SystemPath
//     <Component id="K0000128"                         GetComponent(id)
//                version="1.0"                         GetComponent(id, version): exact match, default "1.0"
//                available="true" installed="true"     IsAvailable(), IsSuccessfullyInstalled() (default true)
//                compVersion="8.0" installDate="..."   CompVersion, InstallDate
//                progPath="..." configPath="..." userConfigPath="..." logPath="...">
//                                                      Prog/Config/Log paths (…Exists(): the folder exists);
//                                                      ConfigPathCurrentUser defaults to configPath
//       <DataCategory name="DATA" installPath="..." activePath="..."/>   GetDataCategory(name) (case-insensitive)
//       <Machine section="Settings">                   GetAppSectionMachine(ConfigKeySection.Settings)
//         <Key name="Sub"> <Entry name="X" type="string|int|uint">value</Entry> </Key>
//         <Entry name="Y">value</Entry>
//       </Machine>
//       <User section="Settings"> ... </User>          GetAppSectionCurrentUser(...): same shape
//     </Component>
//   </ConfigDB>
using System;
using Torderel.ConfigDB.Application;

namespace Torderel.ConfigDB
{
    public class ConfigDBApplication
    {
        public void Run(Action<IConfigDBManager> action)
        {
            if (action == null)
                throw new ArgumentNullException("action");
            action(new ConfigDBManager(new ConfigDatabase(ConfigDBStore.Open())));
        }
    }
}
