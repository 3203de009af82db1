// Stand-in for Torderel.Framework (environment): the section of a component's detail information.
namespace Torderel.Framework.Environment
{
    public enum DetailInfoSection
    {
        Registry
    }
}
