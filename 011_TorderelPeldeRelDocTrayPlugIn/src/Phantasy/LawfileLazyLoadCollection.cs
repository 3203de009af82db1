/*
 * Keeps a bindable list of case-file entries for one file state, filled either all at once by
 * LoadFullList or one entry at a time by LoadSingleValue while no full load has happened yet. The
 * lazyLoad flag links the two paths. After a full load it is false, so single loads are refused
 * and IsLoaded reports true. ReloadFullList and SetLawfileState set it back to true before loading
 * again. singleValuesLoadedHash records files added singly so repeated requests do not add
 * duplicates, and each full load empties it.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using System.Diagnostics.CodeAnalysis;

namespace Torderel.PeldeRel.DocTrayPlugIn.Phantasy
{
    /// <summary>
    /// Lazy-Load-BindingList zur Anzeige von Akten mit einem bestimmten Status
    /// </summary>
    public sealed class LawfileLazyLoadCollection<T> : LazyLoadCollection<T> where T : class, IBrowseLawfile
    {
        #region Private Felder

        /// <summary>
        /// Source of both the state-filtered full list and single entries; assigned once in the
        /// constructor.
        /// </summary>
        private readonly IPhantasyDataAccess phantasyDataAccess;
        /// <summary>
        /// File state passed to ReadAllLawfiles; starts as Active and changes only through
        /// SetLawfileState.
        /// </summary>
        private LawfileState state;
        /// <summary>
        /// True until a full load completes; while true, single entries may still be added on
        /// demand.
        /// </summary>
        private bool lazyLoad = true;
        /// <summary>
        /// Keys are the IDs of entries added by LoadSingleValue; the values are placeholders, only
        /// key presence is checked.
        /// </summary>
        private readonly System.Collections.Hashtable singleValuesLoadedHash = new System.Collections.Hashtable();

        #endregion Private Felder

        #region Konstruktoren

        /// <summary>
        /// Initialisiert eine neue Instanz der LawfileLazyLoadCollection-Klasse.
        /// </summary>
        /// <param name="phantasyDataAccess">IPhantasyDataAccess-Objekt</param>
        public LawfileLazyLoadCollection(IPhantasyDataAccess phantasyDataAccess)
        {
            this.phantasyDataAccess = phantasyDataAccess;
            state = LawfileState.Active;
        }

        #endregion Konstruktoren

        #region Allgemeine Methoden

        /// <summary>
        /// Lädt die gesamte Liste vollständig in die Collection.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override void LoadFullList()
        {
            // Liste wurde evtl. bereits geladen
            if (!lazyLoad)
            {
                return;
            }

            // Notifications are off while the list is cleared and refilled, so bound controls get
            // one reset at the end instead of one event per entry.
            RaiseListChangedEvents = false;

            // These markers belong to entries that Clear removes below, so they are dropped
            // together.
            singleValuesLoadedHash.Clear();

            // Listeneintraege ueber den Datenzugriff holen
            var activeLawfiles = phantasyDataAccess.ReadAllLawfiles(true, this.state);

            // List zuruecksetzen
            Clear();

            // Liste mit Akten fuellen
            foreach (IBrowseLawfile lawfileLight in activeLawfiles)
            {
                // Every returned entry must be of the element type T; the cast throws otherwise.
                var lawfile = (T)lawfileLight;
                Add(lawfile);
            }

            // Lazy-Loading war erfolgreich durchgeführt worden und
            // deshalb muss nicht noch einmal alle Listeneintraege geladen werden
            lazyLoad = false;

            // Switched back on before ResetBindings so that the reset notification reaches bound
            // controls.
            RaiseListChangedEvents = true;

            // Evtl. neue Bindings (Label, ComboBox etc.) auslesen
            // das ist notwendig, wenn das Binding vor dem Listenaufbau aus dem DataSource ausgelesen wurde.
            // Es wurde zu diesem Zeitpunkt dementsprechend null zurueckgegeben und das Binding wurde
            // nicht instantiiert. Durch das Reset wird dies anschliessend nachgeholt, sodass das
            // Binding der Oberflaeche rechtzeitig erstellt wird.
            try
            {
                ResetBindings();
            }
            catch (Exception) { } // kann bei inaktiven Bindings zu Fehler führen
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override void LoadFullListAsync()
        {
            // An exception left on the thread-pool thread would end the process, so a failed load is
            // traced instead and lazyLoad stays true for a later load.
            System.Threading.ThreadPool.QueueUserWorkItem(unused =>
            {
                try
                {
                    LoadFullList();
                }
                catch (Exception exception)
                {
                    Torderel.Framework.Diagnostics.Tracer.Error(typeof(LawfileLazyLoadCollection<T>).Namespace, exception, "LoadFullListAsync");
                }
            });
        }

        /// <summary>
        /// Setzt den Ladezustand zurück und lädt die gesamte Liste neu.
        /// </summary>
        public override void ReloadFullList()
        {
            // Setting the flag gets LoadFullList past its early return, so the list is read again.
            lazyLoad = true;
            LoadFullList();
        }

        /// <summary>
        /// Lädt eine einzelne Akte aus dem Datenzugriff nach.
        /// </summary>
        public override bool LoadSingleValue(object valueMember)
        {
            return LoadSingleValue(valueMember, false);
        }

        /// <summary>
        /// Lädt eine einzelne Akte aus dem Datenzugriff nach.
        /// </summary>
        /// <param name="withConditions">Bedingungen beachten?</param>
        /// <param name="valueMember">Presentation-Objekt mit der ausgewählten Akte</param>
        public override bool LoadSingleValue(object valueMember, bool withConditions)
        {
            // Lazy Loading ist abgeschlossen oder keine Nummer uebergeben worden
            if (valueMember == null || !lazyLoad)
            {
                return false;
            }

            // Only an IIndexMaskPresentation carries the selected file number; any other object
            // yields false.
            var indexMaskPresentation = valueMember as IIndexMaskPresentation;

            if (indexMaskPresentation == null ||
                String.IsNullOrEmpty(indexMaskPresentation.SelectedLawfile) ||
                singleValuesLoadedHash.ContainsKey(indexMaskPresentation.SelectedLawfile))
            {
                return false;
            }

            // Datensatz von der DB lesen
            IBrowseLawfile singleLawfile = phantasyDataAccess.ReadSingleLawfile(indexMaskPresentation.SelectedLawfile);
            if (singleLawfile == null)
            {
                return false;
            }

            // Marks the file so a second request for it returns false instead of adding it again.
            singleValuesLoadedHash.Add(singleLawfile.ID, new object());
            Add((T)singleLawfile);

            return true;
        }

        /// <summary>
        /// Gibt an, ob die Collection geladen ist.
        /// </summary>
        public override bool IsLoaded
        {
            get
            {
                // Loaded means a full load has run; entries added singly do not count.
                return !lazyLoad;
            }
        }

        /// <summary>
        /// Changing the state reloads the whole list with the new filter at once; passing the
        /// current state returns without reading anything.
        /// </summary>
        public void SetLawfileState(LawfileState newState)
        {
            if (newState == state)
            {
                return;
            }

            state = newState;
            lazyLoad = true;
            LoadFullList();
        }

        #endregion
    }
}
