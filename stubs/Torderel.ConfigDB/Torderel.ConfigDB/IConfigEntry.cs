// Stand-in for Torderel.ConfigDB: a named value of a settings key.
namespace Torderel.ConfigDB
{
    public interface IConfigEntry
    {
        object Value { get; set; }
    }
}
