/*
 * Exposes a read-write DisableGuarding flag for switching off native-object guarding.
 */
namespace Torderel.PeldeRel.Shared.Saperion.Interfaces.Infrastructure
{
    public interface ISupportDisableGuardNativeObject
    {
        bool DisableGuarding { get; set; }
    }
}
