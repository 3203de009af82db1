/*
 * One DMS document: its identity, its native handle and its named properties.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    using System;

    /// <summary>
    /// Because the interface extends IDisposable, callers should dispose each document they obtain,
    /// which matters for one that holds NativeDocument or OwnsLock.
    /// </summary>
    public interface IDmsDocument : IDmsBaseDto, IDisposable
    {
        bool ReadOnly { get; set; }
        string Name { get; set; }
        /// <summary>
        /// Subject and IsDocumentModifiable have no setter, so only the implementing class can set
        /// them. IsDocumentModifiable also appears on IDmsDocumentInternal, so one implementation
        /// answers both.
        /// </summary>
        string Subject { get; }
        string FileFullName { get; set; }
        bool IsLink { get; set; }
        object NativeDocument { get; set; }
        bool IndexTableDataWins { get; set; }
        bool IsDocumentModifiable { get; }
        bool OwnsLock { get; set; }
        string XhDoc { get; set; }
        string UniqueDocId { get; set; }
        int XxSysId { get; set; }
        int LeafPosition { get; set; }
        string LeafUid { get; set; }
        /// <summary>
        /// Properties cannot be replaced by assignment. Its contents are loaded through
        /// SetDocumentPropertySequence after AsDmsDocumentPropertiesInternal.
        /// </summary>
        IDmsDocumentProperties Properties { get; }
        string SysDocTypes { get; set; }
        DateTime SysTimeStamp { get; set; }
        string SysModifyUser { get; set; }
        int SysIndexState { get; set; }
        string SysRowId { get; set; }
    }
}
