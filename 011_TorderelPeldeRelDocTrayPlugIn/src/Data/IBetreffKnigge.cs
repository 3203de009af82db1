using System;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data
{
    /// <summary>
    /// Defines an interface for the Dms betreff knigge.
    /// </summary>
    public interface IBetreffKnigge
    {
        /// <summary>
        /// Gets the sort order.
        /// </summary>
        [DmsListDropDownInfo(Visible = false, Sort = true, Position = 1, WidthPercent = 0, SortPosition = 1, SortComparer = Torderel.PeldeRel.DocTrayPlugIn.Presentation.DmsSortComparer.NumericalStringComparer)]
        string SortOrder { get; }

        /// <summary>
        /// Gets the display description.
        /// </summary>
        [DmsListDropDownInfo(Visible = true, Sort = true, Position = 2, WidthPercent = 220, SortPosition = 2, SearchStrategy = DmsDropDownSearchStrategy.ContainsAlphanumeric)]
        [DmsLocalization("Torderel.PeldeRel.DocTrayPlugIn.Resources.Default", ResourceEntry = "IndexMask.TopicRules")]
        string DisplayDescription { get; }

        /// <summary>
        /// Gets the description of the topic rule.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets the area description.
        /// </summary>
        [DmsListDropDownInfo(Visible = true, Sort = true, Position = 3, WidthPercent = 60, SortPosition = 3, SearchStrategy = DmsDropDownSearchStrategy.StartsWith)]
        [DmsLocalization("Torderel.PeldeRel.DocTrayPlugIn.Resources.Default", ResourceEntry = "IndexMask.Area")]
        string Area_Description { get; }

        /// <summary>
        /// Gets the area id.
        /// </summary>
        string Area_ID { get; }

        /// <summary>
        /// Gets the folder description.
        /// </summary>
        [DmsListDropDownInfo(Visible = true, Sort = true, Position = 4, WidthPercent = 80, SortPosition = 4, SearchStrategy = DmsDropDownSearchStrategy.StartsWith)]
        [DmsLocalization("Torderel.PeldeRel.DocTrayPlugIn.Resources.Default", ResourceEntry = "IndexMask.Folder")]
        string Folder_Description { get; }

        /// <summary>
        /// Gets the folder id.
        /// </summary>
        string Folder_ID { get; }

        /// <summary>
        /// Gets the format rules.
        /// </summary>
        string FormatRules { get; }

        /// <summary>
        /// Gets the topic rules id.
        /// </summary>
        string ID { get; }

        /// <summary>
        /// Gets the name of the inbound communication <see cref="Torderel.PeldeRel.ContentModel.Property.PropertyName.BtInboundDocumentType"/> entry from DMS.
        /// </summary>
        string InboundCommunication_DocumentType { get; }

        /// <summary>
        /// Gets the number of the inbound communication <see cref="Torderel.PeldeRel.ContentModel.Property.PropertyName.BtInboundDocumentTypeNumber"/> entry from DMS.
        /// </summary>
        string InboundCommunication_DocumentTypeNumber { get; }

        /// <summary>
        /// Gets the inbound communication sender.
        /// </summary>
        string InboundCommunication_SenderName { get; }

        /// <summary>
        /// Gets if the inbound communication is active.
        /// </summary>
        bool InboundCommunication_Status { get; }

        /// <summary>
        /// Gets the name of the outbound communication <see cref="Torderel.PeldeRel.ContentModel.Property.PropertyName.BtInboundDocumentType"/> entry from DMS.
        /// </summary>
        string OutboundCommunication_DocumentType { get; }

        /// <summary>
        /// Gets the number of the outbound communication <see cref="Torderel.PeldeRel.ContentModel.Property.PropertyName.BtInboundDocumentTypeNumber"/> entry from DMS.
        /// </summary>
        string OutboundCommunication_DocumentTypeNumber { get; }

        /// <summary>
        /// Gets the name of the outbound communication <see cref="Torderel.PeldeRel.ContentModel.Property.PropertyName.BtSenderNumberName"/> entry from DMS.
        /// </summary>
        string OutboundCommunication_SenderName { get; }

        /// <summary>
        /// Gets if the outbound communication should be active.
        /// </summary>
        bool OutboundCommunication_Status { get; }

        /// <summary>
        /// Gets if the lawfile check option should be active.
        /// </summary>
        bool Lawfile_Check { get; }

        /// <summary>
        /// Gets the register description.
        /// </summary>
        [DmsListDropDownInfo(Visible = true, Sort = true, Position = 5, WidthPercent = 80, SortPosition = 5, SearchStrategy = DmsDropDownSearchStrategy.StartsWith)]
        [DmsLocalization("Torderel.PeldeRel.DocTrayPlugIn.Resources.Default", ResourceEntry = "IndexMask.Register")]
        string Register_Description { get; }

        /// <summary>
        /// Gets the register id.
        /// </summary>
        string Register_ID { get; }

        /// <summary>
        /// Gets the topic extension.
        /// </summary>
        string TopicExtension { get; }

        /// <summary>
        /// Gets the entered mail action after creating a document.
        /// </summary>
        MailType MailAction { get; }

        /// <summary>
        /// Gets the document state name.
        /// </summary>
        [DmsListDropDownInfo(Visible = false, WidthPercent = 40, Position = 6, SearchStrategy = DmsDropDownSearchStrategy.StartsWith)]
        [DmsLocalization("Torderel.PeldeRel.DocTrayPlugIn.Resources.Default", ResourceEntry = "IndexMask.DocumentState")]
        string RecordStateName { get; }

        /// <summary>
        /// Gets the resonsible employee.
        /// </summary>
        [DmsListDropDownInfo(Visible = false, WidthPercent = 40, Position = 7, SearchStrategy = DmsDropDownSearchStrategy.StartsWith)]
        [DmsLocalization("Torderel.PeldeRel.DocTrayPlugIn.Resources.Default", ResourceEntry = "IndexMask.Responsible")]
        string ResponsibleEmployeeName { get; }

        /// <summary>
        /// Gets the notice employees.
        /// </summary>
        [DmsListDropDownInfo(Visible = false, WidthPercent = 40, Position = 8, SearchStrategy = DmsDropDownSearchStrategy.ContainsAlphanumeric)]
        [DmsLocalization("Torderel.PeldeRel.DocTrayPlugIn.Resources.Default", ResourceEntry = "IndexMask.NoticeEmployees")]
        string NoticeEmployee { get; }

        /// <summary>
        /// Gets the document priority.
        /// </summary>
        [DmsListDropDownInfo(Visible = false, WidthPercent = 30, Position = 9, SearchStrategy = DmsDropDownSearchStrategy.StartsWith)]
        [DmsLocalization("Torderel.PeldeRel.DocTrayPlugIn.Resources.Default", ResourceEntry = "IndexMask.Priority")]
        string PriorityName { get; }

        /// <summary>
        /// Gets the client number.
        /// </summary>
        [DmsListDropDownInfo(Visible = false, WidthPercent = 40, Position = 10, Sort = false, SearchStrategy = DmsDropDownSearchStrategy.StartsWith)]
        [DmsLocalization("Torderel.PeldeRel.DocTrayPlugIn.Resources.Default", ResourceEntry = "IndexMask.Client")]
        string ClientName { get; }
    }
}
