/*
 * Keeps documents in a dictionary created on first use and keyed by the upper-cased full file name
 * of each document's adapter, so lookups ignore letter case. Each public operation runs inside a
 * recorder scope that traces its key and outcome. Adding keeps the first document stored under a
 * key, add-or-update replaces it, and a third method takes an explicit key instead of the file
 * name. Removal gets its key from a fallback or from the document, can dispose the stored entry's
 * resources, and then drops the entry. Cloning reads through the same lookup.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Exceptions;


namespace Torderel.PeldeRel.OI.UseCases.Business.Services {
	/// <summary>
	/// This class enables the OI UseCase module to manage (add / update / remove) use-case (input-) documents (<see cref="OiDocument"/>).
	/// </summary>
	[DmsService(typeof(IOiDocumentsManager))]
	public sealed class OiDocumentsManager : IOiDocumentsManager {
		/// <summary>
		/// Stays null until DocumentsStore is first read, so all access should go through that
		/// property.
		/// </summary>
		private IDictionary<string, OiDocument> _documentsStore;
		

		/// <summary>
		/// Add given OI-document (<see cref="OiDocument"/>) 
		/// </summary>
		public void AddOiDocument (OiDocument oiDocument) {
			// The null checks come before the recorder scope because opening the scope reads the
			// adapter's file name.
			if (null == oiDocument) {
				throw new System.ArgumentNullException ("oiDocument", "NO OI-document given!");
			}
			if (null == oiDocument.DocumentAdapter) {
				throw new System.MemberAccessException ("NO document-adapter given!");
			}

			using (var recorderScope = DmsRecorder.RecordScope (Reasons.Information, OpCodes.UseCaseBusinessModule.AddOiDocument, oiDocument.DocumentAdapter.FullFileName, null, this)) {
				if (! string.IsNullOrEmpty (oiDocument.DocumentAdapter.FullFileName)) {
					// A document whose key already exists is ignored without an error. For
					// example, after "c:\a.doc" is added, "C:\A.DOC" leaves the first document in
					// place.
					if (! DocumentsStore.ContainsKey (MakeKey (oiDocument.DocumentAdapter.FullFileName))) {
						DocumentsStore.Add (MakeKey (oiDocument.DocumentAdapter.FullFileName), oiDocument);
					}
				} else {
					// The missing name is traced before the throw, and the using block still
					// disposes the scope as the exception leaves it.
					recorderScope.RecordInformation ("ERROR: no 'key' given -> DocumentAdapter.FullFileName");
					throw new OiUseCaseException ("Es ist ein interner technischer Fehler aufgetreten.\nDas angegebene Dokument kann nicht zur Verwaltung hinzugefügt werden.");
				}
			}
		}


		/// <summary>
		/// Add or update given OI-document (<see cref="OiDocument"/>)
		/// </summary>
		public void AddOrUpdateOiDocument (OiDocument oiDocument) {
			if (null == oiDocument) {
				throw new System.ArgumentNullException ("oiDocument", "NO OI-document given!");
			}
			if (null == oiDocument.DocumentAdapter) {
				throw new System.MemberAccessException ("NO document-adapter given!");
			}

			using (var recorderScope = DmsRecorder.RecordScope (Reasons.Information, OpCodes.UseCaseBusinessModule.AddOrUpdateOiDocument, oiDocument.DocumentAdapter.FullFileName, null, this)) {
				if (! string.IsNullOrEmpty (oiDocument.DocumentAdapter.FullFileName)) {
					if (DocumentsStore.ContainsKey (MakeKey (oiDocument.DocumentAdapter.FullFileName))) {
						// This replaces the earlier document under the key. The replaced instance
						// is not disposed here, so any resources it holds stay the caller's
						// concern.
						DocumentsStore [MakeKey (oiDocument.DocumentAdapter.FullFileName)] = oiDocument;
					} else {
						DocumentsStore.Add (MakeKey (oiDocument.DocumentAdapter.FullFileName), oiDocument);
					}
				} else {
					recorderScope.RecordInformation ("ERROR: no 'key' given -> DocumentAdapter.FullFileName");
					throw new OiUseCaseException ("Es ist ein interner technischer Fehler aufgetreten.\nDas angegebene Dokument kann nicht zur Verwaltung hinzugefügt oder aktualisiert werden.");
				}
			}
		}


		/// <summary>
		/// No document adapter is required here. The entry is keyed only by documentKey, so it is
		/// found by that key and not necessarily by the document's file name.
		/// </summary>
		public void AddOrUpdateOiDocumentWithKey (string documentKey, OiDocument oiDocument) {
			if (string.IsNullOrEmpty (documentKey)) {
				throw new System.ArgumentNullException ("documentKey", "NO document-key given!");
			}
			if (null == oiDocument) {
				throw new System.ArgumentNullException ("oiDocument", "NO OI-document given!");
			}

			using (var recorderScope = DmsRecorder.RecordScope (Reasons.Information, OpCodes.UseCaseBusinessModule.AddOrUpdateOiDocumentWithKey, $"IN key = {documentKey}", null, this)) {
				// The key is normalised like every other key, so an input of "report.doc" is
				// stored and traced as "REPORT.DOC".
				string key = MakeKey (documentKey);
				recorderScope.RecordInformation ($"USED key = {key}");

				if (DocumentsStore.ContainsKey (key)) {
					DocumentsStore [key] = oiDocument;
				} else {
					DocumentsStore.Add (key, oiDocument);
				}
			}
		}
		

		/// <summary>
		/// Either argument may be null. If neither yields a key, nothing is disposed or removed,
		/// but both trace lines are still written.
		/// </summary>
		public void RemoveOiDocument(OiDocument oiDocument, string fallbackKey = null, bool withDispose = true) {
			using (var recorderScope = DmsRecorder.RecordScope (Reasons.Information, OpCodes.UseCaseBusinessModule.RemoveOiDocument, null, null, this)) {
				string documentKey = GetDocumentKey (oiDocument, fallbackKey);
				recorderScope.RecordInformation ($"documentKey = {documentKey}");

				if (withDispose) {
					// Disposal must come before removal because it finds the document through the
					// store. It disposes the stored entry, which may be a different instance from
					// the one passed in.
					DisposeOiDocumentForKey (documentKey);
					recorderScope.RecordInformation ("OI-doc disposed");
				}

				RemoveOiDocumentForKey (documentKey);
				recorderScope.RecordInformation ("OI-doc removed");
			}
		}
		

		/// <summary>
		/// Get (existing) oi document with specified document-key (full file-name - upper-case).
		/// </summary>
		public OiDocument GetOiDocument (string documentKey) {
			OiDocument result = null;
			if (string.IsNullOrEmpty (documentKey)) {
				throw new System.ArgumentNullException ("documentKey", "NO documentKey given!");
			}
			using (var recorderScope = DmsRecorder.RecordScope (Reasons.Information, OpCodes.UseCaseBusinessModule.GetOiDocument, documentKey, null, this)) {
				// An unknown key returns null instead of throwing, and the scope records "<null>"
				// or "OK" as its return value.
				if (DocumentsStore.ContainsKey (MakeKey (documentKey))) {
					result = DocumentsStore [MakeKey (documentKey)];
				}
				
				recorderScope.SetScopeReturnValue (result == null ? "<null>" : "OK");
			}
			return result;
		}
		

		/// <summary>
		/// Clone an existing oi document with specified document-key (full file-name - upper-case).
		/// </summary>
		public OiDocument CloneOiDocument (string documentKey) {
			OiDocument result = null;
			if (string.IsNullOrEmpty (documentKey)) {
				throw new System.ArgumentNullException ("documentKey", "NO documentKey given!");
			}
			using (var recorderScope = DmsRecorder.RecordScope (Reasons.Information, OpCodes.UseCaseBusinessModule.CloneOiDocument, documentKey, null, this)) {
				// Going through GetOiDocument gives the same upper-cased lookup and traces it in a
				// nested scope.
				var originalOiDocument = GetOiDocument (documentKey);
				recorderScope.RecordInformation ($"OI-doc retrieved for Key {documentKey} = {(originalOiDocument == null ? "<null>" : "OK")}");
				if (originalOiDocument != null) {
					// OiDocument decides what the copy contains, and the clone is never added to
					// the store.
					result = originalOiDocument.Clone ();
				}
			}
			return result;
		}


		private IDictionary<string, OiDocument> DocumentsStore {
			get {
				if (_documentsStore == null) {
					_documentsStore = new Dictionary<string, OiDocument> ();
				}
				return _documentsStore;
			}
		} // DocumentsStore


		/// <summary>
		/// A non-empty fallbackKey takes priority over the document's own file name. For example,
		/// fallback "x.doc" with a document named "y.doc" targets the entry "X.DOC".
		/// </summary>
		private string GetDocumentKey (OiDocument oiDocument, string fallbackKey) {
			string result = fallbackKey;
			if (string.IsNullOrEmpty (result)) {
				result = oiDocument?.DocumentAdapter?.FullFileName;
			}
			return result;
		} // GetDocumentKey


		private void DisposeOiDocumentForKey (string documentKey) {
			if (! string.IsNullOrEmpty (documentKey)) {
				if (DocumentsStore.ContainsKey (MakeKey (documentKey))) {
					var oiDocument = DocumentsStore [MakeKey (documentKey)];
					// Parts are released in order: the DMS document, the adapter, then the
					// use-case leaf document.
					oiDocument?.DmsDocument?.Dispose ();
					oiDocument?.DocumentAdapter?.Dispose ();
					oiDocument?.UseCaseData?.LeafDocument?.Dispose ();
				}
			}
		} // DisposeOiDocumentForKey


		private void RemoveOiDocumentForKey (string documentKey) {
			if (! string.IsNullOrEmpty (documentKey)) {
				// An absent key is a silent no-op, so removing twice does no harm.
				if (DocumentsStore.ContainsKey (MakeKey (documentKey))) {
					DocumentsStore.Remove (MakeKey (documentKey));
				}
			}
		} // RemoveOiDocumentForKey


		/// <summary>
		/// Every store access builds its key here, which keeps comparisons case-insensitive.
		/// Upper-casing follows the current culture. Empty input throws, which is why callers check
		/// for empty names before calling it.
		/// </summary>
		private string MakeKey (string fullFileName) {
			if (string.IsNullOrEmpty (fullFileName)) {
				throw new System.ArgumentNullException ("fullFileName", "NO full-filename given!");
			}
			return fullFileName.ToUpper (System.Globalization.CultureInfo.CurrentCulture);
		} // MakeKey

	}
}
