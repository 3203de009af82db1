namespace Torderel.PeldeRel.Shared.Interfaces
{
    using System;

    /// <summary>
    /// Interface for a DMS context container
    /// </summary>
    public interface IContextContainer
    {
        #region Properties

        /// <summary>
        /// Gets or sets the current application context
        /// </summary>
        ApplicationContext Application { get; set; }

        /// <summary>
        /// Gets or sets the current workflow context
        /// </summary>
        WorkflowContext Workflow { get; set; }

        /// <summary>
        /// Gets or sets the responsible employee
        /// </summary>
        /// <writeonly/>
        String ResponsibleEmployee { get; set; }

        /// <summary>
        /// Gets or sets the process id
        /// </summary>
        /// <writeonly/>
        Int32 ProcessId { get; set; }

        #endregion
    }
}
