// Stand-in for Torderel.Framework (environment): a component as the configuration database
// registers it.
using Torderel.ConfigDB;

namespace Torderel.Framework.Environment
{
    internal sealed class ConfigDBComponent : IComponent
    {
        private readonly IConfigComponent _component;

        public ConfigDBComponent(IConfigComponent component)
        {
            _component = component;
        }

        public bool IsSuccessfullyInstalled() { return _component.IsSuccessfullyInstalled(); }
        public string ProgPath { get { return _component.ProgPath; } }
        public string LogPath { get { return _component.LogPath; } }
    }
}
