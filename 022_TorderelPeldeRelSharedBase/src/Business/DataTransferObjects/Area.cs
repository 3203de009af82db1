/*
 * Holds one record of the N_ARP_BEREICH table: its numeric Identifier, the key of its
 * access-control list, a name and a description, plus the system values for timestamp, modifying
 * user, index state and row id. Each property names its column in a DmsDataModelMapping attribute,
 * and the class is tagged with the table name and with DmsDto for IArea. Apart from plain get/set
 * properties, the only code is ToString.
 */
using System;
using System.Globalization;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
	///<summary>
	/// Mit einem Bereich (auch: Archivbereich, Ablagebereich u. ä.) wird die Struktur der DMS-Daten definiert.
	/// Der Bereich ist die übergeordnete Ebene, auf der man Rechtevoreinstellungen vornehmen kann. 
	/// Bei der Erstellung eines neuen Bereichs werden daher die Standard-Zugriffsrechte einer Standardrolle zugewiesen. 
	/// Diese Rolle kann später stufenweise angepasst werden. Die Benutzer und Rollen, denen beim Anlegen des Bereichs 
	/// kein Zugriffsrecht vergeben wurde, sind von der Nutzung des Bereichs ausgeschlossen.
	/// </summary>
  [DmsDto( typeof ( IArea ) )]
	[DmsDataModelTableName( "N_ARP_BEREICH" )]
	public class Area : DmsBaseDto, IArea
	{
		#region Properties

		/// <summary>
		/// Der technische Schlüssel für die Bereichstabelle. Normalerweise wird dieser aus einer Sequenz ermittelt.
		/// </summary>
    [DmsDataModelMapping( "ARP_BEREICH_ID" )]
		public Int32 Identifier { get; set; }

		/// <summary>
		/// Identifier der AclEntry-Liste. Wird anhand der AclEntry-Liste ermittelt, ob ACL-Rechte vorhanden sind.
		/// </summary>
    [DmsDataModelMapping( "ARP_BEREICH_ACL" )]
		public String AccessControlList { get; set; }

		/// <summary>
		/// Die Bezeichnung des Bereichs. Wird im <see cref="T:IBereichswahl"/> aufgelistet.
		/// </summary>
    [DmsDataModelMapping( "ARP_BEREICH_BEZ" )]
		public String Name { get; set; }

		/// <summary>
		/// Eine Beschreibung des Bereichs.
		/// </summary>
    [DmsDataModelMapping( "ARP_BEREICH_BEZ_DMS" )]
		public String Description { get; set; }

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

		#region Methods

		/// <summary>
		/// Converts the current instance into a <see cref="T:System.String"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		///	</returns>
		public override String ToString()
    {
		  // Lists the runtime type name, Identifier and Description, but not Name. The invariant
		  // culture keeps the number plain, e.g. Identifier 1234 and Description Archiv give
		  // "Area;Identifier=1234;Description=Archiv". A null Description leaves nothing after its
		  // '=', and a subclass prints its own type name.
		  return String.Format( CultureInfo.InvariantCulture, "{0};Identifier={1};Description={2}", GetType().Name, Identifier, Description );
    }

		#endregion
	}
}
