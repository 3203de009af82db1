/*
 * Tags a class, at most once, with a non-empty legacy ProgId string that can be read back through
 * reflection.
 */
using System;


namespace Torderel.PeldeRel.Shared.Interfaces {
	/// <summary>
	/// Encapsulates a legacy ProgId.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class DmsLegacyProgIdAttribute : Attribute {
		/// <summary>
		/// Initializes a new instance of the <see cref="DmsLegacyProgIdAttribute"/> class.
		/// </summary>
		/// <param name="legacyProgId">The legacy prog id.</param>
		/// <exception cref="System.ArgumentNullException">legacyProgId</exception>
		public DmsLegacyProgIdAttribute(string legacyProgId) {
			// Empty strings are rejected too and are reported as ArgumentNullException; like any
			// attribute check, this fires only when reflection creates the attribute.
			if (string.IsNullOrEmpty(legacyProgId)) {
				throw new ArgumentNullException("legacyProgId", "legacyProgId is <null> or empty");
			}
			LegacyProgId = legacyProgId;
		}
		
		/// <summary>
		/// Gets the legacy prog id.
		/// </summary>
		/// <value>
		/// The legacy prog id.
		/// </value>
		public string LegacyProgId { get; private set; }
	}
}
