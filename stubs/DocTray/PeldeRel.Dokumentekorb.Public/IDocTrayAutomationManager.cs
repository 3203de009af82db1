// Stand-in for the document-tray host: whether the tray runs in automatic (unattended) mode.
namespace PeldeRel.Dokumentekorb.Public
{
    public interface IDocTrayAutomationManager
    {
        bool IsAutomationEnabled { get; }
    }
}
