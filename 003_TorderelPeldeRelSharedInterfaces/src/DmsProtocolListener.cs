/*
 * None and Textfile share the value 0, so a default value equals Textfile; Custom is 99.
 */
namespace Torderel.PeldeRel.Shared.Interfaces
{
    public enum DmsProtocolListener
    {
        None     = 0,
        Textfile = 0,
        Custom   = 99
    }
}
