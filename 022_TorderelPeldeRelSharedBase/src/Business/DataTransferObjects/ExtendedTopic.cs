/*
 * Maps one row of the N_BETREFF_EXT table onto an object through mapping attributes. Plain
 * properties each carry a single column. The area, folder, register and both document-type
 * references each take a pair of columns, and one column of each pair is marked as the foreign
 * key. Each reference is created on its first read from DmsServiceProvider and then kept, unless a
 * caller has already set it. ToString produces a culture-invariant label from the runtime type
 * name and SysRowId.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    /// <summary>
    /// Business logic class for extended topics of a topic.
    /// The data comes from the central business table N_BETREFF_EXT
    /// </summary>
    [DmsDataModelTableName("N_BETREFF_EXT")]
    [DmsDto(typeof(IExtendedTopic))]
    public class ExtendedTopic : DmsBaseDto, IExtendedTopic
    {
        /// <summary>
        /// Backing fields for the lazily created references; null means the object has not been
        /// created yet, and assigning null through a setter makes the next read create a fresh one.
        /// </summary>
        private IArea _area;
        private IFolder _folder;
        private IRegister _register;
        private IInboundDocumentType _inboundDocumentType;
        private IOutboundDocumentType _outboundDocumentType;

        #region Implementation of IExtendedTopic

        /// <summary>
        ///    Reference to the record area
        /// </summary>
        [DmsDataModelMappings(new[] { "ARP_BEREICH_ID", "ARP_BEREICH_BEZ" }, ForeignKeys = new[] { "ARP_BEREICH_ID" })]
        public IArea Area
        {
            // The assignment inside the ?? expression stores the result of GetDto, so later reads
            // return the same instance instead of asking the service provider again.
            get { return _area ?? (_area = DmsServiceProvider.GetDto<IArea>()); }
            set { _area = value; }
        }

        /// <summary>
        ///    Reference to the record folder
        /// </summary>
        [DmsDataModelMappings(new[] { "ARP_ORDNER_ID", "ARP_ORDNER_BEZ" }, ForeignKeys = new[] { "ARP_ORDNER_ID" })]
        public IFolder Folder
        {
            // Same lazy pattern as Area, keyed on ARP_ORDNER_ID.
            get { return _folder ?? (_folder = DmsServiceProvider.GetDto<IFolder>()); }
            set { _folder = value; }
        }

        /// <summary>
        ///    Reference to the record register
        /// </summary>
        [DmsDataModelMappings(new[] { "ARP_REGISTER_ID", "ARP_REGISTER_BEZ" }, ForeignKeys = new[] { "ARP_REGISTER_ID" })]
        public IRegister Register
        {
            // Same lazy pattern, keyed on ARP_REGISTER_ID.
            get { return _register ?? (_register = DmsServiceProvider.GetDto<IRegister>()); }
            set { _register = value; }
        }

        /// <summary>
        ///    extended topic name
        /// </summary>
        [DmsDataModelMapping("BETREFF_EXT")]
        public string Name { get; set; }

        /// <summary>
        ///  Reference to the outbound document type
        /// </summary>
        [DmsDataModelMappings(new[] { "PA_DOKUART_BEZ", "PA_DOKUART_NR" }, ForeignKeys = new[] { "PA_DOKUART_NR" })]
        public IOutboundDocumentType OutboundDocumentType
        {
            // Note that this column pair lists the name column first and the number column second,
            // and the foreign key is the number column PA_DOKUART_NR; the inbound pair below
            // follows the same order.
            get { return _outboundDocumentType ?? (_outboundDocumentType = DmsServiceProvider.GetDto<IOutboundDocumentType>()); }
            set { _outboundDocumentType = value; }
        }

        /// <summary>
        /// Addressor recipient for outbound documents
        /// </summary>
        [DmsDataModelMapping("PA_EMPFAENGER_BEZ")]
        public string OutboundAddressorRecipient { get; set; }

        /// <summary>
        ///    Reference to the inbound document type
        /// </summary>
        [DmsDataModelMappings(new[] { "PE_DOKUART_BEZ", "PE_DOKUART_NR" }, ForeignKeys = new[] { "PE_DOKUART_NR" })]
        public IInboundDocumentType InboundDocumentType
        {
            // Same lazy pattern, keyed on PE_DOKUART_NR.
            get { return _inboundDocumentType ?? (_inboundDocumentType = DmsServiceProvider.GetDto<IInboundDocumentType>()); }
            set { _inboundDocumentType = value; }
        }

        /// <summary>
        /// Addressor recipient for inbound documents
        /// </summary>
        [DmsDataModelMapping("PE_ABSENDER_BEZ")]
        public string InboundAddressorRecipient { get; set; }

        /// <summary>
        /// Can only hold outbound documents or can also hold inbound documents
        /// </summary>
        [DmsDataModelMapping("PA_STATUS")]
        public bool OutboundStatus { get; set; }

        /// <summary>
        /// Can only hold inbound documents or can also hold outbound documents
        /// </summary>
        [DmsDataModelMapping("PE_STATUS")]
        public bool InboundStatus { get; set; }

        /// <summary>
        /// The associated topic extension
        /// </summary>
        [DmsDataModelMapping("WI_BEZ")]
        public string TopicExtension { get; set; }

        /// <summary>
        /// The format rule for manual topic creation when topic is queried
        /// </summary>
        [DmsDataModelMapping("FORMATREGEL")]
        public string FormatRule { get; set; }

        /// <summary>
        /// Determines whether a document may be placed in this extended topic
        /// if the source for link files is set to "Reference file in the dialogue (office integration)".
        /// </summary>
        [DmsDataModelMapping("HANDAKTE_CHECK")]
        public bool IsReferenceFile { get; set; }

        /// <summary>
        /// The document state that is to be set for new documents
        /// </summary>
        [DmsDataModelMapping("DOKU_STATUS_BEZ")]
        public string RecordStateName { get; set; }

        /// <summary>
        /// The employee who is to process the topic
        /// </summary>
        [DmsDataModelMapping("ERLEDIGUNG_BEZ")]
        public string ResponsibleEmployeeName { get; set; }

        /// <summary>
        /// The employee who is to see the topic
        /// </summary>
        [DmsDataModelMapping("KENNTNIS_BEZ")]
        public string NoticeEmployee { get; set; }

        /// <summary>
        /// The priority of the topic
        /// </summary>
        [DmsDataModelMapping("PRIO_BEZ")]
        public string PriorityName { get; set; }

        /// <summary>
        /// The client name of the topic usually (format is provided by client service)
        /// </summary>
        [DmsDataModelMapping("MANDANT_BEZ")]
        public string ClientName { get; set; }

        /// <summary>
        /// The four SYS columns (timestamp, modifying user, index state, row id) recur unchanged on
        /// every table object in this namespace; SysRowId is the value ToString uses as the
        /// identifier.
        /// </summary>
        [DmsDataModelMapping("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get; set; }

        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser { get; set; }

        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get; set; }

        [DmsDataModelMapping("SYSROWID")]
        public string SysRowId { get; set; }

        #endregion

        #region overrides of Object

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            // GetType().Name yields the runtime type, so a subclass shows its own name;
            // string.Format renders a null SysRowId as empty, e.g. an unsaved object gives
            // "Extended Topic=ExtendedTopic;Identifier=".
            return string.Format(CultureInfo.InvariantCulture, "Extended Topic={0};Identifier={1}", GetType().Name, SysRowId);
        }
        #endregion
    }
}
