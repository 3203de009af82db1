/*
 * Wraps a late-bound result cursor over archive documents and records every operation through
 * DmsRecorder scopes. Navigation methods move a current position that Document and GetIndexLine
 * then read, so a loop calls First, reads the current document, then calls Next while it returns
 * true. Import and export methods pass file names and options through unchanged, and most calls
 * store their COM result on the scope before returning it. After Close the wrapper still exists,
 * but further calls are expected to fail.
 */
using System;
using System.Globalization;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;
using Torderel.PeldeRel.Shared.Saperion.Interfaces;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    /// <summary>
	///     A <see cref="Cursor" /> object is a temporary list of results created by searching the database.
	///     <para>
	///         You can navigate through the objects and use them to execute actions. To display the results
	///     list a command should be added to a file that will then be sent to ObserVer.
	///     </para>
	/// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage(
        "Microsoft.Design",
        "CA1063:ImplementIDisposableCorrectly",
        Justification = "we require both: IDisposable in typed-interface and on base-class")]
    public class Cursor : LateBoundComObject, ICursor
    {
        /// <summary>
		///     Constructor
		/// </summary>
		/// <param name="o">LateBoundComObject as instance of this one</param>
        public Cursor(object o)
            : base(o)
        {
        }

        // --- methods ---

        /// <summary>
        ///     Execute some automatic bulk import to a database
        /// </summary>
        /// <param name="csfFilename">Configuration file</param>
        /// <param name="loaderFilename">Loader file</param>
        /// <param name="threads">Count of threads</param>
        /// <param name="memory">Memory to use</param>
        public void BulkImport(string csfFilename, string loaderFilename, int threads, int memory)
        {
            // The format string logs all four arguments, for example a.csf,b.loa,4,512. The scope
            // is disposed even if Invoke throws.
            using (DmsRecorder.RecordScope(Reasons.Informational, SaperionCursorModule.BulkImport, "{0},{1},{2},{3}", csfFilename, loaderFilename, threads, memory))
            {
                Invoke("BulkImport", csfFilename, loaderFilename, threads, memory);
            }
        }

        /// <summary>
        ///     Import data of a DDC file via script
        /// </summary>
        /// <param name="loaderFilename">Loader file (*.LOA)</param>
        /// <returns>success of the import.</returns>
        public int ImportEx(string loaderFilename)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Informational, SaperionCursorModule.ImportEx, loaderFilename))
            {
                // The unboxing cast requires a boxed int from COM; any other type throws
                // InvalidCastException before anything is recorded.
                var result = (int)Invoke("ImportEx", loaderFilename);
                // The value is handed to the scope before the return, so the scope carries the
                // result when the block ends.
                scope.SetScopeReturnValue(result);
                return result;
            }
        }

        /// <summary>
        ///     Exports the cursor to a external cursor file.
        /// </summary>
        /// <param name="csfFilename">Cursor file name (*.CSF)</param>
        /// <returns>true on success, false else</returns>
        public bool Export(string csfFilename)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Informational, SaperionCursorModule.Export, csfFilename))
            {
                // A non-bool result throws InvalidCastException, which leaves the scope without a
                // return value.
                var result = (bool)Invoke("Export", csfFilename);
                scope.SetScopeReturnValue(result);
                return result;
            }
        }

        /// <summary>
        ///     Exports the cursor to a external cursor file.
        /// </summary>
        /// <param name="csfFilename">Cursor file name (*.CSF)</param>
        /// <param name="mode">1= Normal, 2= Indexes only</param>
        /// <returns>true on success, false else</returns>
        public bool Export(string csfFilename, int mode)
        {
            // Logs as file,mode, for example out.csf,2, so the two Export overloads can be told
            // apart in the recorder output.
            using (var scope = DmsRecorder.RecordScope(Reasons.Informational, SaperionCursorModule.Export, "{0},{1}", csfFilename, mode))
            {
                // The mode is passed through unchecked, so values other than the two documented
                // ones reach the COM call as given.
                var result = (bool)Invoke("Export", csfFilename, mode);
                scope.SetScopeReturnValue(result);
                return result;
            }
        }

        /// <summary>
        ///     Return how many documents are inside the cursor.
        /// </summary>
        public int Count
        {
            get
            {
                // Each read of Count is a separate recorded COM call, so a loop testing i < Count
                // re-reads it on every pass. Cache it in a local when looping.
                using (var scope = DmsRecorder.RecordScope(Reasons.Informational, SaperionCursorModule.Count, string.Empty))
                {
                    var result = (int)this["Count"];
                    scope.SetScopeReturnValue(result);
                    return result;
                }
            }
        }

        /// <summary>
        ///     Move the cursor on the first document in the cursor
        /// </summary>
        /// <returns>true on success, false else</returns>
        public bool First()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Informational, SaperionCursorModule.First, string.Empty))
            {
                var result = (bool)Invoke("First", null);
                scope.SetScopeReturnValue(result);
                return result;
            }
        }

        /// <summary>
        ///     Move the cursor on the next document in the cursor
        /// </summary>
        /// <returns>true on success, false else</returns>
        public bool Next()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Informational, SaperionCursorModule.Next, string.Empty))
            {
                // Next, Prev and Last follow the same pattern as First: one recorded late-bound
                // call whose bool result is stored on the scope and returned.
                var result = (bool)Invoke("Next", null);
                scope.SetScopeReturnValue(result);
                return result;
            }
        }

        /// <summary>
        ///     Move the cursor on the previous document in the cursor
        /// </summary>
        /// <returns>true on success, false else</returns>
        public bool Prev()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Informational, SaperionCursorModule.Prev, string.Empty))
            {
                var result = (bool)Invoke("Prev", null);
                scope.SetScopeReturnValue(result);
                return result;
            }
        }

        /// <summary>
        ///     Move the cursor on the last document in the cursor
        /// </summary>
        /// <returns>true on success, false else</returns>
        public bool Last()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Informational, SaperionCursorModule.Last, string.Empty))
            {
                var result = (bool)Invoke("Last", null);
                scope.SetScopeReturnValue(result);
                return result;
            }
        }

        /// <summary>
        ///     Calls the result window.
        /// </summary>
        /// <param name="title">
        ///     Title that appears in the header of the input window.
        ///     In this parameter, variables from the current control value of the form.
        /// </param>
        /// <remarks>Without this, it may happen to find the [More button] in mask not functioning well.</remarks>
        public void Show(string title)
        {
            using (DmsRecorder.RecordScope(Reasons.Informational, SaperionCursorModule.Show, title))
            {
                // Show returns nothing, so only the title is recorded.
                Invoke("Show", title);
            }
        }

        // --- properties ---

        /// <summary>
        /// Returns a <see cref="IDocument"/> object of current <see cref="Cursor"/> position (document).<br/>
        /// </summary>
        /// <value>
        /// Observer Document
        /// </value>
        public IDocument Document
        {
            get
            {
                // Only the access is recorded; the returned wrapper is not stored on the scope.
                using (DmsRecorder.RecordScope(Reasons.Informational, SaperionCursorModule.Document, string.Empty))
                {
                    // Api.Document names the type explicitly because inside this class the bare
                    // name Document resolves to this property. Each read wraps the current
                    // position's document anew.
                    return Api.Document.CreateObject(this["Document"]);
                }
            }
        }

        public string GetIndexLine(char separator) 
        {
            // The char separator is recorded through the format string, so a semicolon appears as
            // ; in the log.
            using (DmsRecorder.RecordScope(Reasons.Informational, SaperionCursorModule.GetIndexLine, "{0}", separator)) {
                // The separator becomes a one-character string under the invariant culture and is
                // passed as the argument of the indexed COM property. A null result casts to null.
                return (string) Property("IndexLine", separator.ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        ///     Return the DBName... an empty string if no valid cursor is available
        /// </summary>
        public string Dbname
        {
            get
            {
                // The scope argument get marks this as a property read in the recorder output.
                using (var scope = DmsRecorder.RecordScope(Reasons.Informational, SaperionCursorModule.DbName, "get"))
                {
                    // A null COM value becomes a null string here; any non-string value throws
                    // InvalidCastException.
                    var result = (string)this["Dbname"];
                    scope.SetScopeReturnValue(result);
                    return result;
                }
            }
        }

        /// <summary>
        ///     Close the cursor, free temporary files.
        /// </summary>
        /// <remarks>
        ///     Any other function calls or member data accesses will fail here afte close.
        /// </remarks>
        public void Close()
        {
            // Close is recorded with no argument text and does not dispose this wrapper, so the
            // caller still disposes it after closing.
            using (DmsRecorder.RecordScope(Reasons.Informational, SaperionCursorModule.Close, null))
            {
                Invoke("Close");
            }
        }

        #region CreateObject

        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Reliability",
            "CA2000:Dispose objects before losing scope",
            Justification = "created COM-proxy is return-value -> control goes to caller to dispose")]
        internal static ICursor CreateObject(object o)
        {
            // AttachCursor in SaperionComApi relies on this: a null reference gives a null cursor
            // instead of a wrapper around null.
            if (o == null)
                return null;

            return new Cursor(o);
        }

        #endregion
    }
}
