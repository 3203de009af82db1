// Stand-in for Microsoft PowerPoint (interop): a presentation event.
namespace Microsoft.Office.Interop.PowerPoint
{
    public delegate void EApplication_PresentationBeforeSaveEventHandler(Presentation Pres, ref bool Cancel);
}
