// Stand-in for Torderel.DocumentViewer (WPF viewer plug-in): the viewer control; the plug-in hands
// it out through IControlsManager. It is WPF, so nothing implements it here.
using System.Collections.ObjectModel;
using Torderel.DocumentViewer.Contracts.Controls.Enums;
using Torderel.DocumentViewer.Contracts.Interfaces;

namespace Torderel.DocumentViewer.Interface
{
    public interface IDocumentViewerUC
    {
        TabPlacement OcrTabPlacement { get; set; }
        TabPlacement RechnungTabPlacement { get; set; }
        System.Windows.Visibility StatusBarVisibility { get; set; }
        System.Windows.Controls.UserControl UserControl { get; }
        ObservableCollection<IDocument> Documents { get; set; }
        IDocument ActiveDocument { get; set; }
    }
}
