/*
 * Common surface of every data object of the DMS data model: its change state, its reported
 * setter calls and its construction parameters.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface IDmsBaseDto : IMethodInvocationNotifiable, IStateAlterable
    {
        bool Modified { get; }

        string GetParameterValue(string parameterKey);
    }
}
