/*
 * Defines what an index form view binds to when a tray document is filed: lookup lists, the
 * selected value for each, dates, topic text, a note and flags that enable or show controls. Lists
 * typed as BindingList can report item changes to bound controls, while the IList ones only offer
 * their contents, and INotifyPropertyChanged covers the single values. Besides data, it offers
 * calls to confirm configured control values and message display, and to switch or edit the tax
 * client either at once or deferred.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    using Torderel.Framework.Extenders;
    using Torderel.Framework.Messages;
    using Torderel.Framework.Validation;
    using global::PeldeRel.Dokumentekorb.Data;
    using Torderel.PeldeRel.DocTrayPlugIn.Business;
    using Torderel.PeldeRel.DocTrayPlugIn.Data;
    using Torderel.PeldeRel.DocTrayPlugIn.Data.Assignment;
    using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
    using Torderel.PeldeRel.DocTrayPlugIn.Data.Employee;
    using Torderel.PeldeRel.DocTrayPlugIn.Data.Pfb;
    using Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd;
    using Torderel.PeldeRel.DocTrayPlugIn.Phantasy;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    #region Interfaces

    public interface IIndexMaskPresentation : IExtendable, INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// Gets the clients.
        /// </summary>
        /// <value>The clients.</value>
        IList<IBrowseClient> Clients { get; }

        /// <summary>
        /// Gets a value indicating whether any document is selected.
        /// </summary>
        /// <value><c>true</c> if document is selected; otherwise, <c>false</c>.</value>
        bool DocumentSelected { get; }

        /// <summary>
        /// Guid is not nullable, so "no client" can only be expressed by a value such as
        /// Guid.Empty, unlike the nullable SelectedClientNumber.
        /// </summary>
        Guid SelectedClient { get; set; }

        string SelectedDocumentStatus { get; set; }

        IList<IDocumentStatus> DocumentStatus { get; }

        string SelectedTopicRule { get; set; }

        IList<IBetreffKnigge> TopicRules { get; }

        string SelectedBereich { get; set; }

        IList<IBereich> Bereich { get; }

        string SelectedOrdner { get; set; }

        /// <summary>
        /// Ordner and Register are BindingLists, unlike Bereich, so changes to their items raise
        /// ListChanged; each selection is held as a string, not as the item itself.
        /// </summary>
        BindingList<IOrdner> Ordner { get; }

        string SelectedRegister { get; set; }

        BindingList<IRegister> Register { get; }

        string SelectedBelegStatus { get; set; }

        IList<IBelegStatus> BelegStatus { get; }

        string SelectedAccessControlList { get; set; }

        IList<IZugriffsliste> AccessControlLists { get; }

        BindingList<IComfortAssignment> Assignments { get; }

        string SelectedAssignment { get; set; }
       
        ulong? SelectedClientNumber { get; set; }

        string SelectedClientName { get; set; }

        System.Nullable<System.DateTime> DocumentDate { get; set; }

        System.Nullable<System.DateTime> ReminderDate { get; set; }

        string SelectedIndexDataType { get; set; }

        IList<IBrowseLawfile> Lawfiles { get; }

        string SelectedLawfile { get; set; }

        BindingList<IBrowseEmployee> Employees { get; }

        uint? SelectedEmployee { get; set; }

        IList<IMonthOfAssessment> MonthOfAssessment { get; }

        short? SelectedMonthOfAssessment { get; set; }

        MailType MailAction { get; set; }

        string Topic { get; set; }

        string TopicExtension { get; set; }

        bool ReferenceFile { get; set; }

        bool ShowNote { get; set; }

        bool ShowNoteVisible { get; }

        /// <summary>
        /// The year of assessment is offered both as a nullable short and as a string in
        /// SelectedYearOfAssessmentList, each with its own setter.
        /// </summary>
        short? SelectedYearOfAssessment { get; set; }

        string SelectedYearOfAssessmentList { get; set; }

        string IndexDataFormConfigurationKey { get; }

        bool IndexDataVisible { get; }

        bool AssignmentsVisible { get; }

        bool IsOutboundCommunicationExtenderActive { get; }

        bool IsInboundCommunicationExtenderActive { get; }

        bool TopicEnabled { get; }

        bool TopicDisabled { get; }

        bool TopicExtensionEnabled { get; }

        /// <summary>
        /// Gets the selected topic.
        /// The selected topic of a given tax client and the given year of assessment
        /// </summary>
        /// <value>The topics.</value>
        IList<IBetreff> Topics { get; }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Takes employee numbers as uint, the same type as SelectedEmployee and as the list in
        /// SelectedNoticeEmployees.
        /// </summary>
        void RefreshSelectedNoticeEmployees(IList<uint> selectedEmployees);

        /// <summary>
        /// Gets the selected notice employees as a comma seperated list.
        /// </summary>
        /// <value>The selected notice employees as string.</value>
        string SelectedNoticeEmployeesAsString { get; }

        /// <summary>
        /// Gets the selected notice employees.
        /// </summary>
        /// <value>The selected notice employees.</value>
        List<uint> SelectedNoticeEmployees { get; }

        AnalyserData AnalyzerData { get; }

        string SelectedWorker { get; set; }

        BindingList<IWorker> Workers { get; }

        string Note { get; set; }

        bool NoteEnabled { get; }

        bool IndexDataChanged { get; }

        bool IsZugferdInvoice { get; }

        /// <summary>
        /// All ZUGFeRD values are nullable, so bindings must cope with null even when
        /// IsZugferdInvoice is true.
        /// </summary>
        decimal? ZugferdInvoiceAmount { get; }

        string ZugferdInvoiceNumber { get; }

        DateTime? ZugferdInvoiceDate { get; }
        #endregion Methods


        /// <summary>
        /// Returns the bool to use for a control's configured property, given the value the caller
        /// prefers; the extender interface declares the same member, as it does
        /// ConfirmMessageDisplay.
        /// </summary>
        bool ConfirmConfigurationValue(string controlName, ConfiguredProperty configuredProperty, bool preferredValue);

        bool ConfirmMessageDisplay(IMessageObject messageObject);

        /// <summary>
        /// Both client switch calls take the same client Guid and tool tip flag, and differ only in
        /// when they are named to act.
        /// </summary>
        void ChangeTaxClientImmediatelly(Guid mandantGuid, bool showToolTip);

        void ChangeTaxClientLater(Guid mandantGuid, bool showToolTip);

        void CreateNewTaxClientEditHost();

        void ChangeTaxClientEditHost(Guid mandantGuid);
    }

    #endregion Interfaces
}
