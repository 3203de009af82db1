/*
 * Supplies a placeholder IBetreffKnigge in which every text property returns an empty string and
 * every flag returns false, so callers can hold a non-null value when nothing is chosen. The only
 * member with a non-blank default is MailAction, which reports MailType.EMailAttachments. The
 * object has no fields, so one instance behaves like any other and reading a member has no side
 * effect.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
  /// <summary>
  /// Implements both interface regions with read-only getters only; there is nothing to fill in, so
  /// callers that need real values must use a different IBetreffKnigge instance.
  /// </summary>
  internal class EmptyBetreffKnigge : IBetreffKnigge
  {
    #region IBetreffKnigge Member

    public string SortOrder
    {
      get
      {
        // Empty rather than null, so string operations and comparisons on SortOrder work without a
        // null check.
        return string.Empty;
      }
    }

    public string DisplayDescription
    {
      get
      {
        return string.Empty;
      }
    }

    public string Area_Description
    {
      get
      {
        return string.Empty;
      }
    }

    public string Area_ID
    {
      get
      {
        return string.Empty;
      }
    }

    public string Description
    {
      get
      {
        return string.Empty;
      }
    }

    public string Folder_Description
    {
      get
      {
        return string.Empty;
      }
    }

    public string Folder_ID
    {
      get
      {
        return string.Empty;
      }
    }

    public string FormatRules
    {
      get
      {
        return string.Empty;
      }
    }

    public string ID
    {
      get
      {
        return string.Empty;
      }
    }

    public string InboundCommunication_DocumentType
    {
      get
      {
        return string.Empty;
      }
    }

    public string InboundCommunication_DocumentTypeNumber
    {
      get
      {
        return string.Empty;
      }
    }

    public string InboundCommunication_SenderName
    {
      get
      {
        return string.Empty;
      }
    }

    /// <summary>
    /// Both communication status flags return false, so neither inbound nor outbound communication
    /// is reported as set.
    /// </summary>
    public bool InboundCommunication_Status
    {
      get
      {
        return false;
      }
    }

    public string OutboundCommunication_DocumentType
    {
      get
      {
        return string.Empty;
      }
    }

    public string OutboundCommunication_DocumentTypeNumber
    {
      get
      {
        return string.Empty;
      }
    }

    public string OutboundCommunication_SenderName
    {
      get
      {
        return string.Empty;
      }
    }

    public bool OutboundCommunication_Status
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Lawfile_Check is false as well; every boolean member of this type shares that default.
    /// </summary>
    public bool Lawfile_Check
    {
      get
      {
        return false;
      }
    }

    public string Register_Description
    {
      get
      {
        return string.Empty;
      }
    }

    public string Register_ID
    {
      get
      {
        return string.Empty;
      }
    }

    public string TopicExtension
    {
      get
      {
        return string.Empty;
      }
    }

    #endregion IBetreffKnigge Member

    #region Interface IBetreffKnigge

    /// <summary>
    /// default mail type
    /// </summary>
    public MailType MailAction
    {
      // Unlike the other members this returns a concrete enum value, so code that reads MailAction
      // from the placeholder still gets EMailAttachments rather than a neutral value.
      get { return MailType.EMailAttachments; }
    }

    /// <summary>
    /// records status name
    /// </summary>
    public string RecordStateName
    {
      get { return string.Empty; }
    }

    /// <summary>
    /// employee name
    /// </summary>
    public string ResponsibleEmployeeName
    {
      get { return string.Empty; }
    }

    /// <summary>
    /// last edited by employee name
    /// </summary>
    public string NoticeEmployee
    {
      get { return string.Empty; }
    }

    /// <summary>
    /// priority name
    /// </summary>
    public string PriorityName
    {
      get { return string.Empty; }
    }

    /// <summary>
    /// client name
    /// </summary>
    public string ClientName
    {
      get { return string.Empty; }
    }

    #endregion Interface IBetreffKnigge
  }
}
