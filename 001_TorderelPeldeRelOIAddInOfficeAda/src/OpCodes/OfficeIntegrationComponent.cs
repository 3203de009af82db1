/*
 * Groups the office integration's trace opcodes under one component: the nested enum numbers the
 * modules of the add-in, and the constant names the office-integration component.
 */
using System.Diagnostics.CodeAnalysis;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;

namespace Torderel.PeldeRel.AppComponents.Interfaces.OpCodes
{
    /// <summary>
    /// Basis der OpCodes der Office-Integration.
    /// </summary>
    public class OfficeIntegrationComponent : DmsApplication
    {
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Module")]
        protected enum Module
        {
            None = 0,
            OfficeInfrastructure = 1,
            Adapters = 2,
            DocumentAdapters = 3,
            OutlookAdapters = 4,
            BaseAdapters = 5,
            AddIn = 6,
            ExceptionHandling = 7,
        }

        protected new const Component COMPONENT = Component.OfficeIntegration;
    }
}
