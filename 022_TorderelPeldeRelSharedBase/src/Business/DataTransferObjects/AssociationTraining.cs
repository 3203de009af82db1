using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
	/// <summary>
	/// Der Geschäftsfall erfasst Daten zu Lehrgängen.
	/// Der Teilnehmerschein muss einem Lehrgang zugeordnet werden.
	/// </summary>
  [DmsDto( typeof ( IAssociationTraining ) )]
  [DmsDataModelTableName( "N_LEHRGANG" )]
  public sealed class AssociationTraining : DmsBaseDto, IAssociationTraining
	{
		#region Properties

    /// <summary>
		/// Der technische Schlüssel für die Lehrgänge.
    /// </summary>
    [DmsDataModelMapping( "LEHRGANG_ID" )]
		public String Id { get; set; }

    /// <summary>
		/// Der Kurzname beschreibt die Einteilung der Lehrgänge.
    /// </summary>
    [DmsDataModelMapping( "LEHRGANG_KURZNAME" )]
		public String ShortName { get; set; }

    /// <summary>
		/// Beginn des Lehrgangs.
    /// </summary>
    [DmsDataModelMapping( "LEHRGANG_VON" )]
		public DateTime StartDate { get; set; }

    /// <summary>
		/// Ende des Lehrgangs.
    /// </summary>
    [DmsDataModelMapping( "LEHRGANG_BIS" )]
		public DateTime EndDate { get; set; }

    /// <summary>
		/// Das Datum der Löschung ist nur gesetzt, wenn der Lehrgang gelöscht wurde.
    /// </summary>
    [DmsDataModelMapping( "LEHRGANG_LOESCHDATUM" )]
		public DateTime Deleted { get; set; }

    /// <summary>
		/// Kennzeichen: Lehrgang ist aktiv (nur aktivierte Lehrgänge sind im Schreibtisch sichtbar und können beim Erstellen von Notizzetteln einem Lehrgang zugeordnet werden).
    /// </summary>
    [DmsDataModelMapping( "LEHRGANG_AKTIV" )]
		public Boolean IsActive { get; set; }

    /// <summary>
		/// Das Kalenderjahr des Lehrgangs.
    /// </summary>
    [DmsDataModelMapping( "LEHRGANG_JAHR" )]
		public Int32 Year { get; set; }

    /// <summary>
		/// Der Schlüssel zum Lehrgang.
    /// </summary>
    [DmsDataModelMapping( "LEHRGANG_SCHLUESSEL" )]
		public String Key { get; set; }

    /// <summary>
    /// Returns the current SysTimeStamp.
    /// </summary>
    [DmsDataModelMapping( "SYSTIMESTAMP" )]
    public DateTime SysTimeStamp { get; set; }

    /// <summary>
    /// Returns the current SysModifyUser.
    /// </summary>
    [DmsDataModelMapping( "SYSMODIFYUSER" )]
    public String SysModifyUser { get; set; }

    /// <summary>
    /// Returns the current SysIndexState.
    /// </summary>
    [DmsDataModelMapping( "SYSINDEXSTATE" )]
    public Int32 SysIndexState { get; set; }

    /// <summary>
    /// Returns the current SysRowId.
    /// </summary>
    [DmsDataModelMapping( "SYSROWID" )]
    public String SysRowId { get; set; }
    #endregion
	}
}
