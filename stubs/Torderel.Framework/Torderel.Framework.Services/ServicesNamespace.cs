// Stand-in for Torderel.Framework (service namespace): the document tray's ZUGFeRD service bus operations import
// Torderel.Framework.Services but call none of its members; this empty class only makes the namespace exist.
namespace Torderel.Framework.Services
{
    public static class ServicesNamespace
    {
    }
}
