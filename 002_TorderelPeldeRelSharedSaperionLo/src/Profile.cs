/*
 * Wraps one late-bound COM profile (or role) object as a typed IProfile.
 */
using System.Diagnostics.CodeAnalysis;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
	/// <summary>
	/// Properties go through the late-bound indexer on every access. Changes reach the COM object
	/// at once, and Save is a separate call.
	/// </summary>
	public class Profile : LateBoundComObject, IProfile
	{
		public Profile(object o)
			: base(o)
		{
		}

		public string Name { get { return (string)this["Name"]; } set { this["Name"] = value; } }

		public string Commands { get { return (string)this["Commands"]; } set { this["Commands"] = value; } }

		public string Description { get { return (string)this["Description"]; } set { this["Description"] = value; } }

		/// <summary>
		/// The COM value must be a boxed bool: any other type throws InvalidCastException, and null
		/// throws NullReferenceException.
		/// </summary>
		public bool IsUserSpecific { get { return (bool)this["IsUserSpecific"]; } set { this["IsUserSpecific"] = value; } }

		public void Save() { this.Invoke("Save"); }

		/// <summary>
		/// Null in gives null out; the caller disposes the returned wrapper.
		/// </summary>
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "created COM-proxy is return-value -> control goes to caller to dispose")]
		public static IProfile CreateObject(object o)
		{
			if (o == null)
				return null;
			return new Profile(o);
		}
	}
}
