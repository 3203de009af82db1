/*
 * Direction of a mail, with None as the zero default.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    #region Enums

    public enum MailType
    {
        None,
        Inbound,
        Outbound,
        EMailAttachments,
        Index,
        Undefiniert = None,
        NoMail = None,
        Post_Erhalten = Inbound,
        Incoming = Inbound,
        InboundMail = Inbound,
        Receive = Inbound,
        Post_Gesendet = Outbound,
        Outgoing = Outbound,
        OutboundMail = Outbound,
        Send = Outbound
    }

    #endregion Enums
}
