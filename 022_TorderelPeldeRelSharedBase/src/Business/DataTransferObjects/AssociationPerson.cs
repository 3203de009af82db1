using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
	/// <summary>
	/// Der Geschäftsfall beschreibt die Stammdaten zu Personen (ehem. Firmen) und deren Attribute.
	/// </summary>
  [DmsDto( typeof ( IAssociationPerson ) )]
	[DmsDataModelTableName( "N_PERSON" )]
	public sealed class AssociationPerson : DmsBaseDto, IAssociationPerson
	{
		#region Properties

		/// <summary>
		/// Der technische Schlüssel für die Personenstammdaten. Normalerweise wird dieser aus einer Sequenz ermittelt.
		/// </summary>
    [DmsDataModelMapping( "PERSON_ID" )]
		public String Id { get; set; }

		/// <summary>
		/// Die TORDEREL-Kennziffer der Person.
		/// </summary>
    [DmsDataModelMapping( "PERSON_KENNUMMER" )]
		public Int32 Number { get; set; }

		/// <summary>
		/// Der Kurzname der Person.
		/// </summary>
    [DmsDataModelMapping( "PERSON_KURZNAME" )]
		public String ShortName { get; set; }

		/// <summary>
		/// Die Personenart (natürliche oder juristische Person).
		/// </summary>
    [DmsDataModelMapping( "PERSON_PERSONENTYP" )]
		public String Kind { get; set; }

		/// <summary>
		/// Kennzeichen: Mitglied in der Genossenschaft, anderenfalls kein Genosse.
		/// </summary>
    [DmsDataModelMapping( "PERSON_MITGLIEDJN" )]
		public Boolean IsMember { get; set; }

		/// <summary>
		/// Die Straße.
		/// </summary>
    [DmsDataModelMapping( "PERSON_STRASSE" )]
		public String Street { get; set; }

    /// <summary>
		/// Der Ort.
    /// </summary>
    [DmsDataModelMapping( "PERSON_ORT" )]
		public String Town { get; set; }

    /// <summary>
		/// Das Datum der Löschung ist nur gesetzt, wenn die Person gelöscht wurde.
    /// </summary>
    [DmsDataModelMapping( "PERSON_LOESCHDATUM" )]
		public DateTime Deleted { get; set; }

    /// <summary>
		/// Der ACL-Schlüssel, für den Benutzer.
    /// </summary>
    [DmsDataModelMapping( "PERSON_ACL" )]
		public String Acl { get; set; }

    /// <summary>
		/// Kennzeichen: Person ist aktiv (also Mandant) - der Aktivstatus kann in Verbindung mit einem Bereich gesehen werden.
    /// </summary>
    [DmsDataModelMapping( "PERSON_AKTIV" )]
		public Boolean IsActive { get; set; }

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
