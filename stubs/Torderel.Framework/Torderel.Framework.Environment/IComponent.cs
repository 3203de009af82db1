// Stand-in for Torderel.Framework (environment): an installed component of the suite, with its
// folders, display name and detail information (named sets of key/value settings, such as its
// "Tracing" entry).
using System.Collections.Generic;

namespace Torderel.Framework.Environment
{
    public interface IComponent
    {
        bool IsSuccessfullyInstalled();
        string ProgPath { get; }
        string LogPath { get; }
        string ConfigPathCurrentUser { get; }
        string Name { get; }
        Dictionary<string, string> GetDetailInfo(DetailInfoLocation location, DetailInfoSection section, string name);
        void SetDetailInfo(DetailInfoLocation location, DetailInfoSection section, string name, Dictionary<string, string> detailInfo);
    }
}
