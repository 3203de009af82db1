/*
 * Extension point that picks one comfort assignment out of a list.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Public
{
    using System.Collections.Generic;

    using Torderel.PeldeRel.DocTrayPlugIn.Data.Assignment;

    /// <summary>
    /// Extension filter to exclude certain comfort assignments.
    /// </summary>
    public interface IComfortAssignmentFilter
    {

        #region Methods

        /// <summary>
        /// Receives the candidates together with a nullable year of assessment and the topic text,
        /// and returns a single assignment chosen from them.
        /// </summary>
        IComfortAssignment FilterComfortAssignment(IList<IComfortAssignment> comfortAssignments, short? yearOfAssessment, string topic);

        #endregion Methods
    }
}
