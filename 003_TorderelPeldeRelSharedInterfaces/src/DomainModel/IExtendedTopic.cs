/*
 * The data object interface of ExtendedTopic, the members its DTO in Shared.Base implements and its callers use.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    using System;

    /// <summary>
    /// Area, Folder and Register are separate members even though IFolder carries its own Area. A
    /// topic's Area and its Folder's Area can therefore differ.
    /// </summary>
    public interface IExtendedTopic : IDmsBaseDto
    {
        IArea Area { get; set; }
        IFolder Folder { get; set; }
        IRegister Register { get; set; }
        string Name { get; set; }
        /// <summary>
        /// The outbound and inbound sides run in parallel: a document-type object, an addressor or
        /// recipient kept as plain text rather than an IAddressorRecipient, and a bool status.
        /// </summary>
        IOutboundDocumentType OutboundDocumentType { get; set; }
        string OutboundAddressorRecipient { get; set; }
        IInboundDocumentType InboundDocumentType { get; set; }
        string InboundAddressorRecipient { get; set; }
        bool OutboundStatus { get; set; }
        bool InboundStatus { get; set; }
        string TopicExtension { get; set; }
        string FormatRule { get; set; }
        bool IsReferenceFile { get; set; }
        /// <summary>
        /// These five names are plain strings, so nothing in the type ties them to an
        /// IDocumentState, IEmployee or IClient object.
        /// </summary>
        string RecordStateName { get; set; }
        string ResponsibleEmployeeName { get; set; }
        string NoticeEmployee { get; set; }
        string PriorityName { get; set; }
        string ClientName { get; set; }
        DateTime SysTimeStamp { get; set; }
        string SysModifyUser { get; set; }
        int SysIndexState { get; set; }
        string SysRowId { get; set; }
    }
}
