// Stand-in for Torderel.Framework (environment): where a component's detail information is kept.
namespace Torderel.Framework.Environment
{
    public enum DetailInfoLocation
    {
        EnvironmentXml
    }
}
