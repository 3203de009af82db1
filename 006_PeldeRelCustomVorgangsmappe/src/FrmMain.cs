/*
 * Main window of the binder editor: the left TreeView holds the binder as a tree of FolderNode and
 * DocumentNode entries, the grid (browsingControl) lists index data for the documents under the
 * selected node, and panPreview hosts an embedded WPF document viewer. Every contact with the
 * document store goes through a COM component looked up by ProgID from SettingsVorgangsmappe for
 * the binder's file extension and called by member name through reflection. Selection changes
 * restart two short timers, and their Tick handlers rebuild the grid's DataTable and load the
 * preview, so a burst of changes costs one refresh. Saving turns the TreeView back into a Tree,
 * writes it to a temporary .bnd file and hands that file to the connector's AfterSave, while
 * _bSomethingChanged records unsaved edits for CloseTree's prompt. Layout, toolbar visibility and
 * grid column order and widths are read from KonfigDB on load and written back on close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using PeldeRel.ConvertService.PublicInterface;
using Torderel.DocumentViewer.Contracts;
using Torderel.DocumentViewer.Contracts.Controls.Enums;
using Torderel.DocumentViewer.Contracts.Interfaces;
using Torderel.DocumentViewer.Interface;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.Shared.Interfaces.Utilities;
using PeldeRel.Custom.Vorgangsmappe.TreeLib;
using Vorgangsmappe;
using FileOps = PeldeRel.Custom.Vorgangsmappe.FileOps;

namespace PeldeRel.Custom.Vorgangsmappe
{
    /// <summary>
    ///     Kontext-, Datei- und Anwendungsmenü der Anwendung
    /// </summary>
    public class FrmMain : Form
    {
        #region "Attribute"

        /// <summary>
        /// Shared with the caller that built the form; its FileName, FileExt, DocsUrl and BndTree
        /// are overwritten by NewTree, Open and Save. FileExt chooses every connector ProgID and
        /// keys the stored column settings, so it has to be set before any connector call is made.
        /// </summary>
        private readonly BinderDocument _binderDocument;
        /// <summary>
        /// Separate preview window used only in the Vollbild layout; ShowFile and timerPreview_Tick
        /// send documents here instead of to the embedded viewer while menuItemVollbild is checked.
        /// </summary>
        private readonly FrmPreview _frmPreview;
        private MainMenu mainMenu;
        private MenuItem menuItemAusschneiden;
        private MenuItem menuItemKopieren;
        private MenuItem menuItemLoeschen;
        private MenuItem menuItemUnten;
        private MenuItem menuItemRechts;
        private MenuItem menuItemAus;
        private MenuItem menuItemVollbild;
        private IContainer components;
        private Panel panNavigator;
        private Splitter splitNavigatorRest;
        private Panel panBrowser;
        private Panel panListCtrl;
        private Splitter splitBrowserPreview;
        private Panel panBrowserTitle;
        private CheckBox cbGruppierFeld;
        private Panel panPreview;
        private Label txtTitle;
        private TreeView treeView;
        private MenuItem menuItemHoeherstufen;
        private MenuItem menuItemTieferstufen;
        private Panel panBrowserCtrl;
        private MenuItem menuItemUmbenennen;
        private MenuItem menuItemNachObenVerschieben;
        private MenuItem menuItemNachUntenVerschieben;
        private MenuItem menuItemDateiNeu;
        private MenuItem menuItemOeffnen;
        private MenuItem menuItemSchliessen;
        private MenuItem menuItemSpeichern;
        private MenuItem menuItemSpeichernUnter;
        private MenuItem menuItemBeenden;
        private ContextMenu contextMenu;
        private MenuItem contextMenuItemAusschneiden;
        private MenuItem contextMenuItemKopieren;
        private MenuItem contextMenuItemEinfuegen;
        private MenuItem contextMenuItemHoeherstufen;
        private MenuItem contextMenuItemTieferstufen;
        private MenuItem contextMenuItemNachObenVerschieben;
        private MenuItem menuItemDatei;
        private MenuItem menuItemSep1;
        private MenuItem menuItemBearbeiten;
        private MenuItem menuItemBearbeitenEinfuegen;
        private MenuItem menuItemEinfuegen;
        private MenuItem menuItemEinfuegenDokument;
        private MenuItem menuItemDokument;
        private MenuItem menuItemAnsicht;
        private MenuItem menuItemGruppieransicht;
        private MenuItem menuItemHilfe;
        private MenuItem menuItemInfo;
        private MenuItem contextMenuItemLoeschen;
        private ToolBar toolBar;
        private MenuItem menuItemVorschau;
        private MenuItem menuItemSymbolleiste;
        private ToolBarButton tbBtnNeu;
        private ToolBarButton tbBtnOeffnen;
        private ToolBarButton tbBtnSpeichern;
        private ToolBarButton tbBtnSep1;
        private ToolBarButton tbBtnAusschneiden;
        private ToolBarButton tbBtnKopieren;
        private ToolBarButton tbBtnEinfuegen;
        private ToolBarButton tbBtnHoeherstufen;
        private ToolBarButton tbBtnTieferstufen;
        private ToolBarButton tbBtnNachObenVerschieben;
        private ToolBarButton tbBtnNachUntenVerschieben;
        private ToolBarButton tbBtnVorschauRechts;
        private ToolBarButton tbBtnVorschauUnten;
        private ToolBarButton tbBtnLoeschen;
        private MenuItem menuItemUnterordner;
        private SaveFileDialog saveDlg;
        private OpenFileDialog openDlg;
        private MenuItem contextMenuItemUmbenennen;
        private MenuItem contextMenuItemBearbeiten;
        private MenuItem contextMenuItemIndex;
        private MenuItem contextMenuItemStruktur;
        /// <summary>
        /// Toolbar images; their insertion order in the constructor fixes the ImageIndex values
        /// that InitializeComponent gives the toolbar buttons.
        /// </summary>
        private readonly ImageList imageListToolbar;
        /// <summary>
        /// Tree images: 0 folder closed, 1 folder open, 2 document, 3 checked out, 4 secured, 5
        /// link, in the order the constructor adds them. SetStatusIconOnNode and
        /// SetStatusIconInList depend on index 3 being the checkout image.
        /// </summary>
        private readonly ImageList imageListTreeView;
        private ToolBarButton tbBtnSep2;
        private ToolBarButton tbBtnSep4;
        private ToolBarButton tbBtnDokumentEinfuegen;
        private ToolBarButton tbBtnOrdnerEinfuegen;
        private ToolBarButton tbBtnSep3;
        private ToolBarButton tbBtnSep5;
        private ToolBarButton tbBtnDokumentBearbeiten;
        private ToolBarButton tbBtnIndex;
        private ToolBarButton tbBtnStruktur;
        private MenuItem menuItemPrint;
        private MenuItem menuItemDokumentBearbeiten;
        private ToolBarButton tbBtnPrint;
        private MenuItem contextMenuItemNachUntenVerschieben;
        private MenuItem browsingControlContextMenuItemBearbeiten;
        private MenuItem browsingControlContextMenuItemIndex;
        private MenuItem browsingControlContextMenuItemStruktur;
        /// <summary>
        /// Service container handed in by the host; it supplies IControlsManager, the environment
        /// manager and the plugin manager, and is passed on to FrmPreview, FrmPrint and the OCR
        /// extension manager.
        /// </summary>
        private readonly WorkItem rootWorkItem;
        /// <summary>
        /// Filled lazily by the ControlsManager property. ShowFile passes this field directly to
        /// WPFViewer, so it is only set once something has read the property, which CreateViewer
        /// does during Load.
        /// </summary>
        private IControlsManager controlsManager;
        /// <summary>
        /// Filled lazily by DocumentViewerControl; timerPreview_Tick and ShowFile read the field
        /// directly and check it for null before clearing documents.
        /// </summary>
        private IDocumentViewerUC documentViewer;
        /// <summary>
        /// Stays null unless the debug setting was on at construction, which is why every log call
        /// first checks it or goes through WriteLogLine.
        /// </summary>
        public readonly LogFile logFile;
        /// <summary>
        /// Control that should get focus back after a preview load; set by ShowFile and restored by
        /// timerFocus_Tick.
        /// </summary>
        private Control _ctrlFocused;
        /// <summary>
        /// DocsUrl of the document last sent to the preview; timerPreview_Tick compares against it
        /// so that selecting the same document again does not reload the file.
        /// </summary>
        private string _strDocsUrl;
        /// <summary>
        /// Unsaved-change flag. Every tree edit sets it, a successful SaveTree clears it, and
        /// CloseTree asks whether to save only when it is true.
        /// </summary>
        private bool _bSomethingChanged;
        /// <summary>
        /// True only while FrmMain_Closing runs; Save uses it to report failure for any AfterSave
        /// result other than Success, so a close cannot go through on a partial save.
        /// </summary>
        private bool _isClosing;
        /// <summary>
        /// Set from AfterSave when the connector reports NoAclRights; while true, Save leaves the
        /// plain Save commands disabled and only Save As stays usable.
        /// </summary>
        private bool _isAclProtected;
        /// <summary>
        /// Gate for treeView_AfterSelect. It is cleared while FillTreeView and GetTreeFromTreeView
        /// move the selection as a traversal cursor, so those moves do not trigger list, preview
        /// and menu refreshes.
        /// </summary>
        private bool _bShouldUpdate;
        /// <summary>
        /// Detached clone of the copied or cut subtree; PasteTreeNode inserts it and then replaces
        /// it with a fresh clone so each paste inserts independent nodes. Its being non-null
        /// enables the paste commands.
        /// </summary>
        private TreeNode _clipboardNode;
        /// <summary>
        /// Grid data source built by SetListControlColumns; columns are Status, the configured
        /// index columns, then the hidden DocsUrl and DocumentNodeReference. Null until
        /// AddBrowsingControl found a FileExt, and timerListControl_Tick does nothing while it is
        /// null.
        /// </summary>
        private DataTable dt;
        private ToolBarButton tbBtnSpeichernUnter;
        private MenuItem menuItemIndex;
        private MenuItem menuItemStruktur;
        private MenuItem menuItemExtras;
        private MenuItem menuItemOptionen;
        /// <summary>
        /// Preview debounce timer (750 ms); see UpdatePreview.
        /// </summary>
        private Timer timerPreview;
        /// <summary>
        /// List debounce timer (700 ms); see UpdateListControl.
        /// </summary>
        private Timer timerListControl;
        private Panel panHintPreview;
        private MenuItem menuItemArbeitsunterlage;
        private MenuItem contextMenuItemOrdnerEinfuegen;
        private MenuItem contextMenuItemDokumentEinfuegen;
        private MenuItem menuItemOrdner;
        private MenuItem menuItemAktualisieren;
        private MenuItem menuItemHilfethemen;
        private MenuItem contextMenuSep1;
        private MenuItem contextMenuSep2;
        private MenuItem contextMenuSep3;
        private MenuItem menuItemSep3;
        private MenuItem menuItemSep4;
        private MenuItem menuItemSep2;
        private MenuItem menuItemSep5;
        private MenuItem menuItemSep6;
        /// <summary>
        /// Grid showing index data for the documents under the selected tree node; its rows carry
        /// the DocumentNode they came from so they can be dragged back into the tree.
        /// </summary>
        private ExtendedGrid browsingControl;
        private ContextMenu browsingControlContextMenu;
        private Torderel.Framework.Data.Daly.DataObjects.MetadataSet metadataSet1;
        /// <summary>
        /// Polls every 50 ms after a preview load to give focus back to _ctrlFocused; its Tag holds
        /// the tick count.
        /// </summary>
        private Timer timerFocus;
        /// <summary>
        /// Set to this form for the duration of a DoDragDrop started from the tree or the grid and
        /// reset afterwards; the DragOver and DragDrop handlers use it to tell internal node moves
        /// from external document drops.
        /// </summary>
        private Control _ctrlDragSource;

        #region Properties

        /// <summary>
        ///     Wpf-Control
        /// </summary>
        internal IControlsManager ControlsManager
        {
            // Fetched from the service container on first read and cached; the setter lets a
            // caller supply another instance before first use.
            get { return controlsManager ?? (controlsManager = rootWorkItem.Services.Get<IControlsManager>()); }
            set { controlsManager = value; }
        }

        /// <summary>
        ///     Wpf-Control
        /// </summary>
        internal IDocumentViewerUC DocumentViewerControl
        {
            // Creates the WPF viewer through ControlsManager on first read. Any read, including
            // the one in FrmMain_FormClosing, creates a viewer if none exists yet.
            get { return documentViewer ?? (documentViewer = ControlsManager.CreateDocumentViewer()); }
            set { documentViewer = value; }
        }

        /// <summary>
        ///     Informiert ob Torderel DocumentViewerPlugin erfolgreich geladen wurde
        /// </summary>
        private bool TorderelDocumentViewerPlugInLoaded { get; set; }

        /// <summary>
        /// Read-only access to the binder tree for code outside this form.
        /// </summary>
        public TreeView TreeViewControl
        {
            get { return treeView; }
        }

        #endregion

        #endregion

        #region "Konstruktoren"

        /// <summary>
        /// Builds the controls, attaches the image lists and stores the binder and preview window.
        /// Tree content, grid columns and the viewer are not set up here but in FrmMain_Load.
        /// </summary>
        public FrmMain(BinderDocument binderDocument, WorkItem rootWorkItem)
        {
            this.rootWorkItem = rootWorkItem;

            // Logging is decided once here; when the debug state is off, logFile stays null for
            // the form's whole life.
            if (SettingsVorgangsmappe.GetDebugState())
            {
                logFile = new LogFile(LogFile.DefaultFilename);
            }

            // Must run before the image lists are attached because it creates toolBar and
            // treeView.
            InitializeComponent();

            _bSomethingChanged = false;
            _bShouldUpdate = false;
            _clipboardNode = null;

            try
            {
                imageListToolbar = new ImageList();

                string path = Path.GetDirectoryName(Application.ExecutablePath) + "\\Res\\";

                // Order matters: the button ImageIndex values 0 to 19 set in InitializeComponent
                // point into this list, for example tbBtnPrint uses 4 (Print) and
                // tbBtnVorschauUnten uses 19 (TileHorizontally).
                imageListToolbar.Images.Add(global::Vorgangsmappe.Properties.Resources.New);
                imageListToolbar.Images.Add(global::Vorgangsmappe.Properties.Resources.Open);
                imageListToolbar.Images.Add(global::Vorgangsmappe.Properties.Resources.Save);
                imageListToolbar.Images.Add(global::Vorgangsmappe.Properties.Resources.SaveAs);
                imageListToolbar.Images.Add(global::Vorgangsmappe.Properties.Resources.Print);
                imageListToolbar.Images.Add(global::Vorgangsmappe.Properties.Resources.Cut);
                imageListToolbar.Images.Add(global::Vorgangsmappe.Properties.Resources.Copy);
                imageListToolbar.Images.Add(global::Vorgangsmappe.Properties.Resources.Paste);
                imageListToolbar.Images.Add(global::Vorgangsmappe.Properties.Resources.Delete);
                imageListToolbar.Images.Add(global::Vorgangsmappe.Properties.Resources.Document);
                imageListToolbar.Images.Add(global::Vorgangsmappe.Properties.Resources.FolderClosed);
                imageListToolbar.Images.Add(global::Vorgangsmappe.Properties.Resources.Edit);
                imageListToolbar.Images.Add(global::Vorgangsmappe.Properties.Resources.Index);
                imageListToolbar.Images.Add(global::Vorgangsmappe.Properties.Resources.Structure);
                imageListToolbar.Images.Add(global::Vorgangsmappe.Properties.Resources.Hoeherstufen);
                imageListToolbar.Images.Add(global::Vorgangsmappe.Properties.Resources.Tieferstufen);
                imageListToolbar.Images.Add(global::Vorgangsmappe.Properties.Resources.Aufwaerts);
                imageListToolbar.Images.Add(global::Vorgangsmappe.Properties.Resources.Abwaerts);
                imageListToolbar.Images.Add(global::Vorgangsmappe.Properties.Resources.TileVertically);
                imageListToolbar.Images.Add(global::Vorgangsmappe.Properties.Resources.TileHorizontally);

                toolBar.ImageList = imageListToolbar;
                imageListTreeView = new ImageList();
                // Order matters: SetStatusIconOnNode uses index 2 for documents and 3 for
                // checked-out documents, and SetStatusIconInList reads Images[3].
                imageListTreeView.Images.Add(global::Vorgangsmappe.Properties.Resources.FolderClosed);
                imageListTreeView.Images.Add(global::Vorgangsmappe.Properties.Resources.FolderOpen);
                imageListTreeView.Images.Add(global::Vorgangsmappe.Properties.Resources.Document);
                imageListTreeView.Images.Add(global::Vorgangsmappe.Properties.Resources.Checkout);
                imageListTreeView.Images.Add(global::Vorgangsmappe.Properties.Resources.Secured);
                imageListTreeView.Images.Add(global::Vorgangsmappe.Properties.Resources.Link);

                treeView.ImageList = imageListTreeView;
            }
            catch (FileNotFoundException ex)
            {
                // Only FileNotFoundException is handled here; any other exception while building
                // the image lists leaves the constructor.
                Messages.ShowErrorMessage(10, ex.Message);
                WriteLogLine("FrmMain_FrmMain: Beim Öffnen der Datei ist ein Fehler aufgetreten\\n" + ex);
            }

            // The help PDF menu entry is hidden when the file is absent at startup; the click
            // handler checks the file again before starting it.
            if (!File.Exists(new KonfigDB("K0000204").ProgPath + "\\Vorgangsmappe.pdf"))
            {
                menuItemArbeitsunterlage.Visible = false;
            }

            // Grouppierfeld wird gestartet
            if (browsingControl != null && cbGruppierFeld != null)
            {
                // Aligns the checkbox with the grid's initial group-by box, which
                // InitializeComponent sets to false.
                cbGruppierFeld.Checked = browsingControl.GroupByBoxVisible;
            }

            _binderDocument = binderDocument;
            // The plugin flag passed here still holds its default false, because it is only set by
            // LoadTorderelDocumentViewerPlugin, which runs later from CreateViewer during Load.
            _frmPreview = new FrmPreview(this.rootWorkItem, logFile, TorderelDocumentViewerPlugInLoaded);
        }

        #endregion

        #region "Steuerelementfunktionen"

        /// <summary>
        ///     Methode initialisiert alle Steuerelemente
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();

            #region Menü

            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmMain));
            mainMenu = new MainMenu(components);
            menuItemDatei = new MenuItem();
            menuItemDateiNeu = new MenuItem();
            menuItemOeffnen = new MenuItem();
            menuItemSchliessen = new MenuItem();
            menuItemSep1 = new MenuItem();
            menuItemSpeichern = new MenuItem();
            menuItemSpeichernUnter = new MenuItem();
            menuItemSep2 = new MenuItem();
            menuItemPrint = new MenuItem();
            menuItemSep3 = new MenuItem();
            menuItemSep4 = new MenuItem();
            menuItemBeenden = new MenuItem();
            menuItemBearbeiten = new MenuItem();
            menuItemAusschneiden = new MenuItem();
            menuItemKopieren = new MenuItem();
            menuItemBearbeitenEinfuegen = new MenuItem();
            menuItemLoeschen = new MenuItem();
            menuItemAnsicht = new MenuItem();
            menuItemGruppieransicht = new MenuItem();
            menuItemAktualisieren = new MenuItem();
            menuItemSymbolleiste = new MenuItem();
            menuItemVorschau = new MenuItem();
            menuItemUnten = new MenuItem();
            menuItemRechts = new MenuItem();
            menuItemAus = new MenuItem();
            menuItemVollbild = new MenuItem();
            menuItemSep5 = new MenuItem();
            menuItemUnterordner = new MenuItem();
            menuItemEinfuegen = new MenuItem();
            menuItemEinfuegenDokument = new MenuItem();
            menuItemOrdner = new MenuItem();
            menuItemDokument = new MenuItem();
            menuItemHoeherstufen = new MenuItem();
            menuItemTieferstufen = new MenuItem();
            menuItemNachObenVerschieben = new MenuItem();
            menuItemNachUntenVerschieben = new MenuItem();
            menuItemSep6 = new MenuItem();
            menuItemDokumentBearbeiten = new MenuItem();
            menuItemUmbenennen = new MenuItem();
            menuItemIndex = new MenuItem();
            menuItemStruktur = new MenuItem();
            menuItemExtras = new MenuItem();
            menuItemOptionen = new MenuItem();
            menuItemHilfe = new MenuItem();
            menuItemHilfethemen = new MenuItem();
            menuItemArbeitsunterlage = new MenuItem();
            menuItemInfo = new MenuItem();
            timerPreview = new Timer(components);

            #endregion

            #region Toolbar

            toolBar = new ToolBar();
            tbBtnNeu = new ToolBarButton();
            tbBtnOeffnen = new ToolBarButton();
            tbBtnSpeichern = new ToolBarButton();
            tbBtnSpeichernUnter = new ToolBarButton();
            tbBtnPrint = new ToolBarButton();
            tbBtnSep1 = new ToolBarButton();
            tbBtnAusschneiden = new ToolBarButton();
            tbBtnKopieren = new ToolBarButton();
            tbBtnEinfuegen = new ToolBarButton();
            tbBtnLoeschen = new ToolBarButton();
            tbBtnSep2 = new ToolBarButton();
            tbBtnDokumentEinfuegen = new ToolBarButton();
            tbBtnOrdnerEinfuegen = new ToolBarButton();
            tbBtnSep3 = new ToolBarButton();
            tbBtnHoeherstufen = new ToolBarButton();
            tbBtnTieferstufen = new ToolBarButton();
            tbBtnNachObenVerschieben = new ToolBarButton();
            tbBtnNachUntenVerschieben = new ToolBarButton();
            tbBtnSep4 = new ToolBarButton();
            tbBtnVorschauRechts = new ToolBarButton();
            tbBtnVorschauUnten = new ToolBarButton();
            tbBtnSep5 = new ToolBarButton();
            tbBtnDokumentBearbeiten = new ToolBarButton();
            tbBtnIndex = new ToolBarButton();
            tbBtnStruktur = new ToolBarButton();

            #endregion

            #region Navigator und Kontextmenü

            panNavigator = new Panel();
            treeView = new TreeView();
            contextMenu = new ContextMenu();
            contextMenuItemAusschneiden = new MenuItem();
            contextMenuItemKopieren = new MenuItem();
            contextMenuItemEinfuegen = new MenuItem();
            contextMenuItemLoeschen = new MenuItem();
            contextMenuSep1 = new MenuItem();
            contextMenuItemHoeherstufen = new MenuItem();
            contextMenuItemTieferstufen = new MenuItem();
            contextMenuItemNachObenVerschieben = new MenuItem();
            contextMenuItemNachUntenVerschieben = new MenuItem();
            contextMenuSep2 = new MenuItem();
            contextMenuItemBearbeiten = new MenuItem();
            contextMenuItemUmbenennen = new MenuItem();
            contextMenuItemIndex = new MenuItem();
            contextMenuItemStruktur = new MenuItem();
            contextMenuSep3 = new MenuItem();
            contextMenuItemOrdnerEinfuegen = new MenuItem();
            contextMenuItemDokumentEinfuegen = new MenuItem();
            splitNavigatorRest = new Splitter();

            #endregion

            #region Browser

            panBrowser = new Panel();

            panBrowserCtrl = new Panel();
            browsingControl = new ExtendedGrid();
            browsingControlContextMenu = new ContextMenu();
            browsingControlContextMenuItemBearbeiten = new MenuItem();
            browsingControlContextMenuItemIndex = new MenuItem();
            browsingControlContextMenuItemStruktur = new MenuItem();

            panBrowserTitle = new Panel();
            cbGruppierFeld = new CheckBox();
            txtTitle = new Label();
            splitBrowserPreview = new Splitter();

            #endregion

            panPreview = new Panel();
            panListCtrl = new Panel();
            saveDlg = new SaveFileDialog();
            openDlg = new OpenFileDialog();
            timerListControl = new Timer(components);
            panHintPreview = new Panel();
            metadataSet1 = new Torderel.Framework.Data.Daly.DataObjects.MetadataSet();
            timerFocus = new Timer(components);
            panNavigator.SuspendLayout();
            panBrowser.SuspendLayout();
            panBrowserCtrl.SuspendLayout();
            panBrowserTitle.SuspendLayout();
            SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.metadataSet1)).BeginInit();

            // Menü
            mainMenu.MenuItems.AddRange(new[]
            {
              this.menuItemDatei,
              this.menuItemBearbeiten,
              this.menuItemAnsicht,
              this.menuItemEinfuegen,
              this.menuItemDokument,
              this.menuItemExtras,
              this.menuItemHilfe
            });
            menuItemDatei.Index = 0;
            menuItemDatei.MenuItems.AddRange(new[]
            {
              this.menuItemDateiNeu,
              this.menuItemOeffnen,
              this.menuItemSchliessen,
              this.menuItemSep1,
              this.menuItemSpeichern,
              this.menuItemSpeichernUnter,
              this.menuItemSep2,
              this.menuItemPrint,
              this.menuItemSep3,
              this.menuItemSep4,
              this.menuItemBeenden
            });
            menuItemDatei.Text = "&Datei";
            menuItemDateiNeu.Index = 0;
            menuItemDateiNeu.Shortcut = Shortcut.CtrlN;
            menuItemDateiNeu.Text = "&Neu";
            menuItemDateiNeu.Click += menuItemDateiNeu_Click;
            menuItemOeffnen.Index = 1;
            menuItemOeffnen.Shortcut = Shortcut.CtrlO;
            menuItemOeffnen.Text = "Ö&ffnen...";
            menuItemOeffnen.Click += menuItemOeffnen_Click;
            menuItemSchliessen.Index = 2;
            menuItemSchliessen.Text = "S&chließen";
            menuItemSchliessen.Click += menuItemSchliessen_Click;
            menuItemSep1.Index = 3;
            menuItemSep1.Text = "-";
            menuItemSpeichern.Index = 4;
            menuItemSpeichern.Shortcut = Shortcut.CtrlS;
            menuItemSpeichern.Text = "&Speichern";
            menuItemSpeichern.Click += menuItemSpeichern_Click;
            menuItemSpeichernUnter.Index = 5;
            menuItemSpeichernUnter.Text = "Speichern &unter...";
            menuItemSpeichernUnter.Click += menuItemSpeichernUnter_Click;
            menuItemSep2.Index = 6;
            menuItemSep2.Text = "-";
            menuItemPrint.Index = 7;
            menuItemPrint.Text = "&Drucken...";
            menuItemPrint.Shortcut = Shortcut.CtrlP;
            menuItemPrint.Click += menuItemPrint_Click;
            menuItemSep3.Index = 8;
            menuItemSep3.Text = "-";
            menuItemSep4.Index = 9;
            menuItemSep4.Text = "-";
            menuItemSep4.Visible = false;
            menuItemBeenden.Index = 10;
            menuItemBeenden.Text = "&Beenden";
            menuItemBeenden.Click += menuItemBeenden_Click;
            menuItemBearbeiten.Index = 1;
            menuItemBearbeiten.MenuItems.AddRange(new[]
            {
              this.menuItemAusschneiden,
              this.menuItemKopieren,
              this.menuItemBearbeitenEinfuegen,
              this.menuItemLoeschen
            });
            menuItemBearbeiten.Text = "&Bearbeiten";
            menuItemAusschneiden.Index = 0;
            menuItemAusschneiden.Shortcut = Shortcut.CtrlX;
            menuItemAusschneiden.Text = "&Ausschneiden";
            menuItemAusschneiden.Click += menuItemAusschneiden_Click;
            menuItemKopieren.Index = 1;
            menuItemKopieren.Shortcut = Shortcut.CtrlC;
            menuItemKopieren.Text = "&Kopieren";
            menuItemKopieren.Click += menuItemKopieren_Click;
            menuItemBearbeitenEinfuegen.Index = 2;
            menuItemBearbeitenEinfuegen.Shortcut = Shortcut.CtrlV;
            menuItemBearbeitenEinfuegen.Text = "&Einfügen";
            menuItemBearbeitenEinfuegen.Click += menuItemBearbeitenEinfuegen_Click;
            menuItemLoeschen.Index = 3;
            menuItemLoeschen.Shortcut = Shortcut.Del;
            menuItemLoeschen.Text = "&Löschen";
            menuItemLoeschen.Click += menuItemLoeschen_Click;
            menuItemAnsicht.Index = 2;
            menuItemAnsicht.MenuItems.AddRange(new[]
            {
                this.menuItemAktualisieren,
                this.menuItemSymbolleiste,
                this.menuItemGruppieransicht,
                this.menuItemVorschau,
                this.menuItemSep5,
                this.menuItemUnterordner
            });
            menuItemAnsicht.Text = "&Ansicht";
            menuItemAktualisieren.Index = 0;
            menuItemAktualisieren.Shortcut = Shortcut.F5;
            menuItemAktualisieren.Text = "A&ktualisieren";
            menuItemAktualisieren.Visible = false;
            menuItemAktualisieren.Click += menuItemAktualisieren_Click;
            menuItemSymbolleiste.Index = 1;
            menuItemSymbolleiste.Text = "&Symbolleiste";
            menuItemSymbolleiste.Click += menuItemSymbolleiste_Click;
            menuItemVorschau.Index = 2;
            menuItemVorschau.MenuItems.AddRange(new[]
            {
              this.menuItemUnten,
              this.menuItemRechts,
              this.menuItemAus,
              this.menuItemVollbild
            });
            menuItemVorschau.Text = "&Vorschau";
            menuItemGruppieransicht.Visible = false;
            menuItemGruppieransicht.Index = 3;
            menuItemGruppieransicht.Text = "&Gruppierfeld für Trefferliste";
            menuItemGruppieransicht.Click += menuItemGruppieransicht_Clicked;
            menuItemUnten.Index = 0;
            menuItemUnten.Text = "&Unten";
            menuItemUnten.Click += menuItemUnten_Click;
            menuItemRechts.Index = 1;
            menuItemRechts.Text = "&Rechts";
            menuItemRechts.Click += menuItemRechts_Click;
            menuItemAus.Index = 2;
            menuItemAus.Text = "&Aus";
            menuItemAus.Click += menuItemAus_Click;
            menuItemVollbild.Index = 3;
            menuItemVollbild.Text = "&Vollbild";
            menuItemVollbild.Click += menuItemVollbild_Click;
            menuItemSep5.Index = 4;
            menuItemSep5.Text = "-";
            menuItemUnterordner.Index = 5;
            menuItemUnterordner.Text = "&Unterordner durchsuchen";
            menuItemUnterordner.Click += menuItemUnterordner_Click;
            menuItemEinfuegen.Index = 3;
            menuItemEinfuegen.MenuItems.AddRange(new[]
            {
              this.menuItemEinfuegenDokument,
              this.menuItemOrdner
            });
            menuItemEinfuegen.Text = "&Einfügen";
            menuItemEinfuegenDokument.Index = 0;
            menuItemEinfuegenDokument.Text = "&Dokument";
            menuItemEinfuegenDokument.Click += menuItemEinfuegenDokument_Click;
            menuItemOrdner.Index = 1;
            menuItemOrdner.Text = "&Ordner";
            menuItemOrdner.Click += menuOrdner_Click;
            menuItemDokument.Index = 4;
            menuItemDokument.MenuItems.AddRange(new[]
            {
              this.menuItemHoeherstufen,
              this.menuItemTieferstufen,
              this.menuItemNachObenVerschieben,
              this.menuItemNachUntenVerschieben,
              this.menuItemSep6,
              this.menuItemDokumentBearbeiten,
              this.menuItemUmbenennen,
              this.menuItemIndex,
              this.menuItemStruktur
            });
            menuItemDokument.Text = "Do&kument";
            menuItemHoeherstufen.Index = 0;
            menuItemHoeherstufen.Text = "&Höherstufen";
            menuItemHoeherstufen.Click += menuItemHoeherstufen_Click;
            menuItemTieferstufen.Index = 1;
            menuItemTieferstufen.Text = "&Tieferstufen";
            menuItemTieferstufen.Click += menuItemTieferstufen_Click;
            menuItemNachObenVerschieben.Index = 2;
            menuItemNachObenVerschieben.Text = "Nach &oben verschieben";
            menuItemNachObenVerschieben.Click += menuItemNachObenVerschieben_Click;
            menuItemNachUntenVerschieben.Index = 3;
            menuItemNachUntenVerschieben.Text = "Nach &unten verschieben";
            menuItemNachUntenVerschieben.Click += menuItemNachUntenVerschieben_Click;
            menuItemSep6.Index = 4;
            menuItemSep6.Text = "-";
            menuItemDokumentBearbeiten.Index = 5;
            menuItemDokumentBearbeiten.Text = "&Bearbeiten";
            menuItemDokumentBearbeiten.Click += menuItemDokumentBearbeiten_Click;
            menuItemUmbenennen.Index = 6;
            menuItemUmbenennen.Shortcut = Shortcut.F2;
            menuItemUmbenennen.Text = "U&mbenennen";
            menuItemUmbenennen.Click += menuItemUmbenennen_Click;
            menuItemIndex.Index = 7;
            menuItemIndex.Text = "&Index";
            menuItemIndex.Click += menuItemIndex_Click;
            menuItemStruktur.Index = 8;
            menuItemStruktur.Text = "&Struktur";
            menuItemStruktur.Click += menuItemStruktur_Click;
            menuItemExtras.Index = 5;
            menuItemExtras.MenuItems.AddRange(new[]
            {
              this.menuItemOptionen
            });
            menuItemExtras.Text = "E&xtras";
            menuItemOptionen.Index = 0;
            menuItemOptionen.Text = "&Optionen...";
            menuItemOptionen.Click += menuItemOptionen_Click;
            menuItemHilfe.Index = 6;
            menuItemHilfe.MenuItems.AddRange(new[]
            {
              this.menuItemHilfethemen,
              this.menuItemArbeitsunterlage,
              this.menuItemInfo
            });
            menuItemHilfe.Text = "&Hilfe";
            menuItemHilfethemen.Index = 0;
            menuItemHilfethemen.Text = "&Hilfethemen...";
            menuItemHilfethemen.Click += menuItemHilfethemen_Click;
            menuItemArbeitsunterlage.Index = 1;
            menuItemArbeitsunterlage.Text = "&Arbeitsunterlage";
            menuItemArbeitsunterlage.Click += menuItemArbeitsunterlage_Click;
            menuItemInfo.Index = 2;
            menuItemInfo.Text = "&Info...";
            menuItemInfo.Click += menuItemInfo_Click;

            // timerPreview
            timerPreview.Interval = 750;
            timerPreview.Tick += timerPreview_Tick;

            // toolBar
            toolBar.Appearance = ToolBarAppearance.Flat;
            toolBar.Buttons.AddRange(new[]
            {
              this.tbBtnNeu,
              this.tbBtnOeffnen,
              this.tbBtnSpeichern,
              this.tbBtnSpeichernUnter,
              this.tbBtnPrint,
              this.tbBtnSep1,
              this.tbBtnAusschneiden,
              this.tbBtnKopieren,
              this.tbBtnEinfuegen,
              this.tbBtnLoeschen,
              this.tbBtnSep2,
              this.tbBtnDokumentEinfuegen,
              this.tbBtnOrdnerEinfuegen,
              this.tbBtnSep3,
              this.tbBtnDokumentBearbeiten,
              this.tbBtnIndex,
              this.tbBtnStruktur,
              this.tbBtnSep4,
              this.tbBtnHoeherstufen,
              this.tbBtnTieferstufen,
              this.tbBtnNachObenVerschieben,
              this.tbBtnNachUntenVerschieben,
              this.tbBtnSep5,
              this.tbBtnVorschauRechts,
              this.tbBtnVorschauUnten
            });
            toolBar.DropDownArrows = true;
            toolBar.Location = new Point(0, 0);
            toolBar.Name = "toolBar";
            toolBar.ShowToolTips = true;
            toolBar.Size = new Size(986, 28);
            toolBar.TabIndex = 10;
            toolBar.Visible = false;
            toolBar.ButtonClick += toolBar_ButtonClick;
            tbBtnNeu.ImageIndex = 0;
            tbBtnNeu.Name = "tbBtnNeu";
            tbBtnNeu.ToolTipText = "Neue Vorgangsmappe";
            tbBtnOeffnen.ImageIndex = 1;
            tbBtnOeffnen.Name = "tbBtnOeffnen";
            tbBtnOeffnen.ToolTipText = "Vorgangsmappe öffnen";
            tbBtnSpeichern.ImageIndex = 2;
            tbBtnSpeichern.Name = "tbBtnSpeichern";
            tbBtnSpeichern.ToolTipText = "in PELDEREL speichern";
            tbBtnSpeichernUnter.ImageIndex = 3;
            tbBtnSpeichernUnter.Name = "tbBtnSpeichernUnter";
            tbBtnSpeichernUnter.ToolTipText = "in PELDEREL speichern unter";
            tbBtnPrint.ImageIndex = 4;
            tbBtnPrint.Name = "tbBtnPrint";
            tbBtnPrint.ToolTipText = "Drucken";
            tbBtnSep1.Name = "tbBtnSep1";
            tbBtnSep1.Style = ToolBarButtonStyle.Separator;
            tbBtnAusschneiden.ImageIndex = 5;
            tbBtnAusschneiden.Name = "tbBtnAusschneiden";
            tbBtnAusschneiden.ToolTipText = "Ausschneiden";
            tbBtnKopieren.ImageIndex = 6;
            tbBtnKopieren.Name = "tbBtnKopieren";
            tbBtnKopieren.ToolTipText = "Kopieren";
            tbBtnEinfuegen.ImageIndex = 7;
            tbBtnEinfuegen.Name = "tbBtnEinfuegen";
            tbBtnEinfuegen.ToolTipText = "Einfügen";
            tbBtnLoeschen.ImageIndex = 8;
            tbBtnLoeschen.Name = "tbBtnLoeschen";
            tbBtnLoeschen.ToolTipText = "Löschen";
            tbBtnSep2.Name = "tbBtnSep2";
            tbBtnSep2.Style = ToolBarButtonStyle.Separator;
            tbBtnDokumentEinfuegen.ImageIndex = 9;
            tbBtnDokumentEinfuegen.Name = "tbBtnDokumentEinfuegen";
            tbBtnDokumentEinfuegen.ToolTipText = "Dokument einfügen";
            tbBtnOrdnerEinfuegen.ImageIndex = 10;
            tbBtnOrdnerEinfuegen.Name = "tbBtnOrdnerEinfuegen";
            tbBtnOrdnerEinfuegen.ToolTipText = "Ordner einfügen";
            tbBtnSep3.Name = "tbBtnSep3";
            tbBtnSep3.Style = ToolBarButtonStyle.Separator;
            tbBtnDokumentBearbeiten.ImageIndex = 11;
            tbBtnDokumentBearbeiten.Name = "tbBtnDokumentBearbeiten";
            tbBtnDokumentBearbeiten.ToolTipText = "Dokument zum Bearbeiten öffnen";
            tbBtnIndex.ImageIndex = 12;
            tbBtnIndex.Name = "tbBtnIndex";
            tbBtnIndex.ToolTipText = "Index-Daten zum selektierten Dokument anzeigen";
            tbBtnStruktur.ImageIndex = 13;
            tbBtnStruktur.Name = "tbBtnStruktur";
            tbBtnStruktur.ToolTipText = "Dokumentstruktur anzeigen";
            tbBtnSep4.Name = "tbBtnSep4";
            tbBtnSep4.Style = ToolBarButtonStyle.Separator;
            tbBtnHoeherstufen.ImageIndex = 14;
            tbBtnHoeherstufen.Name = "tbBtnHoeherstufen";
            tbBtnHoeherstufen.ToolTipText = "Höherstufen";
            tbBtnTieferstufen.ImageIndex = 15;
            tbBtnTieferstufen.Name = "tbBtnTieferstufen";
            tbBtnTieferstufen.ToolTipText = "Tieferstufen";
            tbBtnNachObenVerschieben.ImageIndex = 16;
            tbBtnNachObenVerschieben.Name = "tbBtnNachObenVerschieben";
            tbBtnNachObenVerschieben.ToolTipText = "Nach oben verschieben";
            tbBtnNachUntenVerschieben.ImageIndex = 17;
            tbBtnNachUntenVerschieben.Name = "tbBtnNachUntenVerschieben";
            tbBtnNachUntenVerschieben.ToolTipText = "Nach unten verschieben";
            tbBtnSep5.Name = "tbBtnSep5";
            tbBtnSep5.Style = ToolBarButtonStyle.Separator;
            tbBtnVorschauRechts.ImageIndex = 18;
            tbBtnVorschauRechts.Name = "tbBtnVorschauRechts";
            tbBtnVorschauRechts.ToolTipText = "Vorschau rechts";
            tbBtnVorschauUnten.ImageIndex = 19;
            tbBtnVorschauUnten.Name = "tbBtnVorschauUnten";
            tbBtnVorschauUnten.ToolTipText = "Vorschau unten";

            // panNavigator
            panNavigator.Controls.Add(treeView);
            panNavigator.Dock = DockStyle.Left;
            panNavigator.Location = new Point(0, 28);
            panNavigator.Name = "panNavigator";
            panNavigator.Size = new Size(240, 556);
            panNavigator.TabIndex = 11;

            // treeView
            treeView.AllowDrop = true;
            treeView.ContextMenu = contextMenu;
            treeView.Dock = DockStyle.Fill;
            treeView.HideSelection = false;
            treeView.LabelEdit = true;
            treeView.Location = new Point(0, 0);
            treeView.Name = "treeView";
            treeView.Size = new Size(240, 556);
            treeView.TabIndex = 0;
            treeView.BeforeLabelEdit += treeView_BeforeLabelEdit;
            treeView.AfterLabelEdit += treeView_AfterLabelEdit;
            treeView.ItemDrag += treeView_ItemDrag;
            treeView.AfterSelect += treeView_AfterSelect;
            treeView.Click += treeView_Click;
            treeView.DragDrop += treeView_DragDrop;
            treeView.DragOver += treeView_DragOver;
            treeView.DoubleClick += treeView_DoubleClick;
            treeView.Enter += treeView_Enter;
            treeView.Leave += treeView_Leave;
            treeView.MouseDown += treeView_MouseDown;

            // contextMenu
            contextMenu.MenuItems.AddRange(new[]
            {
              this.contextMenuItemAusschneiden,
              this.contextMenuItemKopieren,
              this.contextMenuItemEinfuegen,
              this.contextMenuItemLoeschen,
              this.contextMenuSep1,
              this.contextMenuItemHoeherstufen,
              this.contextMenuItemTieferstufen,
              this.contextMenuItemNachObenVerschieben,
              this.contextMenuItemNachUntenVerschieben,
              this.contextMenuSep2,
              this.contextMenuItemBearbeiten,
              this.contextMenuItemUmbenennen,
              this.contextMenuItemIndex,
              this.contextMenuItemStruktur,
              this.contextMenuSep3,
              this.contextMenuItemOrdnerEinfuegen,
              this.contextMenuItemDokumentEinfuegen
            });
            contextMenu.Popup += contextMenu_Popup;

            // contextMenuItemAusschneiden
            contextMenuItemAusschneiden.Index = 0;
            contextMenuItemAusschneiden.Shortcut = Shortcut.CtrlX;
            contextMenuItemAusschneiden.Text = "&Ausschneiden";
            contextMenuItemAusschneiden.Click += contextMenuItemAusschneiden_Click;

            // contextMenuItemKopieren
            contextMenuItemKopieren.Index = 1;
            contextMenuItemKopieren.Shortcut = Shortcut.CtrlC;
            contextMenuItemKopieren.Text = "&Kopieren";
            contextMenuItemKopieren.Click += contextMenuItemKopieren_Click;

            // contextMenuItemEinfuegen
            contextMenuItemEinfuegen.Enabled = false;
            contextMenuItemEinfuegen.Index = 2;
            contextMenuItemEinfuegen.Shortcut = Shortcut.CtrlV;
            contextMenuItemEinfuegen.Text = "&Einfügen";
            contextMenuItemEinfuegen.Click += contextMenuItemEinfuegen_Click;

            // contextMenuItemLoeschen
            contextMenuItemLoeschen.Index = 3;
            contextMenuItemLoeschen.Shortcut = Shortcut.Del;
            contextMenuItemLoeschen.Text = "&Löschen";
            contextMenuItemLoeschen.Click += contextMenuItemLoeschen_Click;

            // contextMenuSep1
            contextMenuSep1.Index = 4;
            contextMenuSep1.Text = "-";

            // contextMenuItemHoeherstufen
            contextMenuItemHoeherstufen.Index = 5;
            contextMenuItemHoeherstufen.Text = "&Höherstufen";
            contextMenuItemHoeherstufen.Click += contextMenuItemHoeherstufen_Click;

            // contextMenuItemTieferstufen
            contextMenuItemTieferstufen.Index = 6;
            contextMenuItemTieferstufen.Text = "&Tieferstufen";
            contextMenuItemTieferstufen.Click += contextMenuItemTieferstufen_Click;

            // contextMenuItemNachObenVerschieben
            contextMenuItemNachObenVerschieben.Index = 7;
            contextMenuItemNachObenVerschieben.Text = "Nach &oben verschieben";
            contextMenuItemNachObenVerschieben.Click += contextMenuItemNachObenVerschieben_Click;

            // contextMenuItemNachUntenVerschieben
            contextMenuItemNachUntenVerschieben.Index = 8;
            contextMenuItemNachUntenVerschieben.Text = "Nach &unten verschieben";
            contextMenuItemNachUntenVerschieben.Click += contextMenuItemNachUntenVerschieben_Click;

            // contextMenuSep2
            contextMenuSep2.Index = 9;
            contextMenuSep2.Text = "-";

            // contextMenuItemBearbeiten
            contextMenuItemBearbeiten.Index = 10;
            contextMenuItemBearbeiten.Text = "&Bearbeiten";
            contextMenuItemBearbeiten.Click += contextMenuItemBearbeiten_Click;

            // contextMenuItemUmbenennen
            contextMenuItemUmbenennen.Index = 11;
            contextMenuItemUmbenennen.Shortcut = Shortcut.F2;
            contextMenuItemUmbenennen.Text = "Um&benennen";
            contextMenuItemUmbenennen.Click += contextMenuItemUmbenennen_Click;

            // contextMenuItemIndex
            contextMenuItemIndex.Index = 12;
            contextMenuItemIndex.Text = "&Index";
            contextMenuItemIndex.Click += contextMenuItemIndex_Click;

            // contextMenuItemStruktur
            contextMenuItemStruktur.Index = 13;
            contextMenuItemStruktur.Text = "&Struktur";
            contextMenuItemStruktur.Click += contextMenuItemStruktur_Click;

            // contextMenuSep3
            contextMenuSep3.Index = 14;
            contextMenuSep3.Text = "-";

            // contextMenuItemOrdnerEinfuegen
            contextMenuItemOrdnerEinfuegen.Index = 15;
            contextMenuItemOrdnerEinfuegen.Text = "&Ordner einfügen";
            contextMenuItemOrdnerEinfuegen.Click += contextMenuItemOrdnerEinfuegen_Click;

            // contextMenuItemDokumentEinfuegen
            contextMenuItemDokumentEinfuegen.Index = 16;
            contextMenuItemDokumentEinfuegen.Text = "&Dokument einfügen";
            contextMenuItemDokumentEinfuegen.Click += contextMenuItemDokumentEinfuegen_Click;

            // splitNavigatorRest
            splitNavigatorRest.Location = new Point(240, 28);
            splitNavigatorRest.Name = "splitNavigatorRest";
            splitNavigatorRest.Size = new Size(5, 556);
            splitNavigatorRest.TabIndex = 12;
            splitNavigatorRest.TabStop = false;

            // panBrowser
            panBrowser.Controls.Add(panBrowserCtrl);
            panBrowser.Controls.Add(panBrowserTitle);
            panBrowser.Dock = DockStyle.Top;
            panBrowser.Location = new Point(245, 28);
            panBrowser.Name = "panBrowser";
            panBrowser.Size = new Size(741, 152);
            panBrowser.TabIndex = 13;

            // panBrowserCtrl
            panBrowserCtrl.Controls.Add(browsingControl);
            panBrowserCtrl.Dock = DockStyle.Fill;
            panBrowserCtrl.Location = new Point(0, 40);
            panBrowserCtrl.Name = "panBrowserCtrl";
            panBrowserCtrl.Size = new Size(741, 112);
            panBrowserCtrl.TabIndex = 3;

            browsingControlContextMenuItemBearbeiten = new MenuItem("Bearbeiten", browsingControlBearbeiten_Click);
            browsingControlContextMenuItemIndex = new MenuItem("Index", browsingControlIndex_Click);
            browsingControlContextMenuItemStruktur = new MenuItem("Struktur", browsingControlStruktur_Click);
            browsingControlContextMenu.MenuItems.Add(browsingControlContextMenuItemBearbeiten);
            browsingControlContextMenu.MenuItems.Add(browsingControlContextMenuItemIndex);
            browsingControlContextMenu.MenuItems.Add(browsingControlContextMenuItemStruktur);

            browsingControl.ActiveCell = null;
            browsingControl.ActiveRow = null;
            browsingControl.AlphaNumericComparisonMode = AlphaNumericComparisonMode.None;
            browsingControl.BodyContextMenuKey = null;
            browsingControl.CalcFrequency = CalcFrequency.DuringDataRetrieval;
            browsingControl.CommandBarHost = null;
            browsingControl.ContextMenu = browsingControlContextMenu;
            browsingControl.DefaultSettingsContextKey = null;
            browsingControl.Dock = DockStyle.Fill;
            browsingControl.GotoSearchStrategy = null;
            browsingControl.GridSettingsChanged = true;
            browsingControl.GroupByBoxVisible = false;
            browsingControl.GroupByRowContextMenuKey = null;
            browsingControl.HeaderContextMenuKey = null;
            browsingControl.InputDataPrompt = "Bitte geben Sie ein Filterkriterium ein.";
            browsingControl.Key = null;
            browsingControl.Location = new Point(0, 0);
            browsingControl.Name = "browsingControl";
            browsingControl.NoDataPrompt = "Keine Daten vorhanden";
            browsingControl.OwnerWorkItem = null;
            browsingControl.PrintTorderelIcon = false;
            browsingControl.PrintFooter = false;
            browsingControl.PrintHeader = false;
            browsingControl.PrintOrientationLandscape = false;
            browsingControl.ResetColumnCaption = true;
            browsingControl.SelectedValue = null;
            browsingControl.SimpleSearchProvider = null;
            browsingControl.Size = new Size(741, 112);
            browsingControl.TabIndex = 0;
            browsingControl.UseCalcManager = false;
            browsingControl.UseDefaultColors = true;
            browsingControl.ValueMember = null;
            browsingControl.SelectionChanged += browsingControl_SelectionChanged;
            browsingControl.DoubleClickSelectedRow += browsingControl_DoubleClickSelectedRow;
            browsingControl.MultiSelect = true;
            browsingControl.AllowDrop = true;
            browsingControl.SelectionDrag += browsingControl_ItemDrag;
            browsingControl.DragOver += browsingControl_DragOver;
            browsingControl.DragDrop += browsingControl_DragDrop;
            browsingControl.GridColumnHeaderClicked += browsingControl_GridColumnHeaderClicked;
            browsingControl.GridMouseUp += BrowsingControlOnGridMouseUp;
            browsingControl.StyleChanged += BrowsingControlOnStyleChanged;
            browsingControl.MenuStyle = MenuStyle.XP2003Rounded;

            // panBrowserTitle
            panBrowserTitle.BackColor = SystemColors.ScrollBar;
            panBrowserTitle.Controls.Add(cbGruppierFeld);
            panBrowserTitle.Controls.Add(txtTitle);
            panBrowserTitle.Dock = DockStyle.Top;
            panBrowserTitle.Location = new Point(0, 0);
            panBrowserTitle.Name = "panBrowserTitle";
            panBrowserTitle.Size = new Size(741, 40);
            panBrowserTitle.TabIndex = 0;
            panBrowserTitle.Resize += panBrowserTitle_Resize;

            //cbGruppierFeld
            cbGruppierFeld.Visible = false;
            cbGruppierFeld.Location = new Point(108, 20);
            cbGruppierFeld.Name = "cbGruppierFeld";
            cbGruppierFeld.Text = "Gruppierfeld";
            cbGruppierFeld.TabIndex = 0;
            cbGruppierFeld.Size = new Size(100,28);
            cbGruppierFeld.CheckedChanged += cbGruppieransicht_Checked;
            cbGruppierFeld.TextAlign = ContentAlignment.MiddleLeft;
            cbGruppierFeld.Dock = DockStyle.Right;

            // txtTitle
            txtTitle.Font = new Font("Microsoft Sans Serif", 12, FontStyle.Bold, GraphicsUnit.Point, 0);
            txtTitle.Location = new Point(8, 8);
            txtTitle.Name = "txtTitle";
            txtTitle.Size = new Size(500, 24);
            txtTitle.TabIndex = 0;
            txtTitle.Text = "Unbenannt";
            txtTitle.TextAlign = ContentAlignment.MiddleLeft;
            txtTitle.UseMnemonic = false;

            // splitBrowserPreview
            splitBrowserPreview.Dock = DockStyle.Top;
            splitBrowserPreview.Location = new Point(245, 180);
            splitBrowserPreview.Name = "splitBrowserPreview";
            splitBrowserPreview.Size = new Size(741, 5);
            splitBrowserPreview.TabIndex = 14;
            splitBrowserPreview.TabStop = false;

            // panPreview
            panPreview.BackColor = SystemColors.Control;
            panPreview.Dock = DockStyle.Fill;
            panPreview.Location = new Point(245, 209);
            panPreview.Name = "panPreview";
            panPreview.Size = new Size(741, 375);
            panPreview.TabIndex = 15;

            // panListCtrl
            panListCtrl.Dock = DockStyle.Fill;
            panListCtrl.Location = new Point(0, 0);
            panListCtrl.Name = "panListCtrl";
            panListCtrl.Size = new Size(200, 100);
            panListCtrl.TabIndex = 0;

            // saveDlg
            saveDlg.Filter = "Alle Dateien (*.*)|*.*|Vorgangsmappen (*.bnd)|*.bnd";
            saveDlg.FilterIndex = 2;

            // openDlg
            openDlg.Filter = "Alle Dateien (*.*)|*.*|Vorgangsmappen (*.bnd)|*.bnd";
            openDlg.FilterIndex = 2;

            // timerListControl
            timerListControl.Interval = 700;
            timerListControl.Tick += timerListControl_Tick;

            // panHintPreview
            panHintPreview.BackColor = SystemColors.Control;
            panHintPreview.Dock = DockStyle.Top;
            panHintPreview.Location = new Point(245, 185);
            panHintPreview.Name = "panHintPreview";
            panHintPreview.Size = new Size(741, 24);
            panHintPreview.TabIndex = 16;

            // 
            // metadataSet1
            // 
            metadataSet1.DataSetName = "MetadataSet";
            metadataSet1.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
            // 
            // timerFocus
            // 
            timerFocus.Interval = 50;
            timerFocus.Tick += timerFocus_Tick;

            // FrmMain
            AutoScaleBaseSize = new Size(5, 13);
            ClientSize = new Size(986, 584);
            Controls.Add(panPreview);
            Controls.Add(panHintPreview);
            Controls.Add(splitBrowserPreview);
            Controls.Add(panBrowser);
            Controls.Add(splitNavigatorRest);
            Controls.Add(panNavigator);
            Controls.Add(toolBar);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Menu = mainMenu;
            Name = "FrmMain";
            WindowState = FormWindowState.Maximized;
            HelpRequested += OnHelpRequested;
            Closing += FrmMain_Closing;
            FormClosing += FrmMain_FormClosing;
            Load += FrmMain_Load;
            panNavigator.ResumeLayout(false);
            panBrowser.ResumeLayout(false);
            panBrowserCtrl.ResumeLayout(false);
            panBrowserTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.metadataSet1)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        ///     Methode fügt das Listcontrol hinzu
        /// </summary>
        private void AddBrowsingControl()
        {
            // Configures grid columns for the current binder type: SetListControlColumns builds
            // the table, then this pass hides the internal columns and applies stored widths. With
            // a null FileExt nothing is built and dt stays null.
            KonfigDB connKonfigDB = new KonfigDB("K0000204");

            if (_binderDocument.FileExt != null)
            {
                SetListControlColumns(_binderDocument.FileExt);
                if (browsingControl != null)
                {
                    IList<GridColumn> columns = browsingControl.GetColumns(0);
                    for (int i = 0; i < columns.Count; i++)
                    {
                        // The Status icon column has the caption " " (one space); it is kept out
                        // of the column settings dialog but stays visible.
                        if (columns[i].Caption == " ")
                        {
                            columns[i].ExcludeFromSettingsDialog = true;
                        }

                        // These two columns carry internal data for lookups and drag and drop, so
                        // they are hidden and excluded from the settings dialog; their widths are
                        // never loaded.
                        if (columns[i].Caption == "DocsUrl" || columns[i].Caption == "DocumentNodeReference")
                        {
                            columns[i].Visible = false;
                            columns[i].ExcludeFromSettingsDialog = true;
                        }
                        else
                        {
                            // Widths come from KonfigDB under FileExt and column key, the same
                            // keys that SaveUserSettings writes on close.
                            uint width = connKonfigDB.GetColumnWidth(_binderDocument.FileExt, columns[i].Key);
                            columns[i].Width = (int)width;
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     Methode startet einen neuen Baum
        /// </summary>
        private void NewTree()
        {
            // CloseTree may ask to save and can cancel; only when it returns true is the binder
            // reset to an empty "bnd" binder with one root folder named "Unbenannt".
            if (CloseTree())
            {
                _binderDocument.BndTree = null;
                _binderDocument.FileName = string.Empty;
                _binderDocument.FileExt = "bnd";
                _binderDocument.DocsUrl = string.Empty;
                treeView.Nodes.Clear();
                _bSomethingChanged = false;
                // Set before the root is selected so later selections refresh normally; the
                // explicit update calls below cover the initial state.
                _bShouldUpdate = true;
                var root = new FolderNode("Unbenannt");
                treeView.Nodes.Add(root);
                treeView.SelectedNode = root;

                UpdateListControl();
                UpdatePreview();
                UpdateMenuItems();
                UpdateTitle();

                if (logFile != null)
                {
                    logFile.WriteLine("FrmMain_NewTree: Neuer Baum angelegt");
                }
            }
        }

        /// <summary>
        ///     Methode öffnet einen Baum aus einer übergebenen Datei
        /// </summary>
        /// <param name="strFile">Pfad zur Datei welche geöffnet werden soll</param>
        public void OpenTree(string strFile)
        {
            // The connector is chosen by the extension of the file being read, not by the binder's
            // current FileExt, and is called late-bound through its ProgID.
            string strProgIdConnector = SettingsVorgangsmappe.GetReaderComponent(FileOps.GetFileExtension(strFile));
            try
            {
                Type tp = ProgIdActivator.GetTypeFromProgID(strProgIdConnector, true);
                Object objDllEx = Activator.CreateInstance(tp);
                // On any exception BndTree keeps its previous value and the title is not updated;
                // Open still goes on to FillTreeView with whatever BndTree holds.
                _binderDocument.BndTree = (Tree)tp.InvokeMember("OpenTree",
                  BindingFlags.InvokeMethod, null, objDllEx, new object[] { strFile });
                _isAclProtected = false;
                _bSomethingChanged = false;
                UpdateTitle();
            }
            catch (Exception ex)
            {
                Messages.ShowErrorMessage(2, strFile);
                if (logFile != null)
                {
                    logFile.WriteLine("\t-> Fehler in OpenTree: Baum konnte nicht gelesen werden.");
                    logFile.WriteLine("\t\tUrsache: {0}", ex.Message);
                    logFile.WriteLine("\t\t_binderDocument.FileName:  {0}", _binderDocument.FileName);
                    logFile.WriteLine("\t\t_binderDocument.FileExt:  {0}", _binderDocument.FileExt);
                    logFile.WriteLine("\t\tProgIdConnector:  {0}", strProgIdConnector);
                }
            }
        }

        /// <summary>
        ///     Methode speichert einen Baum in einer Datei
        /// </summary>
        /// <param name="strFile">Pfad zur Datei in die der Baum gespeichert werden soll</param>
        private bool SaveTree(string strFile)
        {
            // Serializes the current TreeView into BndTree first, so the file always reflects what
            // is on screen; the connector then writes it to strFile.
            string strProgIdConnector = SettingsVorgangsmappe.GetReaderComponent(FileOps.GetFileExtension(strFile));
            try
            {
                _binderDocument.BndTree = GetTreeFromTreeView();
                Type tp = ProgIdActivator.GetTypeFromProgID(strProgIdConnector, true);
                Object objDllEx = Activator.CreateInstance(tp);
                bool saved = (bool)tp.InvokeMember("SaveTree",
                  BindingFlags.InvokeMethod, null, objDllEx, new object[] { strFile, _binderDocument.BndTree });
                // A false result from the connector is turned into an exception so both failure
                // kinds share the same message, logging and false return.
                if (saved)
                {
                    _bSomethingChanged = false;
                    UpdateRecentFilesMenuItems();
                    UpdateTitle();
                }
                else
                {
                    throw new Exception();
                }
            }
            catch (Exception ex)
            {
                Messages.ShowErrorMessage(3, strFile);
                if (logFile != null)
                {
                    logFile.WriteLine("\t-> Fehler in SaveTree: Baum konnte nicht gespeichert werden.");
                    logFile.WriteLine("\t\tUrsache={0}", ex.Message);
                    logFile.WriteLine("\t\t_binderDocument.FileName={0}", _binderDocument.FileName);
                    logFile.WriteLine("\t\t_binderDocument.FileExt={0}", _binderDocument.FileExt);
                    logFile.WriteLine("\t\tProgIdConnector={0}", strProgIdConnector);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        ///     Methode überprüft ob zuvor gespeichert werden soll und schliesst den Baum
        /// </summary>
        private bool CloseTree()
        {
            // Returns false only when the user cancels or the save chosen in the prompt fails; the
            // connector's AfterClose runs whenever the result is true, including when nothing had
            // changed.
            bool result = true;
            if (_bSomethingChanged)
            {
                string csFile;
                if (_binderDocument.FileName == string.Empty)
                {
                    csFile = "Unbenannt";
                }
                else
                {
                    csFile = _binderDocument.FileName;
                }
                switch (Messages.YesNoCancelMessage(4, csFile))
                {
                    case DialogResult.Yes:
                        // A failed save keeps the binder marked as changed and returns false, so
                        // the caller (NewTree, Open or closing) stops.
                        result = Save(false);
                        _bSomethingChanged = !result;
                        break;
                    case DialogResult.No:
                        _bSomethingChanged = false;
                        break;
                    case DialogResult.Cancel:
                        result = false;
                        break;
                }
            }
            if (result)
            {
                AfterClose(_binderDocument);
            }
            if (logFile != null)
            {
                logFile.WriteLine("FrmMain_CloseTree: Result={0}", result);
            }
            return result;
        }

        /// <summary>
        ///     Methode fügt den Namen der Vorgangsmappe in die Titelleiste ein
        /// </summary>
        private void UpdateTitle()
        {
            // Shows only the file name part, for example a path ending in "Vorgang_x.bnd" gives
            // "Vorgang_x.bnd - " followed by the product name; an empty FileName shows
            // "Unbenannt".
            string strFile = _binderDocument.FileName;
            if (strFile == string.Empty)
            {
                strFile = "Unbenannt";
            }
            else
            {
                FileInfo info = new FileInfo(strFile);
                strFile = info.Name;
            }
            Text = strFile + " - " + Application.ProductName;
        }

        /// <summary>
        ///     Methode fügt zuletzt geöffnete Dateien als Menüeintrag hinzu
        /// </summary>
        public void UpdateRecentFilesMenuItems()
        {
            // Recent-file entries live in the Datei menu between menuItemSep3 and menuItemSep4.
            // With the layout from InitializeComponent Sep3 sits at 8, so entries start at 9; with
            // two files they land at 9 and 10 and Sep4 moves to 11.
            KonfigDB connKonfigDB = new KonfigDB("K0000204");
            StringCollection oRecentFiles = connKonfigDB.GetRecentFiles();
            int i = 1;
            int index = menuItemDatei.MenuItems.IndexOf(menuItemSep3) + 1;
            bool visible = false;

            // alte List Items löschen
            while (menuItemDatei.MenuItems.IndexOf(menuItemSep4) > index)
            {
                // Removes the entries from the previous call: everything between Sep3 and Sep4 is
                // deleted until Sep4 sits directly after Sep3 again.
                menuItemDatei.MenuItems.RemoveAt(index);
            }

            if (oRecentFiles != null)
            {
                foreach (string s in oRecentFiles)
                {
                    // Empty strings are skipped, so the mnemonic numbers &1, &2, ... count only
                    // the entries actually shown.
                    if (s != string.Empty)
                    {
                        MenuItem mi = new MenuItem
                        {
                            Index = index,
                            Text = "&" + i + " " + FileOps.GetShortFilename(s, 40),
                        };
                        mi.Click += menuItemRecentFiles_Click;
                        menuItemDatei.MenuItems.Add(index, mi);
                        i++;
                        index++;
                        visible = true;
                    }
                }
            }

            // The second separator is shown only when at least one entry was added, so an empty
            // list leaves no double separator.
            menuItemSep4.Visible = visible;
        }

        /// <summary>
        ///     Methode fügt Spalten zum Listcontrol hinzu
        /// </summary>
        /// <param name="strDocType">Typ des Dokuments</param>
        private void SetListControlColumns(string strDocType)
        {
            // Rebuilds the grid's DataTable from the column definitions for the document type and
            // binds it to the grid, replacing any previous table and its rows.
            KonfigDB connKonfigDB = new KonfigDB("K0000204");
            this.dt = new DataTable();

            // Column for Icon
            DataColumn dcIcon = new DataColumn { ColumnName = "Status", Caption = " ", DataType = typeof(Image) };
            // First column, named "Status" with caption " "; AddDocumentToDataTable puts the
            // checkout image into it and SetStatusIconInList updates it.
            this.dt.Columns.Add(dcIcon);

            DataColumn[] cols = SettingsVorgangsmappe.GetDataColumns(strDocType);

            // Sort columns by their stored position
            if (cols != null)
            {
                // Bubble sort by the position stored in KonfigDB. Example: stored positions 3, 1,
                // 2 give after the first pass 1, 2, 3 and the second pass swaps nothing. Each
                // comparison reads two positions from KonfigDB, so the lookups grow with the
                // square of the column count.
                for (int i = 0; i < cols.Length - 1; i++)
                {
                    for (int j = 0; j < cols.Length - 1 - i; j++)
                    {
                        uint position1 = connKonfigDB.GetColumnPosition(_binderDocument.FileExt, cols[j].ColumnName);
                        uint position2 = connKonfigDB.GetColumnPosition(_binderDocument.FileExt, cols[j + 1].ColumnName);
                        if (position1 > position2)
                        {
                            DataColumn dc = cols[j];
                            cols[j] = cols[j + 1];
                            cols[j + 1] = dc;
                        }
                    }
                }
            }

            // Hidden helper columns follow the sorted index columns; DocsUrl feeds
            // GetSelectedDocsUrl and the preview, DocumentNodeReference lets grid rows be dragged
            // back into the tree.
            this.dt.Columns.AddRange(cols);
            var dcDocsUrl = new DataColumn { ColumnName = "DocsUrl", Caption = "DocsUrl", DataType = typeof(string) };
            this.dt.Columns.Add(dcDocsUrl);

            // Holds the tree node itself, not a copy, so moves started from the grid act on the
            // live nodes; ReadOnly keeps the grid from editing it.
            var dcDocumentNode = new DataColumn { ColumnName = "DocumentNodeReference", DataType = typeof(DocumentNode), ReadOnly = true  };
            this.dt.Columns.Add(dcDocumentNode);

            browsingControl.DataSource = new BindingSource(this.dt, null);
        }

        /// <summary>
        ///     Methode setzt den Anzeigemodus
        /// </summary>
        /// <param name="layout">Anzeigemodus</param>
        private void SetLayout(Layouts layout)
        {
            // A refresh is needed only when switching into or out of Vollbild, because the preview
            // then moves between the embedded viewer and the separate window. Example: Unten to
            // Rechts gives false, Vollbild to Unten gives true.
            bool update = menuItemVollbild.Checked || layout == Layouts.Vollbild;
            switch (layout)
            {
                case Layouts.Rechts:
                    menuItemUnten.Checked = false;
                    menuItemRechts.Checked = true;
                    menuItemAus.Checked = false;
                    menuItemVollbild.Checked = false;
                    panBrowser.Dock = DockStyle.Left;
                    panBrowser.Width = 450;
                    panPreview.Visible = true;
                    splitBrowserPreview.Visible = true;
                    splitBrowserPreview.Dock = DockStyle.Left;
                    panHintPreview.Visible = true;
                    break;
                case Layouts.Unten:
                    menuItemUnten.Checked = true;
                    menuItemRechts.Checked = false;
                    menuItemAus.Checked = false;
                    menuItemVollbild.Checked = false;
                    // The list takes a quarter of the form height, for example 200 px of an 800 px
                    // window, and the preview fills the rest below it.
                    panBrowser.Height = Height / 4;
                    panBrowser.Dock = DockStyle.Top;
                    panPreview.Visible = true;
                    splitBrowserPreview.Visible = true;
                    splitBrowserPreview.Dock = DockStyle.Top;
                    panHintPreview.Visible = true;
                    break;
                case Layouts.Aus:
                    panBrowser.Dock = DockStyle.Fill;
                    panPreview.Visible = false;
                    panHintPreview.Visible = false;
                    splitBrowserPreview.Visible = false;
                    menuItemUnten.Checked = false;
                    menuItemRechts.Checked = false;
                    menuItemAus.Checked = true;
                    menuItemVollbild.Checked = false;
                    break;
                case Layouts.Vollbild:
                    menuItemUnten.Checked = false;
                    menuItemRechts.Checked = false;
                    menuItemAus.Checked = false;
                    menuItemVollbild.Checked = true;
                    // The list fills the form; the preview goes to the separate window, which
                    // ShowFile shows while menuItemVollbild is checked.
                    panBrowser.Height = ClientSize.Height;
                    panBrowser.Dock = DockStyle.Fill;
                    panBrowser.Width = panPreview.Width + panBrowser.Width;
                    panPreview.Visible = false;
                    panHintPreview.Visible = false;
                    splitBrowserPreview.Visible = false;
                    break;
            }

            if (update)
            {
                _strDocsUrl = null;
                UpdatePreview();
            }
        }

        /// <summary>
        ///     Methode holt die DokuNummer aus der DocsUrl
        /// </summary>
        /// <param name="docsUrl">Docsurl des Datevdokuments</param>
        /// <returns>TorderelDokumentNummer</returns>
        public string GetDokuNr(string docsUrl)
        {
            // Asks the connector to derive the document number from a DocsUrl; returns null when
            // the connector cannot be created or the call fails, after logging.
            string fileExt = _binderDocument.FileExt;
            string strProgIdConnector = SettingsVorgangsmappe.GetSourceComponent(fileExt);
            try
            {
                Type tp = ProgIdActivator.GetTypeFromProgID(strProgIdConnector, true);
                Object objDllEx = Activator.CreateInstance(tp);
                string result = (string)tp.InvokeMember("GetDokuNr",
                    BindingFlags.InvokeMethod,
                    null, objDllEx, new object[] { docsUrl });
                return result;
            }
            catch (Exception ex)
            {
                if (logFile != null)
                {
                    logFile.WriteLine("\t-> Fehler in GetDokuNr");
                    logFile.WriteLine("\t\tUrsache={0}", ex.Message);
                    logFile.WriteLine("\t\t_binderDocument.FileExt={0}", _binderDocument.FileExt);
                    logFile.WriteLine("\t\tProgIdConnector={0}", strProgIdConnector);
                }
                return null;
            }
        }

        /// <summary>
        ///     Methode holt den Dateiname aus der DocsUrl
        /// </summary>
        /// <param name="strDocsUrl">Docsurl des Datevdokuments</param>
        /// <param name="withNotice">true wenn die DMS Rahmeninformation eingeblendet werden soll</param>
        /// <returns>Dateiname</returns>
        public string GetFilename(string strDocsUrl, bool withNotice)
        {
            // Asks the connector for a local file for the document, which the preview then shows;
            // withNotice is passed through to the connector unchanged. Returns null on any
            // failure.
            string fileExt = _binderDocument.FileExt;
            string strProgIdConnector = SettingsVorgangsmappe.GetSourceComponent(fileExt);
            try
            {
                Type tp = ProgIdActivator.GetTypeFromProgID(strProgIdConnector, true);
                Object objDllEx = Activator.CreateInstance(tp);
                string result = (string)tp.InvokeMember("GetFile",
                    BindingFlags.InvokeMethod,
                    null, objDllEx, new object[] { strDocsUrl, withNotice });
                return result;
            }
            catch (Exception ex)
            {
                if (logFile != null)
                {
                    logFile.WriteLine("\t-> Fehler in GetFilename: Dateiname konnte nicht ermittelt werden.");
                    logFile.WriteLine("\t\tUrsache={0}", ex.Message);
                    logFile.WriteLine("\t\t_binderDocument.FileExt={0}", _binderDocument.FileExt);
                    logFile.WriteLine("\t\tProgIdConnector={0}", strProgIdConnector);
                }
                return null;
            }
        }

        /// <summary>
        ///     Methode füllt den Treeview
        /// </summary>
        /// <param name="tree">Baumstruktur</param>
        private void FillTreeView(Tree tree)
        {
            // Rebuilds the TreeView from a Tree, using the selected node as an insertion cursor.
            // Clear leaves nothing selected, so AddFolderToTreeView adds the root at top level and
            // selects it.
            Cursor = Cursors.WaitCursor;
            treeView.BeginUpdate();
            // Stops AfterSelect refreshes while the selection moves through the tree during the
            // build; the refreshes run once at the end instead.
            _bShouldUpdate = false;
            treeView.Nodes.Clear();
            AddFolderToTreeView(tree._rootNode.Bezeichnung);
            if (tree._rootNode._subNodes != null)
            {
                foreach (Node node in tree._rootNode._subNodes)
                {
                    AddNextNode(node);
                }
            }
            _bShouldUpdate = true;
            treeView.EndUpdate();
            UpdateListControl();
            UpdatePreview();
            UpdateMenuItems();
            Cursor = Cursors.Default;
        }

        /// <summary>
        ///     Methode fügt den Nächsten Knoten in den Treeview
        /// </summary>
        /// <param name="node">Knoten</param>
        private void AddNextNode(Node node)
        {
            // Documents are added under the current folder without changing the selection; a
            // folder becomes selected, its children are added recursively, then the selection
            // climbs back to its parent. So after each call the selection is the same folder as
            // before it.
            if (node is Document)
            {
                AddDocumentToTreeView(((Document)node).Bezeichnung, ((Document)node).DocsUrl);
            }
            else
            {
                AddFolderToTreeView(node.Bezeichnung);
                if (node._subNodes != null)
                {
                    foreach (Node hp in node._subNodes)
                    {
                        AddNextNode(hp);
                    }
                }
                // Example: root selected, folder A added (A selected), a document added into A,
                // then the selection returns to root so the next sibling of A is added under root.
                if (treeView.SelectedNode.Parent != null)
                {
                    treeView.SelectedNode = treeView.SelectedNode.Parent;
                }
            }
        }

        /// <summary>
        ///     Methode gibt die aktualisierte TreeStruct zurück
        /// </summary>
        /// <returns>Aktualisierte Baumstruktur</returns>
        private Tree GetTreeFromTreeView()
        {
            // Converts the visible tree into a new Tree for saving. The Tree works like a cursor:
            // AddFolder adds at the current level, MoveDown enters a folder, MoveUp leaves it.
            treeView.BeginUpdate();
            // The walk moves treeView.SelectedNode, so AfterSelect refreshes are switched off
            // meanwhile; afterwards the selection is wherever the walk left it, the root if the
            // root has any subfolder.
            _bShouldUpdate = false;
            Tree tree = new Tree();
            // Assumes a single root node at index 0, which NewTree and FillTreeView always create.
            TreeNode treeNode = treeView.Nodes[0];
            tree._rootNode.Bezeichnung = treeNode.Text;
            tree.DocsUrl = _binderDocument.DocsUrl;
            foreach (TreeNode tnDummy in treeNode.Nodes)
            {
                // Every node gets a new Guid on each save, so the ids in the saved Tree are not
                // stable between saves.
                Guid guid = Guid.NewGuid();
                GetNextTreeNode(tree, tnDummy, guid);
            }
            _bShouldUpdate = true;
            treeView.EndUpdate();
            return tree;
        }

        /// <summary>
        ///     Methode fügt den nächsten Knoten zum Treeview hinzu
        /// </summary>
        /// <param name="tree">Aktuelle Baumstruktur</param>
        /// <param name="treeNode">Knoten welcher hinzugefügt werden soll</param>
        /// <param name="guid">Guid des Knotens</param>
        private void GetNextTreeNode(Tree tree, TreeNode treeNode, Guid guid)
        {
            // Documents are added at the Tree's current level; folders are added, entered with
            // MoveDown, filled recursively and left with MoveUp so later siblings land at the
            // right level.
            if (treeNode is DocumentNode)
            {
                tree.AddDocument(treeNode.Text, ((DocumentNode)treeNode).DocsUrl, guid);
            }
            else if (treeNode is FolderNode)
            {
                tree.AddFolder(treeNode.Text, guid);
                tree.MoveDown(treeNode.Text, guid);
                // The selected node serves as the walk position; the line after the loop returns
                // it to the folder's parent.
                treeView.SelectedNode = treeNode;
                foreach (TreeNode tnDummy in treeView.SelectedNode.Nodes)
                {
                    Guid guidTmp = Guid.NewGuid();
                    GetNextTreeNode(tree, tnDummy, guidTmp);
                }
                tree.MoveUp();
                treeView.SelectedNode = treeView.SelectedNode.Parent;
            }
        }

        /// <summary>
        ///     Methode fügt einen neuen Ordner ein
        /// </summary>
        private void InsertFolder()
        {
            // Adds a folder as the last child of a selected folder, or directly after a selected
            // document, then starts label editing so the user can name it. Nothing happens without
            // a selection.
            if (treeView.SelectedNode == null)
            {
                return;
            }

            UpdatePreview();
            var newFolder = new FolderNode("Neuer Ordner");

            if (treeView.SelectedNode is FolderNode)
            {
                // A clash only counts against sibling folders; "Neuer Ordner" becomes "Neuer
                // Ordner (1)", "(2)" and so on.
                if (!IsUniqueFolder(treeView.SelectedNode.Nodes, newFolder.Text))
                {
                    newFolder.Text = GetUniqueFolderNameForInsertedFolder(treeView.SelectedNode.Nodes);
                }

                treeView.SelectedNode.Nodes.Add(newFolder);
                _bSomethingChanged = true;
            }
            else if (treeView.SelectedNode.Parent != null)
            {
                if (!IsUniqueFolder(treeView.SelectedNode.Parent.Nodes, newFolder.Text))
                {
                    newFolder.Text = GetUniqueFolderNameForInsertedFolder(treeView.SelectedNode.Parent.Nodes);
                }

                treeView.SelectedNode.Parent.Nodes.Insert(
                  treeView.SelectedNode.Parent.Nodes.IndexOf(treeView.SelectedNode) + 1, newFolder);
                _bSomethingChanged = true;
            }

            treeView.SelectedNode = newFolder;
            // Starting the edit triggers treeView_BeforeLabelEdit, which switches off the Edit
            // menu shortcuts until the edit ends.
            treeView.SelectedNode.BeginEdit();
        }

        /// <summary>
        ///     Methode fügt den neuen Ordner zum Baum hinzu
        /// </summary>
        /// <param name="sBezeichnung">Name des Ordners</param>
        private void AddFolderToTreeView(string sBezeichnung)
        {
            // Adds a folder under the selected node, or at top level when nothing is selected, and
            // selects it so later nodes from FillTreeView go inside it.
            FolderNode node = new FolderNode(sBezeichnung);
            if (treeView.SelectedNode == null)
            {
                treeView.Nodes.Add(node);
                treeView.SelectedNode = treeView.Nodes[treeView.Nodes.IndexOf(node)];
            }
            else
            {
                treeView.SelectedNode.Nodes.Add(node);
                treeView.SelectedNode = treeView.SelectedNode.Nodes[treeView.SelectedNode.Nodes.IndexOf(node)];
            }
        }

        /// <summary>
        ///     Methode fügt ein Dokument ein
        /// </summary>
        private void InsertDocument()
        {
            // Lets the user pick documents through the connector's SelectDoc and inserts them next
            // to the selection. Any exception, including one from a missing selection, is only
            // logged.
            string strProgIdConnector = SettingsVorgangsmappe.GetSourceComponent(_binderDocument.FileExt);
            DocumentNode newDocument = null;
            try
            {
                Type tp = ProgIdActivator.GetTypeFromProgID(strProgIdConnector, true);
                Object objDllEx = Activator.CreateInstance(tp);
                string strDocsUrls = (string)tp.InvokeMember("SelectDoc",
                  BindingFlags.InvokeMethod, null, objDllEx, new object[] { });
                // SelectDoc returns URLs separated by ';'. For example "a;b;" splits into "a", "b"
                // and "", and the empty trailing part is skipped below.
                string[] docUrls = strDocsUrls.Split(new[] { ';' });
                foreach (string strDocsUrl in docUrls)
                {
                    if (strDocsUrl != string.Empty)
                    {
                        string strBezeichnung = GetNodeDescription(strDocsUrl);
                        // Documents without a description from the connector get the default label
                        // "Neues Dokument".
                        if (strBezeichnung == string.Empty)
                        {
                            strBezeichnung = "Neues Dokument";
                        }
                        // Reading the status costs a connector call per document, so it is skipped
                        // when tree icons are off and the document is treated as accessible.
                        DocumentStatus status = SettingsVorgangsmappe.TreeIconsEnabled()
                            ? GetDocStatus(strDocsUrl)
                            : DocumentStatus.Accessible;
                        newDocument = new DocumentNode(strBezeichnung, strDocsUrl, status);

                        if (treeView.SelectedNode is FolderNode)
                        {
                            // Each document is inserted at index 0, so several picked documents
                            // end up in reverse order: picking a then b gives b, a at the top of
                            // the folder.
                            treeView.SelectedNode.Nodes.Insert(0, newDocument);
                            _bSomethingChanged = true;
                        }
                        else
                        {
                            // The anchor stays the selected document, so picked documents also end
                            // up reversed: with X selected and a, b picked the order becomes X, b,
                            // a.
                            treeView.SelectedNode.Parent.Nodes.Insert(
                              treeView.SelectedNode.Parent.Nodes.IndexOf(treeView.SelectedNode) + 1, newDocument);
                            _bSomethingChanged = true;
                        }
                    }
                }
                if (newDocument != null)
                {
                    // Selects the last inserted document; with nothing picked the selection stays
                    // where it was.
                    treeView.SelectedNode = newDocument;
                }

                // Brings the form to the front and gives the tree focus;
                // GetDocUrlFromActiveContext and the preview timer use tree focus to decide that
                // the tree, not the grid, is the source.
                Activate();
                treeView.Focus();
                UpdateListControl();
                UpdatePreview();
                UpdateMenuItems();
            }
            catch (Exception ex)
            {
                if (logFile != null)
                {
                    logFile.WriteLine(" -> Fehler beim Einfügen eines Dokuments");
                    logFile.WriteLine("\t\tUrsache={0}", ex.Message);
                    logFile.WriteLine("\t\t_binderDocument.FileExt={0}", _binderDocument.FileExt);
                    logFile.WriteLine("\t\tstrProgIdConnector={0}", strProgIdConnector);
                }
            }
        }

        /// <summary>
        /// Inserts Documents that are retrieved from native client
        /// </summary>
        /// <param name="strFiles">An string array of file path's</param>
        /// <param name="targetNode">target node</param>
        private void InsertDocumentsFromNativeClient(string[] strFiles, TreeNode targetNode)
        {
            // Turns dropped file paths into document URLs through the connector's
            // GetDocUrlsFromFiles and inserts them at the drop target. There is no exception
            // handling here, so connector failures reach the drag-drop handler.
            string strProgIdConnector = SettingsVorgangsmappe.GetSourceComponent(_binderDocument.FileExt);

            Type tp = ProgIdActivator.GetTypeFromProgID(strProgIdConnector, true);
            Object objDllEx = Activator.CreateInstance(tp);

            var docUrls = (string[])tp.InvokeMember("GetDocUrlsFromFiles", BindingFlags.InvokeMethod, null, objDllEx, new object[] { strFiles });

            if (docUrls.Length > 0)
            {
                foreach (string strDocsUrl in docUrls)
                {

                    string strBezeichnung = GetNodeDescription(strDocsUrl);

                    DocumentStatus status = SettingsVorgangsmappe.TreeIconsEnabled()
                           ? GetDocStatus(strDocsUrl)
                           : DocumentStatus.Accessible;

                    var newDocument = new DocumentNode(strBezeichnung, strDocsUrl, status);

                    // Unlike InsertDocument, the anchor moves to each new document, so order is
                    // kept: files f1, f2 dropped on a folder give f1 at index 0 and f2 at index 1.
                    if (targetNode is FolderNode)
                    {
                        targetNode.Nodes.Insert(0, newDocument);
                        _bSomethingChanged = true;
                    }
                    else if (targetNode is DocumentNode)
                    {
                        targetNode.Parent.Nodes.Insert(targetNode.Parent.Nodes.IndexOf(targetNode) + 1, newDocument);
                        _bSomethingChanged = true;
                    }

                    // Each following document goes directly after the one just inserted.
                    targetNode = newDocument;
                }
            }
        }

        /// <summary>
        /// Inserts documents received from torderel application (xml document as a string is used as a parameter)
        /// </summary>
        /// <param name="xml">a string representing xml document</param>
        /// <param name="targetNode">target node</param>
        private bool InsertDocumentFromTorderelApplication(string xml, TreeNode targetNode)
        {
            // Imports documents dragged from another application as XML: collects the guid
            // attribute of each "document" element, asks the connector for each guid's DocsUrl and
            // inserts the documents at the target. Returns true when all guids resolved.
            bool addedSomething = false;
            TreeNode focusNode = null;

            var documentsGuids = new List<string>();

            // The settings ignore any DTD and set no resolver, so external entities in the dropped
            // text are not loaded, and skip comments, whitespace and processing instructions.
            var xmlReaderSettings = new XmlReaderSettings
            {
                CheckCharacters = false,
                DtdProcessing = DtdProcessing.Ignore,
                IgnoreComments = true,
                IgnoreWhitespace = true,
                IgnoreProcessingInstructions = true,
                ValidationType = ValidationType.None,
                XmlResolver = null
            };

            // parse import xml
            var stringReader = new StringReader(xml);
            try
            {
                using (var xmlReader = XmlReader.Create(stringReader, xmlReaderSettings))
                {
                    // After the reader takes the StringReader the local is cleared, so the finally
                    // block closes the StringReader itself only when XmlReader.Create failed.
                    stringReader = null;

                    xmlReader.ReadToFollowing("document");

                    // do-while reads the first element's guid before looking for siblings; an
                    // element without a guid attribute adds null to the list.
                    do
                    {
                        documentsGuids.Add(xmlReader.GetAttribute("guid"));
                    } while (xmlReader.ReadToNextSibling("document"));
                }
            }
            finally
            {
                if (stringReader != null)
                    stringReader.Close();
            }

            // get document links and descriptions
            string strProgIdConnector = SettingsVorgangsmappe.GetSourceComponent(_binderDocument.FileExt);

            // The connector object is created once for all guids; if that fails, tp stays null,
            // every DocsUrl stays empty and the loop ends with false at the first guid.
            Type tp = null;
            object objDllEx = null;
            try
            {
                tp = ProgIdActivator.GetTypeFromProgID(strProgIdConnector, true);
                objDllEx = Activator.CreateInstance(tp);
            }
            catch (Exception ex)
            {
                WriteLogLine("FrmMain_InsertDocumentFromAnotherProcess: DM-Subsystemschnittstelle konnte nicht via COM geholt werden. Details: " + ex.Message);
            }

            foreach (string guid in documentsGuids)
            {
                DocumentNode docNode = null;

                string strDocsUrl = string.Empty;

                try
                {
                    if (tp != null && objDllEx != null)
                    {
                        strDocsUrl = (string)tp.InvokeMember("GetDocsUrl",
                          BindingFlags.InvokeMethod, null, objDllEx, new object[] { guid });
                    }
                }
                catch (Exception ex)
                {
                    WriteLogLine("FrmMain_InsertDocumentFromAnotherProcess: DMS Dokumenten URL konnte nicht ermittelt werden. Details: " + ex.Message);
                }

                // The first guid that yields no URL ends the import with false; documents already
                // inserted for earlier guids stay in the tree and have already marked the binder
                // as changed.
                if (strDocsUrl != string.Empty)
                {
                    string strBezeichnung = GetNodeDescription(strDocsUrl);

                    // read the status of the document for icon
                    DocumentStatus status = SettingsVorgangsmappe.TreeIconsEnabled()
                           ? GetDocStatus(strDocsUrl)
                           : DocumentStatus.Accessible;

                    docNode = new DocumentNode(strBezeichnung, strDocsUrl, status);

                    if (!addedSomething)
                    {
                        focusNode = docNode;
                        addedSomething = true;
                    }
                }
                else
                {
                    //Something really bad is going on, someone is sending us garbage, fail and do not add anything
                    return false;
                }

                // IsUniqueFolder compares only against folders, so a document is skipped only when
                // a sibling folder in targetNode.Nodes has the same text; other documents with the
                // same name are allowed.
                if (IsUniqueFolder(targetNode.Nodes, docNode.Text))
                {
                    if (targetNode is FolderNode)
                    {
                        // The folder is not one of its own children, so IndexOf returns -1 and the
                        // document goes to position 0.
                        targetNode.Nodes.Insert(targetNode.Nodes.IndexOf(targetNode) + 1, docNode);

                    }
                    if (targetNode is DocumentNode)
                    {
                        targetNode.Parent.Nodes.Insert(targetNode.Parent.Nodes.IndexOf(targetNode) + 1, docNode);
                    }

                    // Moving the anchor to the new document puts each later document after it, so
                    // the dropped order is kept.
                    targetNode = docNode;
                    _bSomethingChanged = true;
                }
            }

            // Selects the first imported document, or the last target if none was created.
            treeView.SelectedNode = focusNode ?? targetNode;

            return true;
        }

        /// <summary>
        ///     Methode liefert die Beschreibung des Docsurl
        /// </summary>
        /// <param name="strDocsUrl">Docsurl des Datevdokuments</param>
        /// <returns>Bezeichnung</returns>
        private string GetNodeDescription(string strDocsUrl)
        {
            // Returns the connector's display name for a DocsUrl, or an empty string for an empty
            // URL or any failure, after logging; callers supply their own default label.
            string strBezeichnung = string.Empty;
            string strProgIdConnector = SettingsVorgangsmappe.GetSourceComponent(_binderDocument.FileExt);
            try
            {
                Type tp = ProgIdActivator.GetTypeFromProgID(strProgIdConnector, true);
                Object objDllEx = Activator.CreateInstance(tp);
                if (strDocsUrl != string.Empty)
                {
                    strBezeichnung = (string)tp.InvokeMember("GetNodeDescription",
                      BindingFlags.InvokeMethod, null, objDllEx, new object[] { strDocsUrl });
                }
            }
            catch (Exception ex)
            {
                if (logFile != null)
                {
                    logFile.WriteLine(" -> Fehler beim Aufruf von GetNodeDescription");
                    logFile.WriteLine("\t\tUrsache={0}", ex.Message);
                    logFile.WriteLine("\t\tstrDocsUrl={0}", strDocsUrl);
                    logFile.WriteLine("\t\tstrProgIdConnector={0}", strProgIdConnector);
                }
            }
            return strBezeichnung;
        }

        /// <summary>
        ///     Methode fügt das Dokument zum Treeview hinzu
        /// </summary>
        /// <param name="strBezeichnung">Bezeichnung des Dokuments</param>
        /// <param name="strDocsUrl">Docsurl des Datevdokuments</param>
        private void AddDocumentToTreeView(string strBezeichnung, string strDocsUrl)
        {
            // Used while FillTreeView rebuilds the tree: the document goes under the selected
            // folder and the selection is left unchanged so siblings keep going into the same
            // folder.
            DocumentStatus status = SettingsVorgangsmappe.TreeIconsEnabled()
                      ? GetDocStatus(strDocsUrl)
                      : DocumentStatus.Accessible;
            DocumentNode documentNode = new DocumentNode(strBezeichnung, strDocsUrl, status);
            if (treeView.SelectedNode == null)
            {
                treeView.Nodes.Add(documentNode);
            }
            else
            {
                treeView.SelectedNode.Nodes.Add(documentNode);
            }
        }

        /// <summary>
        ///     Methode speichert die Layouteinstellungen
        /// </summary>
        private void SaveUserSettings()
        {
            // Einstellungen in der DB speichern
            KonfigDB connKonfigDB = new KonfigDB("K0000204");

            // The layout is read back from the checked preview menu item, falling back to Unten
            // when none is checked.
            if (menuItemRechts.Checked)
            {
                connKonfigDB.SetLayout(Layouts.Rechts);
            }
            else if (menuItemUnten.Checked)
            {
                connKonfigDB.SetLayout(Layouts.Unten);
            }
            else if (menuItemAus.Checked)
            {
                connKonfigDB.SetLayout(Layouts.Aus);
            }
            else if (menuItemVollbild.Checked)
            {
                connKonfigDB.SetLayout(Layouts.Vollbild);
            }
            else
            {
                connKonfigDB.SetLayout(Layouts.Unten);
            }

            connKonfigDB.SetControlBarVisible(toolBar.Visible);
            // Stores display position and width of each grid column under the binder type, which
            // SetListControlColumns and AddBrowsingControl read on the next start.
            IList<GridColumn> columns = browsingControl.GetColumns(0);
            foreach (GridColumn column in columns)
            {
                connKonfigDB.SetColumnPosition(_binderDocument.FileExt, column.Key, (uint)column.DisplayIndex);
                connKonfigDB.SetColumnWidth(_binderDocument.FileExt, column.Key, (uint)column.Width);
            }
        }

        /// <summary>
        ///     Methode zeigt die Optionen des Connectors an
        /// </summary>
        private void Options()
        {
            // Opens the connector's options dialog; every failure is swallowed without message or
            // log.
            string strProgIdConnector = SettingsVorgangsmappe.GetSourceComponent(_binderDocument.FileExt);
            try
            {
                Type tp = ProgIdActivator.GetTypeFromProgID(strProgIdConnector, true);
                Object objDllEx = Activator.CreateInstance(tp);
                tp.InvokeMember("Options", BindingFlags.InvokeMethod, null, objDllEx, new object[] { });
            }
            catch
            {
            }
        }

        /// <summary>
        ///     Knoten im Baum kopieren
        /// </summary>
        private void CopyTreeNode()
        {
            // The root cannot be copied. Clone copies the whole subtree, so later edits to the
            // original do not affect the clipboard.
            if (treeView.SelectedNode != null && treeView.SelectedNode.Parent != null)
            {
                _clipboardNode = (TreeNode)treeView.SelectedNode.Clone();
                UpdateMenuItems();
            }
        }

        /// <summary>
        ///     Knoten im Baum ausschneiden
        /// </summary>
        private void CutTreeNode()
        {
            // Cut acts only while the tree has focus; the menus offer it only for non-root nodes.
            // Removing goes through the collection but detaches the node from wherever it sits.
            if (treeView.Focused && treeView.SelectedNode != null)
            {
                CopyTreeNode();
                treeView.SelectedNode.Remove();
                _bSomethingChanged = true;
            }
        }

        /// <summary>
        ///     Knoten im Baum einfügen
        /// </summary>
        private void PasteTreeNode()
        {
            // Pastes into a selected folder at index 0, or after a selected document, then refills
            // the clipboard with a clone under the original name so repeated pastes insert
            // separate copies.
            if (_clipboardNode != null && treeView.SelectedNode != null)
            {
                string originalName = _clipboardNode.Text;

                if (treeView.SelectedNode is FolderNode)
                {
                    // The check runs before the insert, so a pasted folder is renamed only when a
                    // sibling folder has its name: pasting folder X next to X gives "Kopie von X",
                    // or "Kopie (1) von X" if that exists too. Pasted documents keep their name.
                    if (_clipboardNode is FolderNode && !IsUniqueFolder(treeView.SelectedNode.Nodes, _clipboardNode.Text))
                    {
                        string newName = GetUniqueFolderNameForCopy(treeView.SelectedNode.Nodes, _clipboardNode.Text);
                        _clipboardNode.Text = newName;
                    }

                    treeView.SelectedNode.Nodes.Insert(0, _clipboardNode);

                    _bSomethingChanged = true;
                }
                else
                {
                    if (_clipboardNode is FolderNode && !IsUniqueFolder(treeView.SelectedNode.Parent.Nodes, _clipboardNode.Text))
                    {
                        string newName = GetUniqueFolderNameForCopy(treeView.SelectedNode.Parent.Nodes, _clipboardNode.Text);
                        // The rename applies to the copy about to be pasted; the clone below gets
                        // the original name back.
                        _clipboardNode.Text = newName;
                    }

                    treeView.SelectedNode.Parent.Nodes.Insert(
                      treeView.SelectedNode.Parent.Nodes.IndexOf(treeView.SelectedNode) + 1, _clipboardNode);

                    _bSomethingChanged = true;
                }

                _clipboardNode = (TreeNode)_clipboardNode.Clone();
                _clipboardNode.Text = originalName;
            }
        }

        /// <summary>
        ///     Knoten im Baum löschen
        /// </summary>
        private void DeleteTreeNode()
        {
            // Deletes the selected non-root node while the tree has focus; folders need a
            // confirmation first, documents go without asking.
            if (treeView.Focused && treeView.SelectedNode != null && treeView.SelectedNode.Parent != null)
            {
                if (treeView.SelectedNode is FolderNode)
                {
                    if (Messages.YesNoMessage(7, treeView.SelectedNode.Text) == DialogResult.No)
                    {
                        return;
                    }
                }
                TreeNode tn = treeView.SelectedNode;
                // The selection moves to the next sibling, or to the parent for the last child,
                // before the node is removed, so something stays selected.
                if (treeView.SelectedNode.NextNode != null)
                {
                    treeView.SelectedNode = treeView.SelectedNode.NextNode;
                }
                else
                {
                    treeView.SelectedNode = treeView.SelectedNode.Parent;
                }

                tn.Remove();
                _bSomethingChanged = true;
            }
        }

        /// <summary>
        ///     Methode schreibt einen Datensatz (Liste) auf eine Stufe tiefer
        /// </summary>
        private void Tieferstufen()
        {
            // Demotes the selected node into a sibling folder named exactly "Neuer Ordner",
            // creating one at the end of the siblings if none exists. Repeated demotions of
            // siblings therefore collect them in the same folder.
            TreeNode tnSource = treeView.SelectedNode;
            if (tnSource != null && tnSource.Parent != null)
            {
                foreach (TreeNode xtnTarget in tnSource.Parent.Nodes)
                {
                    FolderNode ftnTarget = xtnTarget as FolderNode;
                    if (ftnTarget != null && ftnTarget.Text == "Neuer Ordner" && ftnTarget != tnSource)
                    {
                        // Only a folder can clash: a folder with the same name already in the
                        // target shows error 12 and nothing moves.
                        if (tnSource is FolderNode && !IsUniqueFolder(ftnTarget.Nodes, tnSource.Text))
                        {
                            Messages.ShowErrorMessage(12, tnSource.Text);
                            WriteLogLine("FrmMain_Tieferstufen: Ein Strukturordner mit der Bezeichnung existiert bereits");
                        }
                        else
                        {
                            tnSource.Remove();
                            ftnTarget.Nodes.Add(tnSource);
                            _bSomethingChanged = true;
                        }
                        return;
                    }
                }
                FolderNode ftn = new FolderNode("Neuer Ordner");
                tnSource.Parent.Nodes.Add(ftn);
                tnSource.Remove();
                ftn.Nodes.Add(tnSource);
                // The node is selected again after the move, since removing it changed the tree's
                // selection.
                treeView.SelectedNode = tnSource;
                _bSomethingChanged = true;
            }
        }

        /// <summary>
        ///     Methode schreibt einen Datensatz (Liste) auf einer Stufe höher
        /// </summary>
        private void Hoeherstufen()
        {
            // Promotes the selected node one level: a clone is inserted at the top of the
            // grandparent's children and the original is removed. Direct children of the root have
            // no grandparent and stay put.
            TreeNode tn = treeView.SelectedNode;
            TreeNode tnClone = (TreeNode)tn.Clone();
            if (treeView.SelectedNode.Parent != null && treeView.SelectedNode.Parent.Parent != null)
            {
                // A folder whose name already exists among the grandparent's folders is not moved
                // and error 12 is shown.
                if (tn is FolderNode && !IsUniqueFolder(treeView.SelectedNode.Parent.Parent.Nodes, tn.Text))
                {
                    Messages.ShowErrorMessage(12, tn.Text);
                    WriteLogLine("FrmMain_Hoeherstufen: Ein Strukturordner mit der Bezeichnung existiert bereits");
                }
                else
                {
                    treeView.SelectedNode.Parent.Parent.Nodes.Insert(0, tnClone);
                    tn.Remove();
                    _bSomethingChanged = true;
                }
            }
        }

        /// <summary>
        ///     Methode verschiebt einen Dokumentknoten nach oben
        /// </summary>
        private void Aufwaerts()
        {
            // Swaps the node with its previous sibling; at index 0 nothing happens. Example: the
            // node at index 2 is removed and reinserted at 1.
            TreeNode tn = treeView.SelectedNode;
            if (tn != null && tn.Parent != null)
            {
                TreeNodeCollection nodes = tn.Parent.Nodes;
                int iIndex = nodes.IndexOf(tn);
                if (iIndex > 0)
                {
                    tn.Remove();
                    nodes.Insert(iIndex - 1, tn);
                    treeView.SelectedNode = tn;
                    _bSomethingChanged = true;
                }
            }
        }

        /// <summary>
        ///     Methode verschiebt einen Dokumentknoten nach unten
        /// </summary>
        private void Abwaerts()
        {
            // Swaps the node with its next sibling; the last child does not move. Example: with 3
            // siblings, index 2 is already last.
            TreeNode tn = treeView.SelectedNode;
            if (tn != null && tn.Parent != null)
            {
                TreeNodeCollection nodes = tn.Parent.Nodes;
                int iIndex = nodes.IndexOf(tn);
                if (iIndex < nodes.Count - 1)
                {
                    tn.Remove();
                    nodes.Insert(iIndex + 1, tn);
                    treeView.SelectedNode = tn;
                    _bSomethingChanged = true;
                }
            }
        }

        /// <summary>
        ///     Methode liefert alle von übergenen Knoten untergeordeneten Dokumentnoden und fügt diese in die localDT ein
        /// </summary>
        /// <param name="treeNode">Knoten im Baum</param>
        /// <param name="dtInternal">Localdatatable</param>
        private void GetAllDocuments(TreeNode treeNode, DataTable dtInternal)
        {
            // Adds rows for every document under treeNode: first the folder's own documents, then
            // each subfolder depth-first, so a folder's direct documents come before its nested
            // ones.
            Cursor = Cursors.WaitCursor;

            if (treeNode != null)
            {
                foreach (TreeNode tn in treeNode.Nodes)
                {
                    if (tn is DocumentNode)
                    {
                        DocumentStatus nodeStatus;
                        AddDocumentToDataTable(tn as DocumentNode, dtInternal, out nodeStatus);

                        if (SettingsVorgangsmappe.TreeIconsEnabled())
                        {
                            SetStatusIconOnNode(tn, nodeStatus);
                        }
                    }
                }

                foreach (TreeNode tn in treeNode.Nodes)
                {
                    if (tn is FolderNode)
                    {
                        GetAllDocuments(tn, dtInternal);
                    }
                }
            }

            Cursor = Cursors.Default;
        }

        /// <summary>
        ///     Methode schaltet den gewählten Knoten in den Editiermodus
        /// </summary>
        private void RenameTreeNode()
        {
            // Marks the binder as changed as soon as editing starts, even if the edit is then
            // cancelled or leaves the label unchanged.
            if (treeView.SelectedNode != null)
            {
                treeView.SelectedNode.BeginEdit();
                _bSomethingChanged = true;
            }
        }

        /// <summary>
        /// Sets the proper status icon on the given node based on the status given as param
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="status">The status.</param>
        private void SetStatusIconOnNode(TreeNode node, DocumentStatus status)
        {
            // Only CheckedOut gets its own icon (index 3); every other status, including
            // InAccessible and LinkDocument, shows the plain document icon (index 2).
            switch (status)
            {
                case DocumentStatus.Accessible:
                    node.ImageIndex = 2;
                    node.SelectedImageIndex = 2;
                    break;
                case DocumentStatus.CheckedOut:
                    node.ImageIndex = 3;
                    node.SelectedImageIndex = 3;
                    break;
                case DocumentStatus.InAccessible:
                    node.ImageIndex = 2;
                    node.SelectedImageIndex = 2;
                    break;
                case DocumentStatus.LinkDocument:
                    node.ImageIndex = 2;
                    node.SelectedImageIndex = 2;
                    break;
                default:
                    node.ImageIndex = 2;
                    node.SelectedImageIndex = 2;
                    break;
            }
        }
        /// <summary>
        /// Determines whether the folder name is unique within a TreeView node collection context
        /// </summary>
        /// <param name="tnColl">The tn coll.</param>
        /// <param name="strFolderName">Name of the STR folder.</param>
        /// <returns>
        ///     <c>true</c> if [is unique folder] [the specified tn coll]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsUniqueFolder(TreeNodeCollection tnColl, string strFolderName)
        {
            // Only folders count, compared by exact case-sensitive text; documents never clash,
            // and an empty collection always gives true.
            return tnColl.Cast<TreeNode>()
                .All(tn => !(tn is FolderNode) || tn.Text != strFolderName);
        }

        /// <summary>
        /// Gets the unique name of the folder for a copy. In case the name is unique it will be returned "as is",
        /// otherwise it will be returned the string in the following format: "Kopie von &lt;folder name&gt;" or "Kopie (X) von &lt;folder name&gt;", where X is an integer number in ascending order
        /// </summary>
        /// <param name="tnColl">The tn coll.</param>
        /// <param name="strFolderName">Name of the STR folder.</param>
        /// <returns></returns>
        private string GetUniqueFolderNameForCopy(TreeNodeCollection tnColl, string strFolderName)
        {
            // Example: with "A" and "Kopie von A" present, the result is "Kopie (1) von A"; if
            // that exists as well, "Kopie (2) von A" and so on.
            string folderNameForCopy = strFolderName;

            if (IsUniqueFolder(tnColl, folderNameForCopy))
            {
                return folderNameForCopy;
            }

            folderNameForCopy = "Kopie von " + strFolderName;

            if (IsUniqueFolder(tnColl, folderNameForCopy))
            {
                return folderNameForCopy;
            }
            else
            {
                int i = 1;
                do
                {
                    folderNameForCopy = "Kopie (" + i.ToString() + ") von " + strFolderName;
                    i++;
                } while (!IsUniqueFolder(tnColl, folderNameForCopy));
            }

            return folderNameForCopy;
        }

        /// <summary>
        /// Returns a unique folder name for a newly added folder. In case the name passed as an argument is unique, the name is returned "as is",
        /// otherwise a name that is unique is going to be created by adding an integer number in ascending order: "&lt;old_node_name&gt; (X)", where X is an integer number in ascending order
        /// </summary>
        /// <param name="tnColl">The tn coll.</param>
        /// <returns></returns>
        private string GetUniqueFolderNameForInsertedFolder(TreeNodeCollection tnColl)
        {
            // Starts from "Neuer Ordner" whatever the caller's folder is named. Example: with
            // "Neuer Ordner" and "Neuer Ordner (1)" present, the result is "Neuer Ordner (2)".
            string folderNameForInsertedFolder = "Neuer Ordner";

            if (IsUniqueFolder(tnColl, folderNameForInsertedFolder))
            {
                return folderNameForInsertedFolder;
            }
            else
            {
                int i = 1;
                do
                {
                    folderNameForInsertedFolder = "Neuer Ordner" + " (" + i.ToString() + ")";
                    i++;
                } while (!IsUniqueFolder(tnColl, folderNameForInsertedFolder));
            }

            return folderNameForInsertedFolder;
        }

        /// <summary>
        ///     Methode rezipiert alle Metadaten für das übergebene TorderelDokument im übergebenen Datenset
        /// </summary>
        /// <param name="node">Datevdokument</param>
        /// <param name="dataTable">Datenset</param>
        /// <param name="nodeStatus">Check Out Status</param>
        private void AddDocumentToDataTable(DocumentNode node, DataTable dataTable, out DocumentStatus nodeStatus)
        {
            // Builds one grid row for a document: its index data comes from the connector's
            // GetIndexData as a Hashtable keyed by column name; columns without a key may be
            // filled from a mapped viewer field. Any exception drops the whole row and is only
            // logged.
            string strProgIdConnector = SettingsVorgangsmappe.GetSourceComponent(_binderDocument.FileExt);
            // Defaults to Accessible, so a failed lookup or a missing Status entry reports an
            // accessible document.
            nodeStatus = DocumentStatus.Accessible;

            try
            {
                Type tp = ProgIdActivator.GetTypeFromProgID(strProgIdConnector, true);
                Object objDllEx = Activator.CreateInstance(tp);
                var indexData = (Hashtable)tp.InvokeMember("GetIndexData",
                    BindingFlags.InvokeMethod,
                    null,
                    objDllEx,
                    new object[] { node.DocsUrl });

                DataRow newRow = dataTable.NewRow();

                foreach (DataColumn dc in dataTable.Columns)
                {
                    if (indexData.ContainsKey(dc.ColumnName))
                    {
                        if (dc.DataType == typeof(DateTime))
                        {
                            string strDatum = string.Empty;

                            try
                            {
                                strDatum = indexData[dc.ColumnName].ToString();
                                if (strDatum != string.Empty)
                                {
                                    // A value of the form "D;HH:MM:SS" becomes "D HH:MM": the ';'
                                    // turns into a space and the last three characters (":SS") are
                                    // cut before parsing.
                                    if (strDatum.IndexOf(';') != -1)
                                    {
                                        strDatum = strDatum.Replace(";", " ");
                                        strDatum = strDatum.Substring(0, strDatum.Length - 3);
                                    }
                                    newRow[dc] = DateTime.Parse(strDatum);
                                }
                            }
                            catch
                            {
                                // The fallback stores the raw string; if the column rejects that
                                // too, the exception leaves this catch, reaches the outer handler
                                // and the row is not added.
                                newRow[dc] = strDatum;
                            }
                        }
                        else if (dc.DataType == typeof(int))
                        {
                            try
                            {
                                // An unparsable number becomes 0 through TryParse; a non-string
                                // value makes the cast throw and the catch tries the value's text
                                // instead.
                                if ((string)indexData[dc.ColumnName] != string.Empty)
                                {
                                    int num = 0;
                                    int.TryParse((string)indexData[dc.ColumnName], out num);
                                    newRow[dc] = num;
                                }
                            }
                            catch
                            {
                                newRow[dc] = indexData[dc.ColumnName].ToString();
                            }
                        }
                        else if (dc.DataType == typeof(Image))
                        {
                            // The Status image column only gets the checkout image for CheckedOut
                            // documents; any other status leaves the cell empty. nodeStatus is
                            // returned to the caller for the tree icon.
                            if (dc.ColumnName == "Status" && indexData["Status"] != null)
                            {
                                nodeStatus = (DocumentStatus)indexData["Status"];
                                switch (nodeStatus)
                                {
                                    case DocumentStatus.CheckedOut:
                                        newRow[dc] = global::Vorgangsmappe.Properties.Resources.Checkout.ToBitmap();
                                        break;
                                }
                            }
                        }
                        else
                        {
                            newRow[dc] = indexData[dc.ColumnName].ToString();
                        }
                    }
                    else
                    {
                        // Columns without index data may map to a viewer field through the
                        // settings; unmapped ones stay empty.
                        string strMappedField = SettingsVorgangsmappe.GetMappedField(_binderDocument.FileExt, dc.ColumnName);
                        switch (strMappedField)
                        {
                            case "viewer.description":
                                string description = node.Text;
                                newRow[dc] = description;
                                break;
                            case "viewer.position":
                                // 1-based position of the row in the table when it is added: the
                                // third document added gets 3.
                                newRow[dc] = dataTable.Rows.Count + 1;
                                break;
                            case "table.name":
                                // Takes the text between the first "//" and the last "/". Example:
                                // "a//b/c/d" gives begin 1 and end 6, so Substring(3, 3) is "b/c";
                                // a "//" at position 0 or no "/" after it leaves the cell empty.
                                int begin = node.DocsUrl.IndexOf("//");
                                int end = node.DocsUrl.LastIndexOf("/");
                                if (end > begin && begin > 0)
                                {
                                    newRow[dc] = node.DocsUrl.Substring(begin + 2, end - begin - 2);
                                }
                                break;
                        }
                    }

                    // Runs once per column, but only the last call matters, with the status as it
                    // stands after all columns were read.
                    if (SettingsVorgangsmappe.TreeIconsEnabled())
                    {
                        SetStatusIconOnNode(node, nodeStatus);
                    }
                }

                // The hidden columns tie the row back to its document, for preview, status updates
                // and dragging rows into the tree.
                newRow["DocsUrl"] = node.DocsUrl;
                newRow["DocumentNodeReference"] = node;
                dataTable.Rows.Add(newRow);
                // Marks the new row unchanged so the table holds no pending edits.
                dataTable.AcceptChanges();
            }
            catch (Exception ex)
            {
                if (logFile != null)
                {
                    logFile.WriteLine(" -> Fehler in AddDocumentToDataTable");
                    logFile.WriteLine("\t\tUrsache={0}", ex.Message);
                    logFile.WriteLine("\t\tstrProgIdConnector={0}", strProgIdConnector);
                }
            }
        }

        /// <summary>
        ///     Methode zeigt den Öffnendialog an
        /// </summary>
        /// <returns>selektierten Dateipfad</returns>
        private string ShowOpenDialog()
        {
            // Returns an empty string when the dialog is cancelled; Open treats that as nothing to
            // open.
            string file = string.Empty;
            if (openDlg.ShowDialog() == DialogResult.OK)
            {
                file = openDlg.FileName;
            }
            return file;
        }

        /// <summary>
        ///     Methode öffnet eine Datei
        /// </summary>
        /// <param name="strFile">Pfad der zu öffnenden Datei</param>
        public void Open(string strFile)
        {
            // Closes the current binder first (possibly saving); without a file name the open
            // dialog is shown. Only files with the extension "bnd" are loaded, in the order
            // BeforeOpen, OpenTree, FillTreeView.
            if (CloseTree())
            {
                if (strFile == string.Empty)
                {
                    WriteLogLine("FrmMain_Open: Keine Vorgangsmappe als Anwendungsparamater übergeben");
                    strFile = ShowOpenDialog();
                }
                WriteLogLine("FrmMain_Open: Öffne Vorgangsmappe die durch Benutzer gewählt worden ist");
                if (strFile != string.Empty)

                {
                    try
                    {
                        // FileName and FileExt are set before the extension check, so a rejected
                        // file still leaves its name and extension in the binder document.
                        _binderDocument.FileName = strFile;
                        _binderDocument.FileExt = FileOps.GetFileExtension(strFile);
                        if (_binderDocument.FileExt == "bnd")
                        {
                            WriteLogLine("FrmMain_Open: Überprüfe Check-In-Status");
                            BeforeOpen(_binderDocument);
                            WriteLogLine("FrmMain_Open: Erzeuge Tree-Struktur");
                            OpenTree(_binderDocument.FileName);
                            WriteLogLine("FrmMain_Open: Erzeuge Tree-Struktur visualisieren");
                            FillTreeView(_binderDocument.BndTree);
                            _isAclProtected = false;
                            KonfigDB connKonfigDB = new KonfigDB("K0000204");
                            connKonfigDB.AddRecentFile(_binderDocument.FileName);
                            UpdateRecentFilesMenuItems();
                        }
                        else
                        {
                            Messages.ShowErrorMessage(2, strFile);
                            WriteLogLine("FrmMain_Open: Die Datei konnte nicht geöffnet werden");
                        }
                    }
                  catch (Exception ex)
                    {
                        Messages.ShowErrorMessage(10, strFile);
                        // The broad catch covers failures outside the connector calls, which
                        // themselves only log; the message points to connector components that may
                        // not be registered.
                        WriteLogLine("FrmMain_Open: Beim Öffnen der Datei ist ein Programminterner-Fehler aufgetreten.\n\t\tDie Ursache kann evtl. in einer nicht registrierten oder bereitgestellten COM-Komponente (DLL) liegen, siehe Details:\n" + ex.ToString());
                    }
                }
            }
        }

        /// <summary>
        ///     Methode speichert eine Datei
        /// </summary>
        /// <param name="bSaveAs">true wenn unter einem anderen Dateinamen gespeichert werden soll</param>
        private bool Save(bool bSaveAs)
        {
            // Writes the tree to a new temporary .bnd file and lets the connector's AfterSave put
            // it into the document store. Returns false at once only when the matching button is
            // disabled and nothing changed.
            if (!SavePossible(bSaveAs) && !_bSomethingChanged)
            {
                return false;
            }

            // Buttons are disabled while saving and Application.DoEvents repaints them, so a
            // second save cannot be started from the toolbar during the call.
            tbBtnSpeichern.Enabled = false;
            tbBtnSpeichernUnter.Enabled = false;
            menuItemSpeichern.Enabled = false;
            menuItemSpeichernUnter.Enabled = false;
            Application.DoEvents();
            string tmpDir = Path.GetTempPath();
            if (tmpDir != string.Empty)
            {
                if (!Directory.Exists(tmpDir + "Vorgangsmappe"))
                {
                    Directory.CreateDirectory(tmpDir + "Vorgangsmappe");
                }
                // Each save uses a new file in the temp folder named from the current time
                // (ddMMyyyy_HHmmss), and FileName now points there, which SaveTree's UpdateTitle
                // then uses; the temporary file is not a recent file.
                _binderDocument.FileName = Path.Combine(tmpDir, "Vorgangsmappe", "Vorgang_") +
                                          DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".bnd";
                _binderDocument.FileExt = FileOps.GetFileExtension(_binderDocument.FileName);
            }
            // The local first receives SaveTree's result; a failed write skips AfterSave and
            // counts as Failure, otherwise the connector's answer decides the return value.
            bool bAlreadyExists = SaveTree(_binderDocument.FileName);
            AfterSaveResult afterSaveResult = bAlreadyExists ? AfterSave(_binderDocument, bSaveAs) : AfterSaveResult.Failure;

            // A cancel inside the connector keeps the binder marked as changed; otherwise
            // NoAclRights switches the form into the protected state.
            if (afterSaveResult == AfterSaveResult.UserCancelOperation)
            {
                _bSomethingChanged = true;
            }
            else
            {
                _isAclProtected = afterSaveResult == AfterSaveResult.NoAclRights;
            }

            // Failure and NoAclRights count as not saved; every other result, including
            // UserCancelOperation, counts as saved here.
            bAlreadyExists = afterSaveResult != AfterSaveResult.Failure && afterSaveResult != AfterSaveResult.NoAclRights;

            if (bAlreadyExists && !_isAclProtected)
            {
                tbBtnSpeichern.Enabled = true;
                menuItemSpeichern.Enabled = true;
            }

            tbBtnSpeichernUnter.Enabled = true;
            menuItemSpeichernUnter.Enabled = true;
            // While closing, any result but Success is reported as failure, so CloseTree keeps the
            // binder dirty and FrmMain_Closing cancels the close. A cancel in the connector is
            // always reported as failure.
            if((_isClosing && afterSaveResult!= AfterSaveResult.Success) || afterSaveResult == AfterSaveResult.UserCancelOperation)
            {
                bAlreadyExists = false;
            }
            if (logFile != null)
            {
                logFile.WriteLine("Save: Result={0}", bAlreadyExists);
            }
            return bAlreadyExists;
        }

        /// <summary>
        ///     Methode prüft ob das Speichern möglich ist
        /// </summary>
        /// <param name="bSaveAs">true wenn unter einem anderen Dateinamen gespeichert werden soll</param>
        /// <returns></returns>
        private bool SavePossible(bool bSaveAs)
        {
            // The enabled state of the Save and Save As toolbar buttons doubles as the record of
            // whether saving is currently allowed; Save sets it.
            bool bResult = tbBtnSpeichern.Enabled;
            if (bSaveAs)
            {
                bResult = tbBtnSpeichernUnter.Enabled;
            }
            return bResult;
        }

        /// <summary>
        ///     Methode zeigt den Druckdialog
        /// </summary>
        private void Print()
        {
            // Opens the print dialog modally over this form; FrmPrint receives the form itself.
            FrmPrint frmPrint = new FrmPrint(rootWorkItem, this);
            frmPrint.ShowDialog(this);
        }

        /// <summary>
        ///     Methode zeigt entsprechendes Ansichtsformular
        /// </summary>
        /// <param name="strFile">Pfad zur Datei die angezeigt werden soll</param>
        private void ShowFile(string strFile)
        {
            // Records which control had focus before the viewer loads, then starts timerFocus from
            // tick 0 to hand focus back to it.
            if (browsingControl.Focused)
            {
                _ctrlFocused = browsingControl;
            }
            else
            {
                _ctrlFocused = treeView;
            }
            timerFocus.Tag = 0;
            timerFocus.Start();

            // In Vollbild the separate preview window shows the file; otherwise the embedded
            // viewer gets it through the fields filled by CreateViewer.
            if (menuItemVollbild.Checked)
            {
                _frmPreview.Show();
                _frmPreview.ShowFile(strFile);
            }
            else
            {
                WPFViewer.ShowFile(controlsManager, documentViewer, strFile);
            }
        }

        /// <summary>
        ///     Methode zeigt den Index des selektierten Dokuments an
        /// </summary>
        private void Index()
        {
            // Opens the connector's index view for the document in the active context (tree or
            // grid); errors are swallowed. The list refresh runs even when no document was found
            // or the call failed.
            string fileExt = _binderDocument.FileExt;
            string strProgIdConnector = SettingsVorgangsmappe.GetSourceComponent(fileExt);
            string strDocsUrl = GetDocUrlFromActiveContext();
            if (strDocsUrl != string.Empty)
            {
                try
                {
                    Type tp = ProgIdActivator.GetTypeFromProgID(strProgIdConnector, true);
                    Object objDllEx = Activator.CreateInstance(tp);
                    tp.InvokeMember("Index", BindingFlags.InvokeMethod, null, objDllEx, new object[] { strDocsUrl });
                }
                catch
                {
                }
            }
            UpdateListControl();
        }

        /// <summary>
        ///     Methode zeigt die Struktur des selektierten Dokuments an
        /// </summary>
        private void Struktur()
        {
            // Opens the connector's structure view for the active document; errors are swallowed
            // and nothing is refreshed afterwards.
            string fileExt = _binderDocument.FileExt;
            string strProgIdConnector = SettingsVorgangsmappe.GetSourceComponent(fileExt);
            string strDocsUrl = GetDocUrlFromActiveContext();
            if (strDocsUrl != string.Empty)
            {
                try
                {
                    Type tp = ProgIdActivator.GetTypeFromProgID(strProgIdConnector, true);
                    Object objDllEx = Activator.CreateInstance(tp);
                    tp.InvokeMember("Structure", BindingFlags.InvokeMethod, null, objDllEx, new object[] { strDocsUrl });
                }
                catch
                {
                }
            }
        }

        /// <summary>
        ///     Methode setzt den Aktivierungsstatus der Menueinträge im Hauptmenü
        /// </summary>
        private void UpdateMenuItems()
        {
            // Document commands (edit, index, structure) are enabled when the tree selection is a
            // document, or when the grid has focus and its DataSource is a BindingSource with at
            // least one row.
            BindingSource bs = browsingControl.DataSource as BindingSource;
            if (treeView.SelectedNode is DocumentNode || (browsingControl.Focused && bs != null && bs.Count > 0))
            {
                menuItemIndex.Enabled = true;
                menuItemDokumentBearbeiten.Enabled = true;
                menuItemStruktur.Enabled = true;

                tbBtnDokumentBearbeiten.Enabled = true;
                tbBtnIndex.Enabled = true;
                tbBtnStruktur.Enabled = true;

                contextMenuItemBearbeiten.Enabled = true;
                contextMenuItemIndex.Enabled = true;
                contextMenuItemStruktur.Enabled = true;
            }
            else
            {
                menuItemIndex.Enabled = false;
                menuItemDokumentBearbeiten.Enabled = false;
                menuItemStruktur.Enabled = false;

                tbBtnDokumentBearbeiten.Enabled = false;
                tbBtnIndex.Enabled = false;
                tbBtnStruktur.Enabled = false;

                contextMenuItemBearbeiten.Enabled = false;
                contextMenuItemIndex.Enabled = false;
                contextMenuItemStruktur.Enabled = false;
            }

            // Vorraussetzung: treeView has focus
            if (!treeView.Focused || treeView.SelectedNode == null)
            {
                // Structural commands need tree focus and a selection; without them everything is
                // disabled and only Print follows whether a node is selected.
                menuItemAusschneiden.Enabled = false;
                menuItemKopieren.Enabled = false;
                menuItemLoeschen.Enabled = false;
                menuItemBearbeitenEinfuegen.Enabled = false;
                menuItemTieferstufen.Enabled = false;
                menuItemHoeherstufen.Enabled = false;
                menuItemNachObenVerschieben.Enabled = false;
                menuItemNachUntenVerschieben.Enabled = false;
                menuItemUmbenennen.Enabled = false;
                menuItemOrdner.Enabled = false;
                menuItemEinfuegenDokument.Enabled = false;

                contextMenuItemAusschneiden.Enabled = false;
                contextMenuItemKopieren.Enabled = false;
                contextMenuItemLoeschen.Enabled = false;
                contextMenuItemEinfuegen.Enabled = false;
                contextMenuItemTieferstufen.Enabled = false;
                contextMenuItemHoeherstufen.Enabled = false;
                contextMenuItemNachObenVerschieben.Enabled = false;
                contextMenuItemNachUntenVerschieben.Enabled = false;
                contextMenuItemUmbenennen.Enabled = false;
                contextMenuItemOrdnerEinfuegen.Enabled = false;
                contextMenuItemDokumentEinfuegen.Enabled = false;

                tbBtnAusschneiden.Enabled = false;
                tbBtnKopieren.Enabled = false;
                tbBtnLoeschen.Enabled = false;
                tbBtnEinfuegen.Enabled = false;
                tbBtnTieferstufen.Enabled = false;
                tbBtnHoeherstufen.Enabled = false;
                tbBtnNachObenVerschieben.Enabled = false;
                tbBtnNachUntenVerschieben.Enabled = false;
                tbBtnDokumentEinfuegen.Enabled = false;
                tbBtnOrdnerEinfuegen.Enabled = false;
                menuItemPrint.Enabled =
                    tbBtnPrint.Enabled = treeView.SelectedNode != null;
                return;
            }

            menuItemPrint.Enabled = tbBtnPrint.Enabled = true;
            menuItemUmbenennen.Enabled = true;
            contextMenuItemUmbenennen.Enabled = true;
            menuItemOrdner.Enabled = true;
            menuItemEinfuegenDokument.Enabled = true;
            contextMenuItemOrdnerEinfuegen.Enabled = true;
            contextMenuItemDokumentEinfuegen.Enabled = true;
            tbBtnDokumentEinfuegen.Enabled = true;
            tbBtnOrdnerEinfuegen.Enabled = true;

            // Move down is offered unless the node is the last sibling; move up below, unless it
            // is the first.
            if (treeView.SelectedNode.NextNode == null)
            {
                menuItemNachUntenVerschieben.Enabled = false;
                contextMenuItemNachUntenVerschieben.Enabled = false;
                tbBtnNachUntenVerschieben.Enabled = false;
            }
            else
            {
                menuItemNachUntenVerschieben.Enabled = true;
                contextMenuItemNachUntenVerschieben.Enabled = true;
                tbBtnNachUntenVerschieben.Enabled = true;
            }

            if (treeView.SelectedNode.PrevNode == null)
            {
                menuItemNachObenVerschieben.Enabled = false;
                contextMenuItemNachObenVerschieben.Enabled = false;
                tbBtnNachObenVerschieben.Enabled = false;
            }
            else
            {
                menuItemNachObenVerschieben.Enabled = true;
                contextMenuItemNachObenVerschieben.Enabled = true;
                tbBtnNachObenVerschieben.Enabled = true;
            }

            // Promoting needs a grandparent, so the root and its direct children cannot be
            // promoted.
            if (treeView.SelectedNode.Parent == null || treeView.SelectedNode.Parent.Parent == null)
            {
                menuItemHoeherstufen.Enabled = false;
                contextMenuItemHoeherstufen.Enabled = false;
                tbBtnHoeherstufen.Enabled = false;
            }
            else
            {
                menuItemHoeherstufen.Enabled = true;
                contextMenuItemHoeherstufen.Enabled = true;
                tbBtnHoeherstufen.Enabled = true;
            }

            if (treeView.SelectedNode.Parent == null)
            {
                menuItemTieferstufen.Enabled = false;
                contextMenuItemTieferstufen.Enabled = false;
                tbBtnTieferstufen.Enabled = false;
            }
            else
            {
                menuItemTieferstufen.Enabled = true;
                contextMenuItemTieferstufen.Enabled = true;
                tbBtnTieferstufen.Enabled = true;
            }

            // The root cannot be deleted, cut or copied.
            if (treeView.SelectedNode.Parent == null)
            {
                menuItemLoeschen.Enabled = false;
                contextMenuItemLoeschen.Enabled = false;
                tbBtnLoeschen.Enabled = false;
                menuItemAusschneiden.Enabled = false;
                contextMenuItemAusschneiden.Enabled = false;
                tbBtnAusschneiden.Enabled = false;
                menuItemKopieren.Enabled = false;
                contextMenuItemKopieren.Enabled = false;
                tbBtnKopieren.Enabled = false;
            }
            else
            {
                menuItemLoeschen.Enabled = true;
                contextMenuItemLoeschen.Enabled = true;
                tbBtnLoeschen.Enabled = true;
                menuItemAusschneiden.Enabled = true;
                contextMenuItemAusschneiden.Enabled = true;
                tbBtnAusschneiden.Enabled = true;
                menuItemKopieren.Enabled = true;
                contextMenuItemKopieren.Enabled = true;
                tbBtnKopieren.Enabled = true;
            }

            // Paste depends only on the clipboard holding a node, not on where it would go.
            if (_clipboardNode != null)
            {
                menuItemBearbeitenEinfuegen.Enabled = true;
                contextMenuItemEinfuegen.Enabled = true;
                tbBtnEinfuegen.Enabled = true;
            }
            else
            {
                menuItemBearbeitenEinfuegen.Enabled = false;
                contextMenuItemEinfuegen.Enabled = false;
                tbBtnEinfuegen.Enabled = false;
            }
        }

        #endregion

        #region "Eventbehandlungsmethoden"

        /// <summary>
        ///     EventHandler
        /// </summary>
        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.Cancel)
            {
                return;
            }
            // Closes the separate preview and detaches all documents from the embedded viewer, if
            // CreateViewer made one (without the viewer plug-in there is none).
            _frmPreview.Close();
            if (documentViewer != null)
            {
                DocumentViewerControl.ActiveDocument = null;
                DocumentViewerControl.Documents = null;
            }
        }

        private void browsingControl_DoubleClickSelectedRow(object sender, DoubleClickEventArgs e)
        {
            // Opens the double-clicked document for editing through the connector, like the
            // Bearbeiten menu entry.
            Bearbeiten();
        }

        private void browsingControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Restarts the preview debounce and reads the current status of the selected document
            // to update tree icon and list cell.
            UpdatePreview();
            UpdateTreeNodeAndListNode();
        }

        /// <summary>
        ///     Methode liefert den Check Out Status des übergebenen Dokuments
        /// </summary>
        /// <param name="strDocsUrl">Docsurl des Datevdokuments</param>
        /// <returns>Status</returns>
        private DocumentStatus GetDocStatus(string strDocsUrl)
        {
            // Asks the connector for the document's status; any failure reports InAccessible.
            string strProgIdConnector = SettingsVorgangsmappe.GetSourceComponent(_binderDocument.FileExt);
            try
            {
                Type tp = ProgIdActivator.GetTypeFromProgID(strProgIdConnector, true);
                Object objDllEx = Activator.CreateInstance(tp);
                return (DocumentStatus)tp.InvokeMember("GetDocStatus",
                  BindingFlags.InvokeMethod, null, objDllEx, new object[] { strDocsUrl });
            }
            catch
            {
                return DocumentStatus.InAccessible;
            }
        }

        /// <summary>
        ///     Methode gibt die DocsUrl der selektierten Zeile des browsingControls zurück
        /// </summary>
        /// <returns>DocsUrl der ausgewählten Zeile</returns>
        private string GetSelectedDocsUrl()
        {
            // Reads the hidden DocsUrl cell of the first selected grid row; returns "" when the
            // grid has no BindingSource over a DataTable or no row is selected, and null when the
            // cell holds no string.
            string docsUrl = "";

            var bind = browsingControl.DataSource as BindingSource;
            if (bind != null)
            {
                var table = bind.DataSource as DataTable;
                if (table != null)
                {
                    GridSelection selObj = browsingControl.Selection;
                    var selRows = selObj.Rows;
                    if (selRows != null)
                    {
                        if (selRows.Count > 0)
                        {
                            GridRow selRow = selRows[0];
                            var cell = selRow.GetCellValue(browsingControl.GetColumn(0, "DocsUrl")) as string;
                            docsUrl = cell;
                        }
                    }
                }
            }

            return docsUrl;
        }

        /// <summary>
        ///     Methode gibt gibt den selektierten Knoten im Navigator zurück
        /// </summary>
        /// <param name="docsUrl">Url der Datei</param>
        private TreeNode DetermineCurrentNode(string docsUrl)
        {
            // Finds the tree node for a single selected grid row: a selected document is returned
            // as is, a selected folder is searched recursively; with zero or several rows the
            // result is null.
            if (browsingControl.Selection.Rows.Count == 1 && treeView.SelectedNode != null)
            {
                if (treeView.SelectedNode is FolderNode)
                {
                    return DetermineCurrentNode(docsUrl, treeView.SelectedNode);
                }
                return treeView.SelectedNode;
            }
            return null;
        }

        /// <summary>
        ///     Methode gibt gibt den selektierten Knoten im Navigator zurück
        /// </summary>
        /// <param name="docsUrl">Url der Datei</param>
        /// <param name="parentNode">Knoten aus welchem gesucht wird</param>
        private TreeNode DetermineCurrentNode(string docsUrl, TreeNode parentNode)
        {
            // Depth-first in display order: each subfolder is searched before the following
            // siblings, so with duplicate URLs the first occurrence in the tree wins.
            if (parentNode != null)
            {
                foreach (TreeNode tn in parentNode.Nodes)
                {
                    TreeNode tnChild = null;
                    if (tn is FolderNode)
                    {
                        tnChild = DetermineCurrentNode(docsUrl, tn);
                    }
                    if (tnChild != null)
                    {
                        return tnChild;
                    }
                    DocumentNode dn = tn as DocumentNode;
                    if (dn != null && dn.DocsUrl == docsUrl)
                    {
                        return tn;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Loads the viewer plugin, configures the WPF viewer and hosts it in panPreview through an
        /// ElementHost. A failed plugin load is turned into an exception so it reaches the shared
        /// message and log.
        /// </summary>
        private void CreateViewer()
        {
            try
            {
                LoadTorderelDocumentViewerPlugin();
                if(!TorderelDocumentViewerPlugInLoaded)
                {
                    throw new Exception("Viewer Plugin could not be loaded");
                }
                // The first read of DocumentViewerControl creates the viewer and fills the
                // documentViewer field, which the extension manager below uses directly.
                HostViewer();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Beim Erstellen der Vorschaukomponente ist ein Fehler aufgetreten und kann deswegen nicht angezeigt werden.");
                WriteLogLine("FrmMain_CreateViewer: Beim Erstellen der Vorschaukomponente ist ein Fehler aufgetreten und kann deswegen nicht angezeigt werden\n" + ex);
            }
        }

        /// <summary>
        /// Configures the viewer and hosts it in panPreview. Kept apart from CreateViewer because it
        /// names WPF types: where WPF is missing, the call fails and CreateViewer reports the preview
        /// as unavailable.
        /// </summary>
        private void HostViewer()
        {
            DocumentViewerControl.OcrTabPlacement = TabPlacement.Bottom;
            DocumentViewerControl.RechnungTabPlacement = TabPlacement.Bottom;
            DocumentViewerControl.StatusBarVisibility = System.Windows.Visibility.Collapsed;

            var elementHost = new System.Windows.Forms.Integration.ElementHost();
            elementHost.Child = (System.Windows.UIElement)DocumentViewerControl.UserControl;

            // ocr
            try
            {
                // The OCR extension is optional: its failures are only logged and the viewer
                // is still added.
                var extensionManager = new WpfViewerExtensionManager(documentViewer, rootWorkItem, logFile);
                if (extensionManager.IsOcrViewerExtensionInstalled)
                {
                    extensionManager.LoadViewerExtensionPlugin();
                    extensionManager.ExtendContextMenu();
                }
            }
            catch (Exception ex)
            {
                WriteLogLine("FrmMain_FrmMain: LiveOCR-Komponente konnte nicht vom DFL-Grundsystem ermittelt oder instanziert werden\n" + ex);
            }

            elementHost.Dock = DockStyle.Fill;
            panPreview.Controls.Add(elementHost);
        }

        /// <summary>
        /// Lädt das DocumentViewerPlugin
        /// </summary>
        private void LoadTorderelDocumentViewerPlugin()
        {
            // Registers the log4net and image assemblies from the viewer component's ProgPath with
            // the plugin manager if not yet known, then loads and activates the viewer plugin. The
            // flag turns true only when the component is installed and nothing threw.
            try
            {
                Torderel.Framework.Environment.IEnvironmentManager environmentManager = rootWorkItem.Services.Get<Torderel.Framework.Environment.IEnvironmentManager>();
                Torderel.Framework.PlugInModel.IPlugInManager PlugInManager = rootWorkItem.Services.Get<Torderel.Framework.PlugInModel.IPlugInManager>();
                Torderel.Framework.Environment.IComponent DocumentViewer = environmentManager.GetComponent("R0000091");
                if (DocumentViewer != null && DocumentViewer.IsSuccessfullyInstalled())
                {
                    Torderel.Framework.PlugInModel.IPlugInInfo log4NetPlugInInfo = new Torderel.Framework.PlugInModel.AssemblyPlugIn("log4net", "log4net", DocumentViewer.ProgPath);
                    if (!PlugInManager.PlugIns.Contains("log4net"))
                    {
                        PlugInManager.PlugIns.Add(log4NetPlugInInfo);
                    }

                    Torderel.Framework.PlugInModel.IPlugInInfo torderelDocumentViewerImagesPlugInInfo = new Torderel.Framework.PlugInModel.AssemblyPlugIn("Torderel.DocumentViewer.Images", "Torderel.DocumentViewer.Images", DocumentViewer.ProgPath);
                    if (!PlugInManager.PlugIns.Contains("Torderel.DocumentViewer.Images"))
                    {
                        PlugInManager.PlugIns.Add(torderelDocumentViewerImagesPlugInInfo);
                    }

                    PlugInManager.LoadPlugIn(null, "Torderel.DocumentViewer.Plugin", false);
                    PlugInManager.ActivatePlugIns();

                    TorderelDocumentViewerPlugInLoaded = true;
                }
            }
            catch (Exception)
            {
                TorderelDocumentViewerPlugInLoaded = false;
            }
        }

        /// <summary>
        /// Keeps the menu check mark and the grid's group-by box in line with the checkbox, which
        /// is the single source for this setting.
        /// </summary>
        private void ChangeStateOfShowingGruppierFeld()
        {
            if (cbGruppierFeld.Checked == false)
            {
                menuItemGruppieransicht.Checked = false;
                browsingControl.GroupByBoxVisible = false;
            }
            else
            {
                menuItemGruppieransicht.Checked = true;
                browsingControl.GroupByBoxVisible = true;
            }
        }

        /// <summary>
        /// Tag counts ticks from 0; at 50 ms per tick the timer gives up after 100 ticks, about 5
        /// s. As soon as the remembered control is found without focus, focus goes back to it once
        /// and the timer stops.
        /// </summary>
        private void timerFocus_Tick(object sender, EventArgs e)
        {
            if ((int)timerFocus.Tag >= 100)
            {
                timerFocus.Stop();
            }
            else
            {
                timerFocus.Tag = (int)timerFocus.Tag + 1;
                if (!_ctrlFocused.Focused)
                {
                    timerFocus.Stop();
                    _ctrlFocused.Focus();
                }
            }
        }

        /// <summary>
        /// Writes the log line.
        /// </summary>
        /// <param name="message">The message.</param>
        private void WriteLogLine(string message)
        {
            // Writes only when logging is enabled; all messages end up in one file per session.
            if (this.logFile != null)
            {
                this.logFile.WriteLine(message);
            }
        }

        /// <summary>
        /// Order matters: grid columns must exist before Open or NewTree fill the table, the viewer
        /// before SetLayout can send a preview to it, and the root is selected last so menus
        /// reflect the loaded tree.
        /// </summary>
        private void FrmMain_Load(object sender, EventArgs e)
        {
            KonfigDB connKonfigDB = new KonfigDB("K0000204");
            AddBrowsingControl();

            if (_binderDocument.FileName != string.Empty)
            {
                Open(_binderDocument.FileName);
            }
            else
            {
                NewTree();
            }

            CreateViewer();
            Layouts Layout = connKonfigDB.GetLayout();
            SetLayout(Layout);
            toolBar.Visible = connKonfigDB.GetControlBarVisible();
            menuItemSymbolleiste.Checked = toolBar.Visible;
            treeView.SelectedNode = treeView.Nodes[0];
            treeView.Focus();
            UpdateRecentFilesMenuItems();
            UpdateMenuItems();
        }

        /// <summary>
        ///     Methode aktualisiert die Vorschau
        /// </summary>
        private void UpdatePreview()
        {
            // Debounce: each call restarts the 750 ms timer, so the preview loads 750 ms after the
            // last request. Three selections 200 ms apart cause one load.
            timerPreview.Stop();
            timerPreview.Start();
        }

        /// <summary>
        ///     Methode zeigt die Liste von Dokumenten die zu einem Ordner gehören, im Listview Control an
        /// </summary>
        private void UpdateListControl()
        {
            // Same debounce for the grid with 700 ms; the table is rebuilt only after the
            // selection has rested.
            timerListControl.Stop();
            timerListControl.Start();
        }

        /// <summary>
        /// Update treenode an listnode
        /// </summary>
        private void UpdateTreeNodeAndListNode()
        {
            // 1st, get the TreeNode
            TreeNode node = null;
            // Takes the selected tree document when the tree has focus, otherwise the tree node
            // matching the selected grid row; without a node nothing is updated.
            string docsUrl = GetDocUrlFromActiveContext();

            if (treeView.Focused && treeView.SelectedNode is DocumentNode)
            {
                node = treeView.SelectedNode;
            }
            else
            {
                node = DetermineCurrentNode(docsUrl);
            }

            if (docsUrl == null || node == null)
            {
                return;
            }

            // 2nd, readout the current status
            DocumentStatus currentStatus = GetDocStatus(docsUrl);

            // 3rd, Treenode Icon will be upgedated
            if (SettingsVorgangsmappe.TreeIconsEnabled())
            {
                SetStatusIconOnNode(node, currentStatus);
            }

            // 4th, List-Item will be updated
            SetStatusIconInList(currentStatus);
        }

        /// <summary>
        /// Writes the checkout image or null into the Status cell of the first selected row,
        /// addressing the table row by the grid row's Index. InAccessible and LinkDocument leave
        /// the cell as it is.
        /// </summary>
        private void SetStatusIconInList(DocumentStatus currentStatus)
        {
            BindingSource bs = browsingControl.DataSource as BindingSource;

            if (bs != null)
            {
                var table = bs.DataSource as DataTable;
                if (table != null)
                {
                    GridSelection selObj = browsingControl.Selection;
                    var selRows = selObj.Rows;
                    if (selRows != null)
                    {
                        if (selRows.Count > 0)
                        {
                            GridRow selRow = selRows[0];
                            switch (currentStatus)
                            {
                                case DocumentStatus.Accessible:
                                    table.Rows[selRow.Index]["Status"] = null;
                                    break;
                                case DocumentStatus.CheckedOut:
                                    table.Rows[selRow.Index]["Status"] = imageListTreeView.Images[3];
                                    break;
                            }
                        }
                    }
                }
            }
        }

        private void menuItemUnten_Click(object sender, EventArgs e)
        {
            SetLayout(Layouts.Unten);
        }

        private void menuItemRechts_Click(object sender, EventArgs e)
        {
            SetLayout(Layouts.Rechts);
        }

        private void menuItemAus_Click(object sender, EventArgs e)
        {
            SetLayout(Layouts.Aus);
        }

        /// <summary>
        /// Detaches the embedded viewer's documents before the preview moves to the separate
        /// window.
        /// </summary>
        private void menuItemVollbild_Click(object sender, EventArgs e)
        {
            if (documentViewer != null)
                DocumentViewerControl.Documents = null;
            SetLayout(Layouts.Vollbild);
        }

        private void menuItemLoeschen_Click(object sender, EventArgs e)
        {
            DeleteTreeNode();
        }

        private void menuItemAusschneiden_Click(object sender, EventArgs e)
        {
            CutTreeNode();
        }

        private void menuItemBearbeitenEinfuegen_Click(object sender, EventArgs e)
        {
            PasteTreeNode();
        }

        /// <summary>
        /// Tree drags: a document is wrapped in a DataObject under the DocumentNode type and may be
        /// copied or moved, a folder is passed as the item itself and may only be moved.
        /// _ctrlDragSource marks the drag as internal while DoDragDrop runs and is cleared after
        /// the drop.
        /// </summary>
        private void treeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                DocumentNode docNode = e.Item as DocumentNode;
                if (docNode != null)
                {
                    DataObject dragData = new DataObject();
                    dragData.SetData(typeof(DocumentNode), docNode);
                    _ctrlDragSource = this;
                    treeView.DoDragDrop(dragData, DragDropEffects.Copy | DragDropEffects.Move);
                }
                else
                {
                    _ctrlDragSource = this;
                    treeView.DoDragDrop(e.Item, DragDropEffects.Move);
                }
                _ctrlDragSource = null;
            }
        }

        private void treeView_DragOver(object sender, DragEventArgs e)
        {
            // The hovered node is selected as drop feedback; that is also the node the drop
            // handlers and the grid drop target use.
            Point point = treeView.PointToClient(new Point(e.X, e.Y));
            TreeNode tn = treeView.GetNodeAt(point);
            if (tn == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            treeView.SelectedNode = tn;

            if (_ctrlDragSource == this)
            {
                if (e.Data != null && e.Data.GetDataPresent(typeof(FolderNode)))
                {
                    FolderNode fn = (FolderNode)e.Data.GetData(typeof(FolderNode));
                    // Dropping a folder onto itself or one of its descendants is refused, since
                    // that would detach the subtree from the tree.
                    if (Contains(fn, tn) || fn.Equals(tn))
                    {
                        e.Effect = DragDropEffects.None;
                    }
                    else
                    {
                        e.Effect = DragDropEffects.Move;
                    }
                }
                else if (e.Data != null && e.Data.GetDataPresent(typeof(DocumentNode)))
                {
                    var dn = (DocumentNode)e.Data.GetData(typeof(DocumentNode));
                    if (dn.Equals(tn))
                    {
                        e.Effect = DragDropEffects.None;
                    }
                    else
                    {
                        e.Effect = DragDropEffects.Move;
                    }
                }
                else if (e.Data != null && e.Data.GetDataPresent(typeof(Collection<DocumentNode>)))
                {
                    e.Effect = DragDropEffects.Move;
                }
            }
            else
            {
                // External HTML data is refused unless it contains both "guid=" and
                // "document", as the drop handler needs both.
                if (e.Data != null && e.Data.GetData(DataFormats.Html) is string)
                {
                    var docsUrl = e.Data.GetData(DataFormats.Html) as string;
                    if (docsUrl != null && (!docsUrl.Contains("guid=") || !docsUrl.Contains("document")))
                    {
                        e.Effect = DragDropEffects.None;
                    }
                    else
                    {
                        e.Effect = DragDropEffects.Copy;
                    }
                }
                else if (e.Data != null && e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    // Files from the file system are accepted as a link; the drop converts them
                    // into document references.
                    e.Effect = DragDropEffects.Link;
                }
            }
        }

        /// <summary>
        /// Carries out internal moves at the node under the cursor, or imports external HTML data
        /// or file drops there, then refreshes list and preview.
        /// </summary>
        private void treeView_DragDrop(object sender, DragEventArgs e)
        {
            Point point = treeView.PointToClient(new Point(e.X, e.Y));
            TreeNode tn = treeView.GetNodeAt(point);
            if (tn == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            if (_ctrlDragSource == this)
            {
                if (e.Data.GetDataPresent(typeof(FolderNode)))
                {
                    FolderNode fn = (FolderNode)e.Data.GetData(typeof(FolderNode));
                    // A folder dropped on a folder becomes its first child; dropped on a document
                    // it goes directly after it. A name clash with a sibling folder shows error 12
                    // and nothing moves.
                    if (tn is FolderNode)
                    {
                        if (IsUniqueFolder(tn.Nodes, fn.Text))
                        {
                            fn.Remove();
                            tn.Nodes.Insert(0, fn);
                            _bSomethingChanged = true;
                        }
                        else
                        {
                            Messages.ShowErrorMessage(12, fn.Text);
                            WriteLogLine("FrmMain_treeView_DragDrop: Ein Strukturordner mit der Bezeichnung exisitiert bereits");
                        }
                    }
                    else if (tn is DocumentNode)
                    {
                        if (fn.Parent == tn.Parent || IsUniqueFolder(tn.Parent.Nodes, fn.Text))
                        {
                            fn.Remove();
                            tn.Parent.Nodes.Insert(tn.Parent.Nodes.IndexOf(tn) + 1, fn);
                            _bSomethingChanged = true;
                        }
                        else
                        {
                            Messages.ShowErrorMessage(12, fn.Text);
                            WriteLogLine("FrmMain_treeView_DragDrop: Ein Strukturordner mit der Bezeichnung exisitiert bereits");
                        }
                    }
                    treeView.SelectedNode = fn;
                }
                else if (e.Data.GetDataPresent(typeof(DocumentNode)))
                {
                    var dn = (DocumentNode)e.Data.GetData(typeof(DocumentNode));
                    MoveDocumentNodeInsideTreeView(tn, dn);
                    treeView.SelectedNode = dn;
                }
                else if (e.Data.GetDataPresent(typeof(Collection<DocumentNode>)))
                {
                    var docNodesColl = (Collection<DocumentNode>)e.Data.GetData(typeof(Collection<DocumentNode>));

                    // Moves the documents in reverse order so the final order matches the
                    // selection. Example: a, b, c dropped on a folder insert c, then b, then a at
                    // index 0, giving a, b, c; dropped on document T they give T, a, b, c.
                    for (int i = docNodesColl.Count - 1; i >= 0; i--)
                    {
                        var dn = docNodesColl[i];
                        MoveDocumentNodeInsideTreeView(tn, dn);
                    }

                    if (docNodesColl.Any())
                    {
                        treeView.SelectedNode = docNodesColl.First();
                    }
                }
            }
            else if (e.Data.GetDataPresent(DataFormats.Html))
            {
                var docsUrl = e.Data.GetData(DataFormats.Html) as string;
                if (docsUrl != null && docsUrl.Contains("guid=") && docsUrl.Contains("document"))
                {
                    // A successful import marks the binder as changed; earlier edits keep the flag.
                    _bSomethingChanged = InsertDocumentFromTorderelApplication(docsUrl, tn) || _bSomethingChanged;
                }
            }
            else if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                var strFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
                InsertDocumentsFromNativeClient(strFiles, tn);
            }

            UpdateListControl();
            UpdatePreview();
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Suppressed while FillTreeView or GetTreeFromTreeView move the selection internally.
            if (_bShouldUpdate)
            {
                UpdateListControl();
                UpdatePreview();
                UpdateMenuItems();
            }
        }

        private void panBrowserTitle_Resize(object sender, EventArgs e)
        {
            // Keeps an 8 px margin on the right; timerListControl_Tick shortens the title text to
            // this width.
            txtTitle.Width = panBrowserTitle.Width - txtTitle.Left - 8;
        }

        private void menuItemHoeherstufen_Click(object sender, EventArgs e)
        {
            Hoeherstufen();
        }

        private void menuItemTieferstufen_Click(object sender, EventArgs e)
        {
            Tieferstufen();
        }

        private void menuItemUmbenennen_Click(object sender, EventArgs e)
        {
            RenameTreeNode();
        }

        private void menuItemNachObenVerschieben_Click(object sender, EventArgs e)
        {
            Aufwaerts();
        }

        private void menuItemNachUntenVerschieben_Click(object sender, EventArgs e)
        {
            Abwaerts();
        }

        private void menuItemBeenden_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void menuItemSchliessen_Click(object sender, EventArgs e)
        {
            NewTree();
        }

        private void contextMenuItemHoeherstufen_Click(object sender, EventArgs e)
        {
            Hoeherstufen();
        }

        private void contextMenuItemTieferstufen_Click(object sender, EventArgs e)
        {
            Tieferstufen();
        }

        private void contextMenuItemNachObenVerschieben_Click(object sender, EventArgs e)
        {
            Aufwaerts();
        }

        private void contextMenuItemNachUntenVerschieben_Click(object sender, EventArgs e)
        {
            Abwaerts();
        }

        private void menuItemKopieren_Click(object sender, EventArgs e)
        {
            CopyTreeNode();
        }

        private void treeView_Enter(object sender, EventArgs e)
        {
            UpdateMenuItems();
        }

        private void treeView_Leave(object sender, EventArgs e)
        {
            UpdateMenuItems();
        }

        private void contextMenuItemAusschneiden_Click(object sender, EventArgs e)
        {
            CutTreeNode();
        }

        private void contextMenuItemKopieren_Click(object sender, EventArgs e)
        {
            CopyTreeNode();
        }

        private void contextMenuItemEinfuegen_Click(object sender, EventArgs e)
        {
            PasteTreeNode();
        }

        private void contextMenuItemLoeschen_Click(object sender, EventArgs e)
        {
            DeleteTreeNode();
        }

        private void treeView_MouseDown(object sender, MouseEventArgs e)
        {
            // A right click selects the node under the cursor so the context menu acts on it;
            // clicking empty space selects nothing, which disables the structural commands.
            if (e.Button == MouseButtons.Right)
            {
                TreeNode node = treeView.GetNodeAt(e.X, e.Y);
                treeView.SelectedNode = node;
            }
        }

        private void menuItemSymbolleiste_Click(object sender, EventArgs e)
        {
            toolBar.Visible = !toolBar.Visible;
            menuItemSymbolleiste.Checked = !menuItemSymbolleiste.Checked;
        }

        /// <summary>
        /// _isClosing makes Save strict during CloseTree; a refused close cancels the form closing.
        /// On success the settings are stored and the temp viewer and save folders are deleted.
        /// </summary>
        private void FrmMain_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                _isClosing = true;
                if (!CloseTree())
                {
                    e.Cancel = true;
                }
                else
                {
                    SaveUserSettings();
                    string tmpPrev = Path.Combine(Path.GetTempPath(), "Vorgangsmappe", "Viewer");
                    FileOps.DeleteDirectory(tmpPrev);
                    tmpPrev = Path.GetTempPath() + "Vorgangsmappe";
                    FileOps.DeleteDirectory(tmpPrev);
                    CleanUpLogFolder();
                }
            }
            catch (Exception ex)
            {
                if (logFile != null)
                {
                    logFile.WriteLine(" -> Fehler in FrmMain_Closing");
                    logFile.WriteLine("\tUrsache={0}", ex.Message);
                }
            }
            finally
            {
                _isClosing = false;
            }
            // The log is closed in every case, also when the close was cancelled.
            if (logFile != null)
            {
                logFile.Close();
            }
        }

        private void menuItemRecentFiles_Click(object sender, EventArgs e)
        {
            MenuItem mi = sender as MenuItem;
            if (mi != null)
            {
                // The item's distance from menuItemSep3 is its 1-based list position. Example:
                // Sep3 at 8 and the clicked item at 10 give 2, which reads oRecentFiles[1].
                int iPos = menuItemDatei.MenuItems.IndexOf(mi) - menuItemDatei.MenuItems.IndexOf(menuItemSep3);
                KonfigDB connKonfigDB = new KonfigDB("K0000204");
                StringCollection oRecentFiles = connKonfigDB.GetRecentFiles();
                if (oRecentFiles != null)
                {
                    string strFile = oRecentFiles[iPos - 1];
                    if (File.Exists(strFile))
                    {
                        Open(strFile);
                    }
                    else
                    {
                        Messages.ShowErrorMessage(6, strFile);
                        WriteLogLine("FrmMain_menuItemRecentFiles: Die Datei existiert nicht und kann deshalb nicht geöffnet werden");
                    }
                }
            }
        }

        private void menuItemDateiNeu_Click(object sender, EventArgs e)
        {
            NewTree();
        }

        /// <summary>
        /// Two if-chains follow each other; the buttons are distinct objects, so at most one branch
        /// runs per click.
        /// </summary>
        private void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            if (e.Button == tbBtnNeu)
            {
                NewTree();
            }
            else if (e.Button == tbBtnOeffnen)
            {
                Open(string.Empty);
            }
            else if (e.Button == tbBtnSpeichern)
            {
                Save(false);
            }
            else if (e.Button == tbBtnSpeichernUnter)
            {
                Save(true);
            }
            else if (e.Button == tbBtnPrint)
            {
                Print();
            }
            if (e.Button == tbBtnKopieren)
            {
                CopyTreeNode();
            }
            else if (e.Button == tbBtnAusschneiden)
            {
                CutTreeNode();
            }
            else if (e.Button == tbBtnEinfuegen)
            {
                PasteTreeNode();
            }
            else if (e.Button == tbBtnLoeschen)
            {
                DeleteTreeNode();
            }
            else if (e.Button == tbBtnDokumentEinfuegen)
            {
                InsertDocument();
            }
            else if (e.Button == tbBtnOrdnerEinfuegen)
            {
                InsertFolder();
            }
            else if (e.Button == tbBtnHoeherstufen)
            {
                Hoeherstufen();
            }
            else if (e.Button == tbBtnTieferstufen)
            {
                Tieferstufen();
            }
            else if (e.Button == tbBtnNachObenVerschieben)
            {
                Aufwaerts();
            }
            else if (e.Button == tbBtnNachUntenVerschieben)
            {
                Abwaerts();
            }
            else if (e.Button == tbBtnVorschauRechts)
            {
                SetLayout(Layouts.Rechts);
            }
            else if (e.Button == tbBtnVorschauUnten)
            {
                SetLayout(Layouts.Unten);
            }
            else if (e.Button == tbBtnIndex)
            {
                Index();
            }
            else if (e.Button == tbBtnStruktur)
            {
                Struktur();
            }
            else if (e.Button == tbBtnDokumentBearbeiten)
            {
                Bearbeiten();
            }
        }

        private void menuItemUnterordner_Click(object sender, EventArgs e)
        {
            // Toggles whether a selected folder lists documents of all subfolders;
            // timerListControl_Tick reads this check mark.
            menuItemUnterordner.Checked = !menuItemUnterordner.Checked;
        }

        private void browsingControlBearbeiten_Click(object sender, EventArgs e)
        {
            Bearbeiten();
        }

        private void browsingControlStruktur_Click(object sender, EventArgs e)
        {
            Struktur();
        }

        private void browsingControlIndex_Click(object sender, EventArgs e)
        {
            Index();
        }

        /// <summary>
        /// Grid drag: collects the tree nodes behind the selected rows from the hidden
        /// DocumentNodeReference column. Without any node the drag runs with effect None.
        /// </summary>
        private void browsingControl_ItemDrag(object sender, CancelEventArgs e)
        {
            var items = new Collection<DocumentNode>();

            foreach (GridRow selectedRow in browsingControl.Selection.Rows)
            {
                var node = selectedRow.GetCellValue(browsingControl.GetColumn(0, "DocumentNodeReference")) as DocumentNode;
                if (node != null)
                {
                    items.Add(node);
                }
            }

            var dragData = new DataObject();
            dragData.SetData(typeof(Collection<DocumentNode>), items);
            _ctrlDragSource = this;
            if (items.Any())
            {
                DoDragDrop(dragData, DragDropEffects.Copy | DragDropEffects.Move);
            }
            else
            {
                DoDragDrop(dragData, DragDropEffects.None);
            }
            _ctrlDragSource = null;
        }

        private void browsingControl_DragOver(object sender, DragEventArgs e)
        {
            if (treeView.SelectedNode == null || e.Data == null)
            {
                return;
            }

            // Dropping onto the grid targets the folder the grid is showing: the selected folder,
            // or the parent folder of a selected document.
            FolderNode tn = treeView.SelectedNode as FolderNode ?? (FolderNode)treeView.SelectedNode.Parent;

            if (_ctrlDragSource == this)
            {
                if (e.Data.GetDataPresent(typeof(FolderNode)))
                {
                    var fn = (FolderNode)e.Data.GetData(typeof(FolderNode));
                    if (Contains(fn, tn) || fn.Equals(tn))
                    {
                        e.Effect = DragDropEffects.None;
                    }
                    else
                    {
                        e.Effect = DragDropEffects.Move;
                    }
                }
                else if (e.Data.GetDataPresent(typeof(DocumentNode)))
                {
                    e.Effect = DragDropEffects.Move;
                }
                else if (e.Data.GetDataPresent(typeof(Collection<DocumentNode>)))
                {
                    e.Effect = DragDropEffects.Move;
                }
            }
            else
            {
                if (e.Data.GetDataPresent(DataFormats.Html))
                {
                    var docsUrl = e.Data.GetData(DataFormats.Html) as string;
                    // Same rules as the tree: external HTML data is refused unless it contains
                    // both "guid=" and "document".
                    if (docsUrl != null && (!docsUrl.Contains("guid=") || !docsUrl.Contains("document")))
                    {
                        e.Effect = DragDropEffects.None;
                    }
                    else
                    {
                        e.Effect = DragDropEffects.Copy;
                    }
                }
                else if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    e.Effect = DragDropEffects.Link;
                }
            }
        }

        private void browsingControl_DragDrop(object sender, DragEventArgs e)
        {
            if (treeView.SelectedNode == null || e.Data == null)
            {
                return;
            }

            // Same target as in browsingControl_DragOver; with a null target the folder and
            // document moves below do nothing.
            FolderNode tn = treeView.SelectedNode as FolderNode ?? (FolderNode)treeView.SelectedNode.Parent;

            if (_ctrlDragSource == this)
            {
                if (e.Data.GetDataPresent(typeof(FolderNode)))
                {
                    var fn = (FolderNode)e.Data.GetData(typeof(FolderNode));
                    if (tn != null)
                    {
                        if (IsUniqueFolder(tn.Nodes, fn.Text))
                        {
                            fn.Remove();
                            tn.Nodes.Insert(0, fn);
                            _bSomethingChanged = true;
                        }
                        else
                        {
                            Messages.ShowErrorMessage(12, fn.Text);
                            WriteLogLine("FrmMain_treeView_DragDrop: Ein Strukturordner mit der Bezeichnung exisitiert bereits");
                        }
                    }
                    treeView.SelectedNode = fn;
                }
                else if (e.Data.GetDataPresent(typeof(DocumentNode)))
                {
                    var dn = (DocumentNode)e.Data.GetData(typeof(DocumentNode));
                    MoveDocumentNodeInsideTreeView(tn, dn);
                    treeView.SelectedNode = dn;
                }
                else if (e.Data.GetDataPresent(typeof(Collection<DocumentNode>)))
                {
                    var docNodesColl = (Collection<DocumentNode>)e.Data.GetData(typeof(Collection<DocumentNode>));

                    // Reverse loop keeps the selection order, as in treeView_DragDrop.
                    for (int i = docNodesColl.Count - 1; i >= 0; i--)
                    {
                        var dn = docNodesColl[i];
                        MoveDocumentNodeInsideTreeView(tn, dn);
                    }

                    if (docNodesColl.Any())
                    {
                        treeView.SelectedNode = docNodesColl.First();
                    }
                }
            }
            else if (e.Data.GetDataPresent(DataFormats.Html))
            {
                var docsUrl = e.Data.GetData(DataFormats.Html) as string;
                if (docsUrl != null && docsUrl.Contains("guid=") && docsUrl.Contains("document"))
                {
                    _bSomethingChanged = InsertDocumentFromTorderelApplication(docsUrl, tn) || _bSomethingChanged;
                }
            }
            else if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                var strFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
                InsertDocumentsFromNativeClient(strFiles, tn);
            }

            UpdateListControl();
            UpdatePreview();
        }

        private void menuItemOeffnen_Click(object sender, EventArgs e)
        {
            Open(string.Empty);
        }

        private void menuItemSpeichern_Click(object sender, EventArgs e)
        {
            Save(false);
        }

        private void menuItemSpeichernUnter_Click(object sender, EventArgs e)
        {
            Save(true);
        }

        private void menuItemEinfuegenDokument_Click(object sender, EventArgs e)
        {
            InsertDocument();
        }

        private void menuOrdner_Click(object sender, EventArgs e)
        {
            InsertFolder();
        }

        private void contextMenuItemUmbenennen_Click(object sender, EventArgs e)
        {
            RenameTreeNode();
        }

        private void contextMenuItemBearbeiten_Click(object sender, EventArgs e)
        {
            Bearbeiten();
        }

        private void contextMenuItemIndex_Click(object sender, EventArgs e)
        {
            Index();
        }

        private void contextMenuItemStruktur_Click(object sender, EventArgs e)
        {
            Struktur();
        }

        /// <summary>
        /// Connector hook before the tree file is read; failures are only logged and the open
        /// continues.
        /// </summary>
        private void BeforeOpen(BinderDocument binderDocument)
        {
            string strProgIdConnector = SettingsVorgangsmappe.GetSourceComponent(binderDocument.FileExt);
            try
            {
                Type tp = ProgIdActivator.GetTypeFromProgID(strProgIdConnector, true);
                Object objDllEx = Activator.CreateInstance(tp);
                tp.InvokeMember("BeforeOpen",
                  BindingFlags.InvokeMethod, null, objDllEx, new object[] { binderDocument });
            }
            catch (Exception ex)
            {
                if (logFile != null)
                {
                    logFile.WriteLine(" -> Fehler in BeforeOpen");
                    logFile.WriteLine("\t\tUrsache={0}", ex.Message);
                    logFile.WriteLine("\t\t_binderDocument.FileExt={0}", _binderDocument.FileExt);
                    logFile.WriteLine("\t\tstrProgIdConnector={0}", strProgIdConnector);
                }
            }
        }

        /// <summary>
        /// Asks the connector to store the saved file; any exception counts as Failure.
        /// </summary>
        private AfterSaveResult AfterSave(BinderDocument binderDocument, bool bSaveAs)
        {
            string strProgIdConnector = SettingsVorgangsmappe.GetSourceComponent(binderDocument.FileExt);
            try
            {
                Type tp = ProgIdActivator.GetTypeFromProgID(strProgIdConnector, true);
                Object objDllEx = Activator.CreateInstance(tp);
                return
                    (AfterSaveResult)tp.InvokeMember("AfterSave", BindingFlags.InvokeMethod, null, objDllEx,
                        new object[] { binderDocument, bSaveAs });
            }
            catch (Exception ex)
            {
                if (logFile != null)
                {
                    logFile.WriteLine(" -> Fehler in AfterSave");
                    logFile.WriteLine("\t\tUrsache={0}", ex.Message);
                    logFile.WriteLine("\t\t_binderDocument.FileExt={0}", _binderDocument.FileExt);
                    logFile.WriteLine("\t\tstrProgIdConnector={0}", strProgIdConnector);
                }
            }

            return AfterSaveResult.Failure;
        }

        /// <summary>
        /// Connector hook after a binder was closed; failures are only logged.
        /// </summary>
        private void AfterClose(BinderDocument binderDocument)
        {
            string strProgIdConnector = SettingsVorgangsmappe.GetSourceComponent(binderDocument.FileExt);
            try
            {
                Type tp = ProgIdActivator.GetTypeFromProgID(strProgIdConnector, true);
                Object objDllEx = Activator.CreateInstance(tp);
                tp.InvokeMember("AfterClose",
                  BindingFlags.InvokeMethod, null, objDllEx, new object[] { binderDocument });
            }
            catch (Exception ex)
            {
                if (logFile != null)
                {
                    logFile.WriteLine(" -> Fehler in AfterClose");
                    logFile.WriteLine("\t\tUrsache={0}", ex.Message);
                    logFile.WriteLine("\t\t_binderDocument.FileExt={0}", _binderDocument.FileExt);
                    logFile.WriteLine("\t\tstrProgIdConnector={0}", strProgIdConnector);
                }
            }
        }

        private void treeView_DoubleClick(object sender, EventArgs e)
        {
            Bearbeiten();
        }

        /// <summary>
        /// Edits the document in the active context; a selected folder or an empty grid gives an
        /// empty URL and nothing happens.
        /// </summary>
        private void Bearbeiten()
        {
            string strDocsUrl = string.Empty;
            strDocsUrl = GetDocUrlFromActiveContext();
            if (strDocsUrl != string.Empty)
            {
                EditDocument(strDocsUrl);
            }
        }

        /// <summary>
        /// Hands the document to the connector's Edit; failures are only logged.
        /// </summary>
        private void EditDocument(string strDocsUrl)
        {
            string strProgIdConnector = SettingsVorgangsmappe.GetSourceComponent(_binderDocument.FileExt);
            try
            {
                Type tp = ProgIdActivator.GetTypeFromProgID(strProgIdConnector, true);
                Object objDllEx = Activator.CreateInstance(tp);
                tp.InvokeMember("Edit",
                  BindingFlags.InvokeMethod, null, objDllEx, new object[] { strDocsUrl });
            }
            catch (Exception ex)
            {
                if (logFile != null)
                {
                    logFile.WriteLine(" -> Fehler in EditDocument");
                    logFile.WriteLine("\t\tUrsache={0}", ex.Message);
                    logFile.WriteLine("\t\t_binderDocument.FileExt={0}", _binderDocument.FileExt);
                    logFile.WriteLine("\t\tstrProgIdConnector={0}", strProgIdConnector);
                }
            }
        }

        /// <summary>
        /// Focus decides the source: with the tree focused only a selected document counts,
        /// otherwise the first selected grid row. A tree folder gives an empty string.
        /// </summary>
        private string GetDocUrlFromActiveContext()
        {
            string strDocsUrl = string.Empty;
            if (treeView.Focused)
            {
                DocumentNode documentNode = treeView.SelectedNode as DocumentNode;
                if (documentNode != null)
                {
                    strDocsUrl = documentNode.DocsUrl;
                }
            }
            else
            {
                strDocsUrl = GetSelectedDocsUrl();
            }
            return strDocsUrl;
        }

        private void menuItemPrint_Click(object sender, EventArgs e)
        {
            Print();
        }

        private void menuItemInfo_Click(object sender, EventArgs e)
        {
            FrmInfo frm = new FrmInfo();
            frm.ShowDialog();
        }

        private void menuItemDokumentBearbeiten_Click(object sender, EventArgs e)
        {
            Bearbeiten();
        }

        private void menuItemIndex_Click(object sender, EventArgs e)
        {
            Index();
        }

        private void menuItemStruktur_Click(object sender, EventArgs e)
        {
            Struktur();
        }

        private void menuItemOptionen_Click(object sender, EventArgs e)
        {
            Options();
        }

        /// <summary>
        /// Rebuilds the grid for the selected node once the debounce has run out: a folder lists
        /// its direct documents, or with "Unterordner durchsuchen" all nested ones; a document
        /// lists itself. The title label shows the node text.
        /// </summary>
        private void timerListControl_Tick(object sender, EventArgs e)
        {
            timerListControl.Stop();
            TreeNode currentNode = treeView.SelectedNode;
            if (currentNode != null)
            {
                if (dt == null)
                {
                    return;
                }
                dt.Clear();
                string strTitle = currentNode.Text;
                using (Graphics g = Graphics.FromHwnd(txtTitle.Handle))
                {
                    // Drops trailing characters until the text fits: a text measuring 620 px in a 500
                    // px label is shortened one character at a time until it measures 500 px or less.
                    while (g.MeasureString(strTitle, txtTitle.Font).Width > txtTitle.Width)
                    {
                        strTitle = strTitle.Remove(strTitle.Length - 1, 1);
                    }
                }
                txtTitle.Text = strTitle;
                DocumentStatus nodeStatus = DocumentStatus.Accessible;
                if (currentNode is FolderNode)
                {
                    if (!menuItemUnterordner.Checked)
                    {
                        foreach (TreeNode tn in currentNode.Nodes)
                        {
                            if (tn is DocumentNode)
                            {
                                AddDocumentToDataTable(tn as DocumentNode, dt, out nodeStatus);
                                if (SettingsVorgangsmappe.TreeIconsEnabled())
                                {
                                    SetStatusIconOnNode(tn, nodeStatus);
                                }
                            }
                        }
                    }
                    else
                    {
                        GetAllDocuments(currentNode, dt);
                    }
                }
                else
                {
                    AddDocumentToDataTable(currentNode as DocumentNode, dt, out nodeStatus);
                    if (SettingsVorgangsmappe.TreeIconsEnabled())
                    {
                        SetStatusIconOnNode(currentNode, nodeStatus);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the preview for the active document once the debounce has run out; the same
        /// DocsUrl is not loaded twice in a row. A tree holding only its empty root clears the
        /// viewer.
        /// </summary>
        private void timerPreview_Tick(object sender, EventArgs e)
        {
            string strFilename = string.Empty;
            try
            {
                timerPreview.Stop();
                if (treeView.Focused)
                {
                    DocumentNode dn = treeView.SelectedNode as DocumentNode;
                    if (dn != null && dn.DocsUrl != _strDocsUrl)
                    {
                        _strDocsUrl = dn.DocsUrl;
                        strFilename = GetFilename(((DocumentNode)treeView.SelectedNode).DocsUrl, true);
                        if (strFilename != string.Empty)
                        {
                            ShowFile(strFilename);
                        }
                        else
                        {
                            // An empty file name for a tree document ends in the catch below,
                            // which shows error 5.
                            throw new FileNotFoundException();
                        }
                        // Returning after showing a file skips the clearing of the viewer below.
                        return;
                    }
                }
                else
                {
                    var docsUrl = GetSelectedDocsUrl();
                    // From the grid an empty or null URL is skipped; the file name is not checked
                    // before ShowFile.
                    if (!String.IsNullOrEmpty(docsUrl) && docsUrl != _strDocsUrl)
                    {
                        _strDocsUrl = docsUrl;
                        strFilename = GetFilename(docsUrl, true);
                        ShowFile(strFilename);
                        return;
                    }
                }

                // Only an empty binder (single root without children) clears the active viewer;
                // selecting a folder otherwise keeps the last document visible.
                if (treeView.Nodes.Count == 1 && treeView.Nodes[0].Nodes.Count == 0)
                {
                    if (menuItemVollbild.Checked)
                    {
                        if (_frmPreview.DocUserControl != null && _frmPreview.DocUserControl.Documents != null)
                        {
                            if (_frmPreview.DocUserControl.Documents.Count > 0)
                            {
                                _frmPreview.DocUserControl.Documents.Clear();
                                _frmPreview.DocUserControl.ActiveDocument = null;
                            }
                        }
                    }
                    else
                    {
                        if (documentViewer != null && documentViewer.Documents != null)
                        {
                            if (documentViewer.Documents.Count > 0)
                            {
                                documentViewer.Documents.Clear();
                                documentViewer.ActiveDocument = null;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                timerPreview.Stop();
                Messages.ShowErrorMessage(5);
                if (logFile != null)
                {
                    logFile.WriteLine(" -> Fehler in timer_tick:");
                    logFile.WriteLine("Ursache={0}", ex.Message);
                    logFile.WriteLine("strFilename={0}", strFilename);
                    // Logs the selected node for diagnosis; the message has already been shown.
                    logFile.WriteLine("node.text={0}", treeView.SelectedNode.Text);
                    if (treeView.SelectedNode is DocumentNode)
                    {
                        logFile.WriteLine("node.docsurl={0}", ((DocumentNode)treeView.SelectedNode).DocsUrl);
                    }
                }
            }
        }

        private void menuItemArbeitsunterlage_Click(object sender, EventArgs e)
        {
            KonfigDB connKonfigDB = new KonfigDB("K0000204");
            // The file is checked again on click, as the constructor only hid the entry when the
            // file was missing at startup.
            if (File.Exists(connKonfigDB.ProgPath + "\\Vorgangsmappe.pdf"))
            {
                System.Diagnostics.Process.Start(connKonfigDB.ProgPath + "\\Vorgangsmappe.pdf");
            }
        }

        private void contextMenuItemOrdnerEinfuegen_Click(object sender, EventArgs e)
        {
            InsertFolder();
        }

        private void contextMenuItemDokumentEinfuegen_Click(object sender, EventArgs e)
        {
            InsertDocument();
        }

        private void treeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // e.Label is null when the edit was cancelled or unchanged. A folder renamed to the
            // name of a sibling folder is refused with error 12 and editing restarts; documents
            // and the root are not checked.
            if ((e.Label != null) && (e.Node.Parent != null) && e.Node is FolderNode && !IsUniqueFolder(e.Node.Parent.Nodes, e.Label))
            {
                e.CancelEdit = true;
                Messages.ShowErrorMessage(12, e.Label);
                WriteLogLine("FrmMain_treeView_AfterLabelEdit: Ein Strukturordner mit der Bezeichnung existiert bereits");
                e.Node.BeginEdit();
                return;
            }
            if (e.Label != null)
            {
                _bSomethingChanged = true;
            }
            UpdateListControl();
            // Restores the Edit menu shortcuts that treeView_BeforeLabelEdit removed.
            menuItemLoeschen.Shortcut = Shortcut.Del;
            menuItemKopieren.Shortcut = Shortcut.CtrlC;
            menuItemAusschneiden.Shortcut = Shortcut.CtrlX;
            menuItemBearbeitenEinfuegen.Shortcut = Shortcut.CtrlV;
        }

        private void treeView_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Removes the shortcuts while a label is edited so Del and Ctrl+C, X and V act on the
            // text box rather than on the nodes.
            menuItemLoeschen.Shortcut = Shortcut.None;
            menuItemKopieren.Shortcut = Shortcut.None;
            menuItemAusschneiden.Shortcut = Shortcut.None;
            menuItemBearbeitenEinfuegen.Shortcut = Shortcut.None;
        }

        private void contextMenu_Popup(object sender, EventArgs e)
        {
            // Refreshes the enabled state just before the context menu opens, since focus or
            // selection may have changed.
            UpdateMenuItems();
        }

        private void treeView_Click(object sender, EventArgs e)
        {
            UpdateMenuItems();
        }

        private void menuItemAktualisieren_Click(object sender, EventArgs e)
        {
            // Restarts both debounces; the preview still skips a document already shown.
            UpdateListControl();
            UpdatePreview();
        }

        private void menuItemHilfethemen_Click(object sender, EventArgs e)
        {
            // Opens the help file at the topic with this key.
            ShowHelp(41000);
        }

        private void cbGruppieransicht_Checked(object sender, EventArgs e)
        {
            // The checkbox is the source for the group-by setting; the menu entry below only
            // toggles it.
            ChangeStateOfShowingGruppierFeld();
        }

        private void menuItemGruppieransicht_Clicked(object sender, EventArgs e)
        {
            // Toggling the checkbox raises CheckedChanged, which updates menu check and grid.
            cbGruppierFeld.Checked = !cbGruppierFeld.Checked;
        }

        private void BrowsingControlOnStyleChanged(object sender, EventArgs eventArgs)
        {
            ShowGroupboxOnControls();
        }

        private void ShowGroupboxOnControls()
        {
            // The grid can switch its group-by box itself; the new state is mirrored into checkbox
            // and menu. Setting the checkbox calls ChangeStateOfShowingGruppierFeld, which writes
            // the same values again, so there is no loop.
            if(browsingControl.GroupByBoxVisible!=cbGruppierFeld.Checked)
            {
                cbGruppierFeld.Checked = browsingControl.GroupByBoxVisible;
                menuItemGruppieransicht.Checked = browsingControl.GroupByBoxVisible;
            }
        }

        private void BrowsingControlOnGridMouseUp(object sender, MouseEventArgs mouseEventArgs)
        {
            // Puts the row context menu back after a right button release, or after any release
            // while it is missing.
            if (mouseEventArgs.Button == MouseButtons.Right || browsingControl.ContextMenu == null)
            {
                browsingControl.ContextMenu = browsingControlContextMenu;
            }
            ShowGroupboxOnControls();
        }

        private void browsingControl_GridColumnHeaderClicked(object sender, GridColumnHeaderEventArgs e)
        {
            // Removes the row context menu after a header click; the next mouse release in the
            // grid restores it.
            browsingControl.ContextMenu = null;
        }

        #endregion

        #region "Hilfe"

        private void OnHelpRequested(object sender, HelpEventArgs hlpevent)
        {
            ShowHelp(41000);
        }

        /// <summary>
        /// Opens the help file from the configuration path at the given key; failures are only
        /// logged.
        /// </summary>
        private void ShowHelp(int key)
        {
            try
            {
                KonfigDB connKonfigDB = new KonfigDB("K0000204");
                String helpPath = connKonfigDB.ConfigPath + "\\VorgangsmappeDEU.chm";
                Help.Show(Handle, helpPath, key);
            }
            catch
            {
                WriteLogLine("FrmMain_menuItemHilfethemen_Click: Die Hilfedatei konnte nicht geladen werden");
            }
        }

        /// <summary>
        /// Deletes *.log files in the log folder whose last write is more than 14 days ago: a file
        /// written 15 days ago goes, one written 13 days ago stays. Files that cannot be deleted
        /// are skipped without a message.
        /// </summary>
        private void CleanUpLogFolder()
        {
            KonfigDB connKonfigDB = new KonfigDB("K0000204");
            //LogFiles cleanup
            var rootPath = connKonfigDB.LogPath;

            var olderThan14Days = DateTime.Now.AddDays(-14);

            var allOldFiles = new DirectoryInfo(rootPath).GetFiles("*.log").Where(file => file.LastWriteTime < olderThan14Days);
            foreach (var file in allOldFiles)
            {
                try
                {
                    File.Delete(file.FullName);
                }
                catch
                {

                }
            }
        }

        #region Help methods

        /// <summary>
        /// Determines whether the "targetNode" is contained in the draggedNode's collection (if the targetNode is contained in the descendants hierachy of the draggedNode)
        /// </summary>
        /// <param name="draggedNode">The dragged node.</param>
        /// <param name="targetNode">The target node.</param>
        /// <returns>
        ///     <c>true</c> if [contains] [the specified dragged node]; otherwise, <c>false</c>.
        /// </returns>
        private bool Contains(FolderNode draggedNode, TreeNode targetNode)
        {
            // Walks up from the target through its ancestors; true when the dragged folder is one
            // of them. The target itself is not compared, so callers also check Equals. Example:
            // dragging A onto A/B/C reaches B, then A, and returns true.
            TreeNode parent = targetNode;
            while (parent != null)
            {
                parent = parent.Parent;
                if (parent == draggedNode)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Moves the document node inside the tree view.
        /// </summary>
        /// <param name="targetNode">The target node.</param>
        /// <param name="dragNode">The drag node.</param>
        private void MoveDocumentNodeInsideTreeView(TreeNode targetNode, DocumentNode dragNode)
        {
            // The node is removed before inserting because a node can belong to only one
            // collection. Computing the index after the removal keeps it right when the dragged
            // node came before the target in the same folder.
            if (targetNode is FolderNode)
            {
                dragNode.Remove();
                targetNode.Nodes.Insert(0, dragNode);
                _bSomethingChanged = true;
            }
            else if (targetNode is DocumentNode)
            {
                dragNode.Remove();
                targetNode.Parent.Nodes.Insert(targetNode.Parent.Nodes.IndexOf(targetNode) + 1, dragNode);
                _bSomethingChanged = true;
            }
        }

        /// <summary>
        /// Returns the document node of the first selected row in the list
        /// </summary>
        /// <returns></returns>
        private DocumentNode GetFirstSelectedDocumentNode()
        {
            // Returns the tree node behind the first selected grid row, or null when no row is
            // selected.
            var selectedRow = browsingControl.Selection.Rows.FirstOrDefault();

            if (selectedRow != null)
            {
                return selectedRow.GetCellValue(browsingControl.GetColumn(0, "DocumentNodeReference")) as DocumentNode;
            }
            return null;
        }
        #endregion
        #endregion
    }
}
