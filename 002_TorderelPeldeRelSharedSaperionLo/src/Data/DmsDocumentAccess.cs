/*
 * Reaches the archive document behind a DMS document (by its XhDoc): reads its index values into the
 * document's properties (locking it when the document is opened for change), writes changed values
 * back, checks it out and in, locks it and exports its elements. The archive document is kept as
 * the DMS document's NativeDocument until the document is closed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;

namespace Torderel.PeldeRel.Shared.Saperion.Data
{
    [DmsService(typeof(IDmsDocumentAccess))]
    public class DmsDocumentAccess : IDmsDocumentAccess
    {
        /// <summary>
        /// These system columns are copied into the document's properties together with the table's
        /// own fields by GetDocumentProperties.
        /// </summary>
        private static readonly string[] SystemFields = { "SYSROWID", "SYSINDEXSTATE", "SYSTIMESTAMP", "SYSMODIFYUSER", "SYSDOCTYPES" };

        // the revision properties, which the revision comment of a new revision is written to
        private static readonly string[] RevisionProperties = { "SvRevVersion", "SvRevComment" };

        /// <summary>
        /// The path is rebuilt from the user's temp path on every access. GetDocumentFileList and
        /// CleanDocumentDirectory share it.
        /// </summary>
        private static string DocumentDirectory => Path.Combine(Path.GetTempPath(), "PELDEREL", "Documents");

        #region document operations

        /// <summary>
        /// Exports every element, numbered 1 to NumElems, into the shared directory and returns
        /// their paths. The files outlive the loaded document, which is disposed on return;
        /// CleanDocumentDirectory removes them. With zero elements the directory is still created
        /// and the list is empty.
        /// </summary>
        public IEnumerable<string> GetDocumentFileList(string documentId)
        {
            using (var document = Load(documentId))
            {
                Directory.CreateDirectory(DocumentDirectory);
                var files = new List<string>();
                for (int element = 1; element <= document.NumElems; element++)
                {
                    // The element number prefix separates elements that share a file name. For
                    // example, element 2 named "scan.tif" becomes "2_scan.tif".
                    string file = Path.Combine(DocumentDirectory, element + "_" + document.SubDocument(element).FileName);
                    document.SaveAs(element, file);
                    files.Add(file);
                }
                return files;
            }
        }

        public void CleanDocumentDirectory()
        {
            if (Directory.Exists(DocumentDirectory))
            {
                // Deletes the directory recursively, including files exported by earlier calls.
                Directory.Delete(DocumentDirectory, true);
            }
        }

        /// <summary>
        /// Loads a separate archive document and disposes it afterwards. The DMS document's
        /// NativeDocument is not touched.
        /// </summary>
        public string GetTitle(string documentId)
        {
            using (var document = Load(documentId))
            {
                return document.Name;
            }
        }

        public string GetPropertyByName(string documentId, string propertyName)
        {
            using (var document = Load(documentId))
            {
                return document.GetProperty(propertyName);
            }
        }

        /// <summary>
        /// Reads the archive document's index fields, system fields, name and file into the
        /// document's properties; opened for change, the archive document is locked for this user.
        /// </summary>
        public void GetDocumentProperties(IDmsDocument document, bool isReadonly, bool isLeafDocument = false)
        {
            // This loaded archive document is not disposed here. It is kept as NativeDocument for
            // later operations and is released by CloseDocument.
            IDocument nativeDocument = Load(document.XhDoc);
            var fieldNames = new List<string>();
            // Field names come from the archive table named by the loaded document's Dbname.
            foreach (IDdcField field in SaperionComApi.Application.DdcFields(nativeDocument.Dbname))
            {
                fieldNames.Add(field.Name);
            }
            var properties = document.Properties.AsDmsDocumentPropertiesInternal();
            // The order is table fields, then system fields, then revision properties. Each is
            // marked as DataStoreInformation, which is what lets SaveModifiedDocument write it
            // back once it is Modified.
            foreach (string name in fieldNames.Concat(SystemFields).Concat(RevisionProperties))
            {
                properties.AddOrUpdate(new DmsDocumentPropertyModifiable { NameProperty = name, StringValueProperty = nativeDocument.GetProperty(name), DataStoreInformationProperty = true });
            }
            // NativeName and NativeFileFullName carry no DataStoreInformation flag, so
            // SaveModifiedDocument never writes them back.
            properties.AddOrUpdate(new DmsDocumentPropertyModifiable { NameProperty = "NativeName", StringValueProperty = nativeDocument.Name });
            properties.AddOrUpdate(new DmsDocumentPropertyModifiable { NameProperty = "NativeFileFullName", StringValueProperty = nativeDocument.FileFullName });
            document.NativeDocument = nativeDocument;
            // A read-only open makes no lock attempt and leaves OwnsLock and ReadOnly as they
            // were. Opened for change, a failed lock turns the document read-only.
            if (!isReadonly)
            {
                document.OwnsLock = nativeDocument.Lock();
                document.ReadOnly = !document.OwnsLock;
            }
        }

        /// <summary>
        /// Does nothing when no archive document is held. It unlocks only a lock this document
        /// owns, then disposes the archive document and clears NativeDocument, so the next Native
        /// call loads it afresh.
        /// </summary>
        public void CloseDocument(IDmsDocument document)
        {
            var nativeDocument = document.NativeDocument as IDocument;
            if (nativeDocument == null)
            {
                return;
            }
            if (document.OwnsLock)
            {
                nativeDocument.Unlock();
                document.OwnsLock = false;
            }
            nativeDocument.Dispose();
            document.NativeDocument = null;
        }

        /// <summary>
        /// Writes the changed index values of the document to its archive document.
        /// </summary>
        public void SaveModifiedDocument(IDmsDocument document)
        {
            // Native loads the archive document by XhDoc if none is held yet.
            IDocument nativeDocument = Native(document);
            // Only properties that are both Modified and DataStoreInformation are written; the
            // rest of the property set is left alone.
            foreach (DmsDocumentProperty property in document.Properties.Where(p => p.Modified && p.DataStoreInformation))
            {
                nativeDocument.SetProperty(property.Name, property.StringValue);
            }
            // A failed SaveChanges raises DmsBusinessException carrying the XhDoc and the
            // archive's last error message.
            if (!nativeDocument.SaveChanges(false))
            {
                throw new DmsBusinessException(string.Format("document {0} not saved: {1}", document.XhDoc, nativeDocument.LastErrorMsg));
            }
        }

        public void StoreNewDocument(IDmsDocument document, string maskName, bool userEdit)
        {
            IDocument nativeDocument = Native(document);
            // Indexing goes through the named mask; userEdit is passed straight to TryIndex.
            if (!nativeDocument.TryIndex(maskName, userEdit))
            {
                throw new DmsBusinessException(string.Format("document not stored: {0}", nativeDocument.LastErrorMsg));
            }
            // On success the DMS document takes the new archive document's hex UID, so later calls
            // by XhDoc reach it.
            document.XhDoc = nativeDocument.HexUid;
        }

        public void StoreNewDocument(IDmsDocument document)
        {
            IDocument nativeDocument = Native(document);
            // Stores without an index mask; otherwise it behaves like the mask overload.
            if (!nativeDocument.Store())
            {
                throw new DmsBusinessException(string.Format("document not stored: {0}", nativeDocument.LastErrorMsg));
            }
            document.XhDoc = nativeDocument.HexUid;
        }

        public bool EditDocumentProperties(IDmsDocument document, string maskName)
        {
            return Native(document).EditIndex(maskName);
        }

        public bool CheckDocumentIsAccessible(IDmsDocument document)
        {
            // Asks the archive for read access ("R").
            return Native(document).CheckAccess("R");
        }

        public void CheckoutDocument(IDmsDocument rootDocument, bool withOptionalLock = true, IDmsDocument resultingLeafDocument = null)
        {
            IDocument nativeDocument = Native(rootDocument);
            // A LeafPosition below 1, such as 0 on a root, selects element 1; LeafPosition 3
            // selects element 3. A failed check-out throws and names the current holder.
            if (!nativeDocument.CheckOut(Math.Max(1, rootDocument.LeafPosition)))
            {
                throw new DmsBusinessException(string.Format("document {0} is checked out by {1}", rootDocument.XhDoc, nativeDocument.CheckedBy()));
            }
            if (withOptionalLock)
            {
                // The lock result is only recorded: a failed lock leaves OwnsLock false and raises
                // no error.
                rootDocument.OwnsLock = nativeDocument.Lock();
            }
        }

        public void CheckinDocument(IDmsDocument document)
        {
            // Uses the same element choice as check-out: LeafPosition, but at least 1.
            if (!Native(document).CheckIn(Math.Max(1, document.LeafPosition)))
            {
                throw new DmsBusinessException(string.Format("document {0} not checked in", document.XhDoc));
            }
        }

        public void DiscardDocument(IDmsDocument document)
        {
            // The result of Discard is not checked.
            Native(document).Discard(Math.Max(1, document.LeafPosition));
        }

        public string GetCheckOutUser(IDmsDocument document)
        {
            return Native(document).CheckedBy();
        }

        public string GetRootUidForSubDocument(IDmsDocument document)
        {
            // Unlike check-out, check-in and discard, the LeafPosition is passed as it is, without
            // the minimum of 1.
            return Native(document).CheckRootUid(document.LeafPosition);
        }

        #endregion document operations

        #region multi document operations

        public SubDocumentInfo GetSubDocumentInfoFromRootDocument(IDmsDocument rootDocument, string leafUid)
        {
            // Always throws; callers must not depend on this operation.
            throw new NotSupportedException("Sub-document information is not read by this suite.");
        }

        /// <summary>
        /// The sub document at the leaf position as a read-only DMS document of the root's archive
        /// table: the root's properties with the sub document's name and file. Its own archive
        /// document is the root's, so that export, check-out and check-in take the element at its
        /// leaf position. Null when the root has no sub document there.
        /// </summary>
        public IDmsDocument GetSubDocumentByLeafPosition(IDmsDocument rootDocument, int leafPosition, string leafName = null)
        {
            // The new DTO gets the root's archive table as its context. Sharing the root's XhDoc
            // makes GetDocumentProperties load the same archive document into a second instance,
            // read-only and without a lock.
            var leafDocument = DmsServiceProvider.GetDto<IDmsDocument>(new Dictionary<string, string> { { "CtxtDocument", Native(rootDocument).Dbname } });
            leafDocument.XhDoc = rootDocument.XhDoc;
            GetDocumentProperties(leafDocument, true, true);
            // The sub document wrapper is disposed after its name, file and UID are read. When the
            // root has no element at this position, the half-built leaf is closed and disposed
            // before returning null.
            using (IDocument subDocument = Native(leafDocument).SubDocument(leafPosition))
            {
                if (subDocument == null)
                {
                    CloseDocument(leafDocument);
                    leafDocument.Dispose();
                    return null;
                }
                var properties = leafDocument.Properties.AsDmsDocumentPropertiesInternal();
                // A given leafName replaces the sub document's own name.
                properties.AddOrUpdate(new DmsDocumentPropertyModifiable { NameProperty = "NativeName", StringValueProperty = leafName ?? subDocument.Name });
                properties.AddOrUpdate(new DmsDocumentPropertyModifiable { NameProperty = "NativeFileFullName", StringValueProperty = subDocument.FileFullName });
                leafDocument.LeafUid = subDocument.HexUid;
            }
            // LeafPosition is set last, and export, check-out and check-in on this leaf then work
            // on this element.
            leafDocument.LeafPosition = leafPosition;
            return leafDocument;
        }

        #endregion multi document operations

        #region lock/unlock

        /// <summary>
        /// Locks the document; returns empty when this user holds the lock, else the lock holder.
        /// </summary>
        public string LockDocument(IDmsDocument document)
        {
            // TryLock yields the lock holder; null or empty means this user now holds the lock.
            string lockedBy = Native(document).TryLock();
            document.OwnsLock = string.IsNullOrEmpty(lockedBy);
            return lockedBy;
        }

        /// <summary>
        /// Unlocks whether or not OwnsLock was set, clears OwnsLock, and always returns an empty
        /// string.
        /// </summary>
        public string UnlockDocument(IDmsDocument document)
        {
            Native(document).Unlock();
            document.OwnsLock = false;
            return string.Empty;
        }

        #endregion lock/unlock

        #region document structure

        public IDmsDocument GetRootDocumentFromSubDocument(IDmsDocument subDocument)
        {
            // Always throws.
            throw new NotSupportedException("Root documents of sub-documents are not read by this suite.");
        }

        public IDmsDocument CloneDmsDocument(IDmsDocument masterDocument, bool includingDocument)
        {
            // Always throws.
            throw new NotSupportedException("DMS documents are not cloned by this suite.");
        }

        #endregion document structure

        #region subdocument operations

        public void CheckoutSubDocument(IDmsDocument subDocument)
        {
            // Checks out a sub document without taking the optional lock.
            CheckoutDocument(subDocument, false);
        }

        public void CheckinSubDocument(IDmsDocument subDocument)
        {
            CheckinDocument(subDocument);
        }

        public void DiscardSubDocument(IDmsDocument subDocument)
        {
            DiscardDocument(subDocument);
        }

        public void ExportSubDocument(IDmsDocument subDocument, string destinationFile)
        {
            // Exports only the element at the leaf position, with a minimum of 1, to the given
            // file.
            Native(subDocument).SaveAs(Math.Max(1, subDocument.LeafPosition), destinationFile);
        }

        #endregion subdocument operations

        /// <summary>
        /// Creates a new archive document from the shared application; the caller owns it and must
        /// dispose it.
        /// </summary>
        private static IDocument Load(string documentId)
        {
            IDocument document = SaperionComApi.Application.CreateDoc();
            document.Load(documentId);
            return document;
        }

        private static IDocument Native(IDmsDocument document)
        {
            // Reuses the archive document already held. Otherwise it loads one by XhDoc and stores
            // it in NativeDocument, so later calls share it until CloseDocument releases it. A
            // held value that is not an IDocument is replaced.
            return document.NativeDocument as IDocument ?? (IDocument)(document.NativeDocument = Load(document.XhDoc));
        }
    }
}
