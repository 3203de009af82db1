// Stand-in for Torderel.Framework (configuration model): a named configuration context, such as
// the configuration of one plug-in.
namespace Torderel.Framework.ConfigurationModel
{
    public interface IConfigurationContext
    {
        string Key { get; }
    }
}
