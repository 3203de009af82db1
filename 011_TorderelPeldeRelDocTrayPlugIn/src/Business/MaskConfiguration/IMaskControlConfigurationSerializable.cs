/*
 * A control configuration that can hand out a copy of itself, as it would be stored, for the
 * mask configuration page to compare and restore.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IMaskControlConfigurationSerializable
    {
        IMaskControlConfiguration SerializeCopy();
    }
}
