/*
 * The display name of an Office application, as the messages show it.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.Extensions
{
    /// <summary>
    /// Maps the four Microsoft Office members to their product names; every other member, such as
    /// None, OpenOffice or Goal, falls back to the enum's own name.
    /// </summary>
    public static class OiApplicationExtensions
    {
        public static string GetApplicationName(this OiApplication application)
        {
            switch (application)
            {
                case OiApplication.Word: return "Microsoft Word";
                case OiApplication.Excel: return "Microsoft Excel";
                case OiApplication.PowerPoint: return "Microsoft PowerPoint";
                case OiApplication.Outlook: return "Microsoft Outlook";
                // An undefined numeric value prints as its number, so (OiApplication)9 gives "9".
                default: return application.ToString();
            }
        }
    }
}
