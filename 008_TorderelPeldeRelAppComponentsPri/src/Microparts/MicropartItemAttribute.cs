namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Microparts {

	using System;

	using Torderel.Framework.WorkItemModel;
	using Torderel.Framework.Collections;

	/// <summary>
	/// Attribute for microparts which are visible in ui
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class MicropartItemAttribute : TypeCatalogEntryAttribute {

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="typeOfItem">The type of the item</param>
		public MicropartItemAttribute(Type typeOfItem)
		: base(typeOfItem) {
		}
	}
}
