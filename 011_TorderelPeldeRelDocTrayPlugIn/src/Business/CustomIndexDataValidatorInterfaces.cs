using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.Framework.Extenders;
using Torderel.Framework.Validation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    /// <summary>
    /// Defines a interface for a custom index data validator.
    /// </summary>
    public interface ICustomIndexDataValidator
    {
        /// <summary>
        /// Event handler to validate a YearOfAssessmentList.
        /// <param name="sender">Object wich has rased the event</param>
        /// <param name="e">Event parameter</param>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2109:ReviewVisibleEventHandlers")]
        void CheckYearOfAssessmentList(object sender, Torderel.Framework.Validation.CustomValidationEventArgs e);

        /// <summary>
        /// Event handler to validate a ClientBasicData.
        /// <param name="sender">Object wich has rased the event</param>
        /// <param name="e">Event parameter</param>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2109:ReviewVisibleEventHandlers")]
        void CheckClientBasicData(object sender, Torderel.Framework.Validation.CustomValidationEventArgs e);

        /// <summary>
        /// Event handler to validate a AnalysedDocumentType.
        /// <param name="sender">Object wich has rased the event</param>
        /// <param name="e">Event parameter</param>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2109:ReviewVisibleEventHandlers")]
        void CheckAnalysedDocumentType(object sender, Torderel.Framework.Validation.CustomValidationEventArgs e);

        /// <summary>
        /// Event handler to validate a ContractStartDate.
        /// <param name="sender">Object wich has rased the event</param>
        /// <param name="e">Event parameter</param>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2109:ReviewVisibleEventHandlers")]
        void CheckContractStartDate(object sender, Torderel.Framework.Validation.CustomValidationEventArgs e);
    }

    /// <summary>
    /// Defines an interface for a custom index data validator extender.
    /// </summary>
    public interface ICustomIndexDataValidatorExtender : IExtender
    {
        /// <summary>
        /// Gets or sets the index data store to validate.
        /// </summary>
        object ObjectToValidate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the index data is valid.
        /// </summary>
        bool ObjectIsValid { get; set; }
    }

    /// <summary>
    /// Defines a document type validator.
    /// </summary>
    public interface IDocumentTypeValidatorExtender : ICustomIndexDataValidatorExtender, IExtender
    {
        /// <summary>
        /// Gets the anaylsed topic rule (read-only).
        /// </summary>
        string AnalysedTopicRule { get; }

        /// <summary>
        /// Gets the anaylsed document type name (read-only).
        /// </summary>
        string AnalysedDocumentTypeName { get; }
    }
}
