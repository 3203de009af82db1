/*
 * Wraps one late-bound COM user object as a typed IUser. Every property reads or writes the COM
 * property of the same name through the base indexer, and AddGroup, RemoveGroup and Save go
 * through Invoke with their arguments packed in an object array. Setters change only the COM
 * object, and Save is a separate call made after the edits. The string casts pass a null COM value
 * through, but the bool casts and Id's ToString throw on null. DfPresent parses the value's text,
 * so any integral type works: for example, a boxed int 5 becomes "5" and then 5L, while
 * non-numeric text throws FormatException.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
	/// <summary>
	/// Class to access single users defined in Saperion-configuration
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "we require both: IDisposable in typed-interface and on base-class")]
	public class User : LateBoundComObject, IUser, IDisposable
	{
		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="o">the COM-object saperion returned for this interface</param>
		public User(object o)
			: base(o)
		{
		}

		/// <summary>
		/// Groups this user/password is member of
		/// </summary>
		public string Groups { get { return (string)this["Groups"]; } }

		/// <summary>
		/// The name used for this user/password
		/// </summary>
		public string Name { get { return (string)this["Name"]; } set { this["Name"] = value; } }

		/// <summary>
		/// The fullname used for this user/password
		/// </summary>
		public string Fullname { get { return (string)this["Fullname"]; } set { this["Fullname"] = value; } }

		/// <summary>
		/// indicate wether user should be synchronized with OS-account
		/// </summary>
		public bool OsSynchr { get { return (bool)this["OSSynchr"]; } set { this["OSSynchr"] = value; } }

		/// <summary>
		/// The readable description for this user/password
		/// </summary>
		public string Description { get { return (string)this["Description"]; } set { this["Description"] = value; } }

		/// <summary>
		/// The e-mail-address assigned to this user/password
		/// </summary>
		public string EMail { get { return (string)this["EMail"]; } set { this["EMail"] = value; } }

		/// <summary>
		/// Saperions internal identifier for this user/password
		/// </summary>
		public string Id { get { return this["ID"].ToString(); } set { this["ID"] = value; } }
		
		/// <summary>
		/// the DFPresent-value of this user
		/// </summary>
		public long DfPresent { get { return long.Parse(this["DFPresent"].ToString()); } set { this["DFPresent"] = value; } }

		/// <summary>
		/// Method to call after any changes were applied to persist changes in user-configuration
		/// </summary>
		public void Save() { this.Invoke("Save", new object[0]); }

		/// <summary>
		/// The encrypted password of this user (account)
		/// </summary>
		public string Password { get { return (string)this["Password"]; } set { this["Password"] = value; } }

		/// <summary>
		/// add this user to a group
		/// </summary>
		/// <param name="group">the group</param>
		public void AddGroup(string group) { this.Invoke("AddGroup", new object[] { group }); }

		/// <summary>
		/// remove this user from a group
		/// </summary>
		/// <param name="group">the group</param>
		public void RemoveGroup(string group) { this.Invoke("RemoveGroup", new object[] { group }); }

		/// <summary>
		/// whether new password's required on next logon
		/// </summary>
		public bool PasswordRequired { get { return (bool)this["PasswordRequired"]; } set { this["PasswordRequired"] = value; } }


		/// <summary>
		/// Factory-method for early bound casting from base-class-instances.
		/// </summary>
		/// <param name="o">any COM-Proxy representing such a COM-class</param>
		/// <returns>COM-proxy wrapped by corresponding class from this API-assembly</returns>
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "created COM-proxy is return-value -> control goes to caller to dispose")]
		public static IUser CreateObject(object o) { 
			// A null proxy gives a null result rather than a wrapper around nothing, so callers
			// must test the return value.
			if (o == null) {
				return null;
			}
			// The new wrapper takes over the proxy. It is IDisposable through both its base class
			// and its interface, so the caller must dispose the returned object.
			return new User(o);
		}

		/// <summary>
		/// Factory-method for early bound casting from base-class-instances.
		/// </summary>
		/// <param name="o">any COM-Proxy representing such a COM-class</param>
		/// <returns>COM-proxy wrapped by corresponding class from this API-assembly</returns>
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "created COM-proxy is return-value -> control goes to caller to dispose")]
		public static object CreateObjectAsObj(object o)
		{
			// This has the same null rule and result as CreateObject and differs only in being
			// typed as object, for callers that need an object-returning factory.
			if (o == null) {
				return null;
			}
			// The concrete User is returned, so the caller can still cast it to IUser or
			// IDisposable.
			return new User(o);
		}
	}
}
