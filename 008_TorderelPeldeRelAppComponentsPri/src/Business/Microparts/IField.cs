/*
 * One field of a partner's multi-index setup: its archive name, caption, control, values and input
 * rules.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;

    public interface IField
    {
        string PhysicalName { get; }

        string DisplayName { get; }

        MultiIndexControlType ControlType { get; }

        string ValueList { get; }

        bool ValidateOnLeave { get; }

        string BackendValueType { get; }

        string FormatString { get; }

        string InputMask { get; }

        string InputChars { get; }

        string FormatType { get; }

        string HintResourceKey { get; }

        string HintResourceHandlerKey { get; }
    }
}
