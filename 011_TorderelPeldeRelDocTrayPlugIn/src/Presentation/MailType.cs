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
        Outbound
    }

    #endregion Enums
}
