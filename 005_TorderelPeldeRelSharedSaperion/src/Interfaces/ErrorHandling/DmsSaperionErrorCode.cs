namespace Torderel.PeldeRel.Shared.Saperion.Interfaces.ErrorHandling
{
    /// <summary>
    /// This class contains all Saperion DMS specific error codes.
    /// </summary>
    public static class DmsSaperionErrorCode
    {
        /// <summary>
        /// Error code for missing mandatory document properties.
        /// </summary>
        public const int MissingMandatoryDocumentProperty = 101;

        /// <summary>
        /// Error while saving document changes failed.
        /// </summary>
        public const int DocumentSaveChangesFailed = 102;

        /// <summary>
        /// Error while saveing document with mask failed.
        /// </summary>
        public const int DocumentSaveDocumentWithMask = 103;

        /// <summary>
        /// Error while document is locked by user
        /// </summary>
        public const int DocumentLockedByUser = 104;

        /// <summary>
        /// Error while document is checked out by user.
        /// </summary>
        public const int DocumentCheckedOutByUser = 105;

        /// <summary>
        /// Error while document is not valid xh doc.
        /// </summary>
        public const int DocumentNoValidXhDoc = 106;

        /// <summary>
        /// Error while document checkout failed.
        /// </summary>
        public const int DocumentCheckoutSubDocument = 107;

        /// <summary>
        /// Error while document checkin failed.
        /// </summary>
        public const int DocumentCheckinSubDocument = 108;
 
        /// <summary>
        /// Error while user misses rights to perform operation.
        /// </summary>
        public const int MissingAccessRights = 109;

        /// <summary>
        /// No saperion document exists for the specified id.
        /// </summary>
        public const int NoSaperionDocument = 110;

        /// <summary>
        /// Error while document could not be discarded.
        /// </summary>
        public const int DocumentDiscardDocument = 111;

        /// <summary>
        /// The replace of physical file failed
        /// </summary>
        public const int ReplacePhysicalFile = 112;

        /// <summary>
        /// The determining of the user who checked-out the specific document failed.
        /// </summary>
        public const int GetCheckOutUser = 113;

        /// <summary>
        /// The determining the ROOT UID for a subdocument of the structure failed
        /// </summary>
        public const int GetRootUidForSubDocument = 114;

        /// <summary>
        /// Determining the leaf position from DmsDocument failed.
        /// </summary>
        public const int GetLeafPositionFromRootDocument = 115;

        /// <summary>
        /// The check of dms document structure failed.
        /// </summary>
        public const int CheckDmsDocumentIsStructure = 116;

        /// <summary>
        /// Locking the document failed.
        /// </summary>
        public const int DocumentLockDocument = 117;

        /// <summary>
        /// Unlocking the document failed.
        /// </summary>
        public const int DocumentUnlockDocument = 118;

        /// <summary>
        /// The get next subdocument leaf positon failed
        /// </summary>
        public const int GetNextSubDocumentLeafPosition = 119;

        /// <summary>
        /// Getting the subdocument by leaf position failed.
        /// </summary>
        public const int GetSubDocumentByLeafPosition = 120;

        /// <summary>
        /// The evaluation of a root document from a sub document failed.
        /// </summary>
        public const int GetRootDocumentFromSubDocument = 121;
        
        /// <summary>
        /// Clone of Dms Document has thrown an exception.
        /// </summary>
        public const int CloneDmsDocument = 122;
        
        /// <summary>
        /// Checkout a subdocument from a structure failed.
        /// </summary>
        public const int CheckoutSubDocument = 123;
        
        /// <summary>
        /// Checkin a subdocument of a structure failed.
        /// </summary>
        public const int CheckinSubDocument = 124;
        
        /// <summary>
        /// Discarding all changes of subdocument failed.
        /// </summary>
        public const int DiscardSubDocument = 125;
        
        /// <summary>
        /// Export of subdocument failed.
        /// </summary>
        public const int ExportSubDocument = 126;

        /// <summary>
        /// Getting a list of subdocuments from a root document failed.
        /// </summary>
        public const int GetSubDocuments = 127;

        /// <summary>
        /// Loading a DMS Document from Saperion failed.
        /// </summary>
        public const int LoadDmsDocument = 128;

        /// <summary>
        /// Determining if a DmsDocument is locked by any user.
        /// </summary>
        public const int IsDmsDocumentCheckedOut = 129;

        /// <summary>
        /// Determining if a DmsDocument is locked by ui user.
        /// </summary>
        public const int IsDmsDocumentLockedByMe = 130;

        /// <summary>
        /// Storing a DMS Document in Saperion failed.
        /// </summary>
        public const int DocumentStoreFailed = 131;

        /// <summary>
        /// This is a try to store a document without masking it in the UI using mask DOCUMENT_NOTE.
        /// </summary>
        public const int DocumentTryIndexFailed = 132;
    }
}
