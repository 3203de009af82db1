using System;

using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
	///<summary>
	///Die Klasse beschreibt pro Element einer Liste (liste kann zum Beispiel aus Dms-Einstellungen bestehen), welche Rechte gewährt werden.
  ///Es können die folgenden Rechte vergeben werden:
	///CanRead,CanAdd,CanChange,CanDelete,CanSave,CanExport,CanChangeOwner,CanJrRead,CanJrAdd,CanJrDelete,
	///CanWraDoc,CanWraDocPart,CanWraRel,CanWraFolder,CanAddLink,CanLendigArea,CanAllPermissions,CanArpRead,CanArpAdd,CanArpDelete,CanArpModify
	///</summary>
  [DmsDto( typeof ( IAccessList ) )]
	[DmsDataModelTableName( "XSACL" )]
	public class AccessList : DmsBaseDto, IAccessList
	{
		#region Properties

    /// <summary>
		/// Identifier/Name: Gets/Sets the name of this access list element.
    /// <para/>
    /// The name of a access list element has a max length of 20 chars, is NOT nullable and is probably set in the 'XSACL_AclName'-field in XSAcl table.
    /// </summary>
		[DmsDataModelMapping( "ACLNAME" )]
		public String Name { get; set; }

    /// <summary>
		/// Gets/Sets the description of this access list element.
    /// <para/>
    /// The description of a access list element has a max length of 80 chars and is probably set in the 'XSAcl_Description'-field in XSAcl table.
    /// </summary>
    [DmsDataModelMapping( "DESCRIPTION" )]
		public String Description { get; set; }
	  #endregion
	}
}
