/*
 * Marks a class with the interface type it is exposed through, plus an optional context string; it
 * may be used once per class.
 */
using System;


namespace Torderel.PeldeRel.Shared.Interfaces {
	/// <summary>
	/// Encapsulates (DTO/) type information BLL/UI context.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class DmsDtoAttribute : Attribute {
		/// <summary>
		/// Initializes a new instance of the <see cref="DmsDtoAttribute"/> class.
		/// </summary>
		/// <param name="dtoInterfaceType">The type of the DTO interface (für Runtime).</param>
		/// <exception cref="System.ArgumentNullException">dtoInterfaceType</exception>
		public DmsDtoAttribute(Type dtoInterfaceType) {
			// The check runs when the attribute is created through reflection, not at compile
			// time, so [DmsDto(null)] compiles but fails when the attributes are read.
			if (dtoInterfaceType == null) {
				throw new ArgumentNullException("dtoInterfaceType", "DTO-interface must be given!");
			}
			DtoInterfaceType = dtoInterfaceType;
		}

		/// <summary>
		/// Gets the type of the DTO interface.
		/// </summary>
		/// <value>
		/// The type of the DTO interface.
		/// </value>
		public Type DtoInterfaceType { get; private set; }

		/// <summary>
		/// Gets or sets the context.
		/// </summary>
		/// <value>
		/// The context.
		/// </value>
		public string Context { get; set; }
	}
}
