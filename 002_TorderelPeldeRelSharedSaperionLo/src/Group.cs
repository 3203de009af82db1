/*
 * Wraps one late-bound COM group object as a typed IGroup; members read, write and call the COM
 * members of the same name.
 */
using System.Diagnostics.CodeAnalysis;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
	/// <summary>
	/// Each property is read or written through the late-bound indexer on every access; nothing is
	/// cached. Users and Groups have no setter here.
	/// </summary>
	public class Group : LateBoundComObject, IGroup
	{
		public Group(object o)
			: base(o)
		{
		}

		public string Role { get { return (string)this["Role"]; } set { this["Role"] = value; } }

		public string Name { get { return (string)this["Name"]; } set { this["Name"] = value; } }

		public string Users { get { return (string)this["Users"]; } }

		public string Groups { get { return (string)this["Groups"]; } }

		public string FullName { get { return (string)this["FullName"]; } set { this["FullName"] = value; } }

		public string Description { get { return (string)this["Description"]; } set { this["Description"] = value; } }

		/// <summary>
		/// Setters and the Add and Remove calls act on the COM object directly; Save is a separate
		/// call the caller makes.
		/// </summary>
		public void Save() { this.Invoke("Save"); }

		public void AddUser(string userName) { this.Invoke("AddUser", userName); }

		public void AddGroup(string groupName) { this.Invoke("AddGroup", groupName); }

		public void RemoveUser(string userName) { this.Invoke("RemoveUser", userName); }

		public void RemoveGroup(string groupName) { this.Invoke("RemoveGroup", groupName); }

		/// <summary>
		/// Null in gives null out; a non-null COM object gets a new wrapper that the caller
		/// disposes.
		/// </summary>
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "created COM-proxy is return-value -> control goes to caller to dispose")]
		public static IGroup CreateObject(object o)
		{
			if (o == null)
				return null;
			return new Group(o);
		}

		/// <summary>
		/// The same factory returning object, which suits delegate slots of the Func&lt;object,
		/// object&gt; shape, such as the per-item factory SaperionCollection takes.
		/// </summary>
		public static object CreateObjectAsObj(object o)
		{
			return CreateObject(o);
		}
	}
}
