// Stand-in for Torderel.Framework (data): how a connection configuration names its database.
namespace Torderel.Framework.Data
{
    public enum DatabaseDefinition
    {
        COMPONENT_ID,
        DATABASE_PATH
    }
}
