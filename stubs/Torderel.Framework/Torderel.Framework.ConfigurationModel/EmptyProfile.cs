// Stand-in for Torderel.Framework (configuration model): a profile that loads no plug-ins.
namespace Torderel.Framework.ConfigurationModel
{
    public class EmptyProfile : ConfigurationProfile
    {
    }
}
