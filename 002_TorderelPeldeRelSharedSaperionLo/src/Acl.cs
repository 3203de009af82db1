/*
 * Wraps the archive server's late-bound COM objects behind typed interfaces for access-control
 * lists and their members, caches, drives and global pools. Each class reads and writes COM
 * properties through the base class indexer and calls COM methods through Invoke. It then casts
 * the boxed result to the declared type. In Cache, Drive and GlobalPool every member runs inside a
 * recorder scope held by a using block, so the scope closes even when the COM call or the cast
 * throws. Static CreateObject factories turn a COM object into a wrapper and map null to null. Acl
 * hands out AclMember wrappers, Drive hands out Medium wrappers and GlobalPool hands out
 * ServerPool wrappers.
 */
using System;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
  /// <summary>
  /// The Add overloads differ only in whether a rights string goes along with the name, so the COM
  /// method receives either one or two arguments in that order.
  /// </summary>
  public class Acl : LateBoundComObject, IAcl
	{
		public Acl(object o) : base(o)
		{
		}

		public IAclMember AddUser(string userName)
		{
			// AclMember.CreateObject returns null when the COM call returns null, so callers must
			// check the member before using it.
			return AclMember.CreateObject(Invoke("AddUser",new object[]{userName}));
		}

		public IAclMember AddUser(string userName, string rights)
		{
			return AclMember.CreateObject(Invoke("AddUser",new object[]{userName, rights}));
		}

		public IAclMember AddGroup(string groupName)
		{
			return AclMember.CreateObject(Invoke("AddGroup",new object[]{groupName}));
		}

		public IAclMember AddGroup(string groupName, string rights)
		{
			return AclMember.CreateObject(Invoke("AddGroup",new object[]{groupName, rights}));
		}

		public void DeleteUser(string userName)
		{
			// Whatever Invoke returns is discarded here, so a failed removal only shows if Invoke
			// throws.
			Invoke("DeleteUser",new object[]{userName});
		}

		public void DeleteGroup(string groupName)
		{
			Invoke("DeleteGroup",new object[]{groupName});
		}

		public void Save()
		{
			// Passes null as the argument list instead of an empty array; AclMember.Save below
			// uses the single-argument Invoke form for the same kind of call.
			Invoke("Save",null);
		}

		public ISaperionCollection Users
		{
			get
			{
				// Each read builds a new SaperionCollection around the COM object returned for
				// Users and passes User.CreateObjectAsObj as the factory for its items, so two
				// reads give two distinct wrappers.
				return new SaperionCollection(Property("Users"), User.CreateObjectAsObj);
			}
		}

		public ISaperionCollection Groups
		{
			get
			{
				return new SaperionCollection(Property("Groups"), Group.CreateObjectAsObj);
			}
		}

		public string Name
		{
			get
			{
				// A cast to string passes a null COM value through as null, but throws
				// InvalidCastException if the property yields any other type.
				return (string)this["Name"];
			}
			set
			{
				this["Name"] = value;
			}
		}

		public string Description
		{
			get
			{
				return (string)this["Description"];
			}
			set
			{
				this["Description"] = value;
			}
		}

#pragma warning disable 1591
 		/// <summary>
 		/// Declared to return object rather than IAcl, so callers that need the typed interface
 		/// must cast; null input maps to null, so an absent COM object never gets a wrapper.
 		/// </summary>
 		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "created COM-proxy is return-value -> control goes to caller to dispose")]
		internal static object CreateObject(object o)
		{
			if(o == null)
				return null;
 			return new Acl(o);
		}
#pragma warning restore 1591
	}

  /// <summary>
  /// Id, Name and FullName are read-only here, while Rights and ExpiryDate also write through;
  /// ExpiryDate stays a string and is never parsed in this class.
  /// </summary>
  public class AclMember : LateBoundComObject, IAclMember
	{
		public AclMember(object o) : base(o)
		{
		}

		public int Id
		{
			get
			{
				// Reads the key spelled ID in upper case. Unboxing to int throws
				// NullReferenceException when the property yields null, and InvalidCastException
				// when the value is boxed as another type such as short or long.
				return (int)this["ID"];
			}
		}

		public string Name
		{
			get
			{
				return (string)this["Name"];
			}
		}

		public string FullName
		{
			get
			{
				return (string)this["FullName"];
			}
		}

		public string Rights
		{
			get
			{
				return (string)this["Rights"];
			}
			set
			{
				this["Rights"] = value;
			}
		}

		public string ExpiryDate
		{
			get
			{
				return (string)this["ExpiryDate"];
			}
			set
			{
				this["ExpiryDate"] = value;
			}
		}

		public void Save()
		{
			Invoke("Save");
		}
#pragma warning disable 1591
 		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "created COM-proxy is return-value -> control goes to caller to dispose")]
		internal static IAclMember CreateObject(object o)
		{
			if(o == null)
				return null;
			return new AclMember(o);
		}
#pragma warning restore 1591
	}

  /// <summary>
  /// Every member opens a recorder scope with its own opcode. Getters and methods store their value
  /// on the scope just before returning it, while setters pass the new value as a set={0} detail
  /// instead.
  /// </summary>
  public class Cache : LateBoundComObject, ICache
	{
		public Cache(object o) : base(o)
		{
		}

		public string Name
		{
			get
			{
				// The using block disposes the scope on every exit path. If the read or the cast
				// throws, SetScopeReturnValue is never reached and the scope closes with no result
				// stored.
				using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.SaperionCachesModule.Name))
				{
                    var retVal = (string)this["Name"];
					recorderScope.SetScopeReturnValue(retVal);
					return retVal;
				}
			}
		}

		public int ObjectCount
		{
			get
			{
				using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.SaperionCachesModule.ObjectCount))
				{
                    var retVal = (int)this["ObjectCount"];
					recorderScope.SetScopeReturnValue(retVal);
					return retVal;
				}
			}
		}

		public int SpaceUsed
		{
			get
			{
				using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.SaperionCachesModule.SpaceUsed))
				{
                    // Unboxing needs the COM value boxed as exactly int; a boxed long or double
                    // throws InvalidCastException here.
                    var retVal = (int)this["SpaceUsed"];
					recorderScope.SetScopeReturnValue(retVal);
					return retVal;
				}
			}
		}

		public bool Default
		{
			get
			{
				using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.SaperionCachesModule.Default))
				{
                    var retVal = (bool)this["Default"];
					recorderScope.SetScopeReturnValue(retVal);
					return retVal;
				}
			}
			set
			{
				// Setters have no result to store, so the new value goes into the scope only
				// through the set={0} detail.
				using(DmsRecorder.RecordScope(Reasons.Call, OpCodes.SaperionCachesModule.Default, "set={0}", value))
				{
					this["Default"] = value;
				}
			}
		}

		public string MediaList
		{
			get
			{
				using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.SaperionCachesModule.MediaList))
				{
                    var retVal = (string)this["MediaList"];
					recorderScope.SetScopeReturnValue(retVal);
					return retVal;
				}
			}
			set
			{
				using(DmsRecorder.RecordScope(Reasons.Call, OpCodes.SaperionCachesModule.MediaList, "set={0}", value))
				{
					this["MediaList"] = value;
				}
			}
		}

		public bool Commit()
		{
			using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.SaperionCachesModule.Commit))
			{
                // Commit, Delete and Refresh all unbox the Invoke result as bool. A false result
                // is recorded and returned rather than thrown, so callers must check it.
                var retVal = (bool)Invoke("Commit");
				recorderScope.SetScopeReturnValue(retVal);
				return retVal;
			}
		}

		public bool Delete()
		{
			using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.SaperionCachesModule.Delete))
			{
                var retVal = (bool)Invoke("Delete");
				recorderScope.SetScopeReturnValue(retVal);
				return retVal;
			}
		}

		public bool Refresh()
		{
			using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.SaperionCachesModule.Refresh))
			{
                var retVal = (bool)Invoke("Refresh");
				recorderScope.SetScopeReturnValue(retVal);
				return retVal;
			}
		}
#pragma warning disable 1591
 		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "created COM-proxy is return-value -> control goes to caller to dispose")]
		internal static ICache CreateObject(object o)
		{
			if(o == null)
				return null;
			return new Cache(o);
		}
#pragma warning restore 1591
	}

  /// <summary>
  /// Path and Address getters pass a get detail, which tells their reads apart from the set={0}
  /// writes recorded under the same opcode; the other getters pass no detail.
  /// </summary>
  public class Drive : LateBoundComObject, IDrive
	{
		public Drive(object o) : base(o)
		{
		}

		public string Name
		{
			get
			{
				using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.SaperionDrivesModule.Name))
				{
                    // The COM names name and path are passed in lower case, as written, while the
                    // other properties use capitalised names.
                    var retVal = (string)this["name"];
					recorderScope.SetScopeReturnValue(retVal);
					return retVal;
				}
			}
		}

		public string Path
		{
			get
			{
				using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.SaperionDrivesModule.Path, "get"))
				{
                    var retVal = (string)this["path"];
					recorderScope.SetScopeReturnValue(retVal);
					return retVal;
				}
			}
			set
			{
				using(DmsRecorder.RecordScope(Reasons.Call, OpCodes.SaperionDrivesModule.Path, "set={0}", value))
				{
					this["path"] = value;
				}
			}
		}

		public bool HasMedium
		{
			get
			{
				using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.SaperionDrivesModule.HasMedium))
				{
                    var retVal = (bool)this["HasMedium"];
					recorderScope.SetScopeReturnValue(retVal);
					return retVal;
				}
			}
		}

		public int State
		{
			get
			{
				using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.SaperionDrivesModule.State))
				{
                    var retVal = (int)this["State"];
					recorderScope.SetScopeReturnValue(retVal);
					return retVal;
				}
			}
		}

		public string Address
		{
			get
			{
				using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.SaperionDrivesModule.Address, "get"))
				{
                    var retVal = (string)this["Address"];
					recorderScope.SetScopeReturnValue(retVal);
					return retVal;
				}
			}
			set
			{
				using(DmsRecorder.RecordScope(Reasons.Call, OpCodes.SaperionDrivesModule.Address, "set={0}", value))
				{
					this["Address"] = value;
				}
			}
		}

		public bool Formattable
		{
			get
			{
				using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.SaperionDrivesModule.Formattable))
				{
                    var retVal = (bool)this["Formattable"];
					recorderScope.SetScopeReturnValue(retVal);
					return retVal;
				}
			}
		}

		public bool IsRemovable
		{
			get
			{
				using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.SaperionDrivesModule.IsRemovable))
				{
                    var retVal = (bool)this["IsRemovable"];
					recorderScope.SetScopeReturnValue(retVal);
					return retVal;
				}
			}
		}

		public string Jukebox
		{
			get
			{
				using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.SaperionDrivesModule.Jukebox))
				{
                    var retVal = (string)this["Jukebox"];
					recorderScope.SetScopeReturnValue(retVal);
					return retVal;
				}
			}
		}

		public IMedium Medium
		{
			get
			{
				using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.SaperionDrivesModule.Medium))
				{
                    var retVal = this["Medium"];
					// Only success or fail is recorded, chosen by whether the COM property
					// returned null, so the medium object itself never goes into the record.
					recorderScope.SetScopeReturnValue(retVal != null ? "success" : "fail");
					// Api.Medium is qualified because inside Drive the simple name Medium would
					// bind to this property rather than to the type.
					return Api.Medium.CreateObject(retVal);
				}
			}
		}

		public int SizeMb
		{
			get
			{
				using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.SaperionDrivesModule.SizeMb))
				{
                    var retVal = (int)this["SizeMb"];
					recorderScope.SetScopeReturnValue(retVal);
					return retVal;
				}
			}
		}

		public string Type
		{
			get
			{
				using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.SaperionDrivesModule.Type))
				{
                    var retVal = (string)this["Type"];
					recorderScope.SetScopeReturnValue(retVal);
					return retVal;
				}
			}
		}

		public bool Delete()
		{
			using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.SaperionDrivesModule.Delete))
			{
                var retVal = (bool)Invoke("Delete");
				recorderScope.SetScopeReturnValue(retVal);
				return retVal;
			}
		}

		/// <summary>
		/// The Format overloads differ only in how many arguments reach the COM method. For
		/// Format("A", 100), the {0},{1} detail is filled with A and 100, giving A,100.
		/// </summary>
		public bool Format(string name)
		{
			using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.SaperionDrivesModule.Format, name))
			{
                var retVal = (bool)Invoke("Format", name);
				recorderScope.SetScopeReturnValue(retVal);
				return retVal;
			}
		}

		public bool Format(string name, int sizeMb)
		{
			using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.SaperionDrivesModule.Format, "{0},{1}", name, sizeMb))
			{
                var retVal = (bool)Invoke("Format", name, sizeMb);
				recorderScope.SetScopeReturnValue(retVal);
				return retVal;
			}
		}

		public bool Format(string name, int sizeMb, bool bSafeFormat)
		{
			using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.SaperionDrivesModule.Format, "{0},{1},{2}", name, sizeMb, bSafeFormat))
			{
                var retVal = (bool)Invoke("Format", name, sizeMb, bSafeFormat);
				recorderScope.SetScopeReturnValue(retVal);
				return retVal;
			}
		}

		public bool FormatMediumCopy(bool bMirror, bool bImmediate)
		{
			using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.SaperionDrivesModule.FormatMediumCopy, "{0},{1}", new object[]{bMirror, bImmediate}))
			{
                var retVal = (bool)Invoke("FormatMediumCopy", bMirror, bImmediate);
				recorderScope.SetScopeReturnValue(retVal);
				return retVal;
			}
		}

		public bool Refresh()
		{
			using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.SaperionDrivesModule.Refresh))
			{
                var retVal = (bool)Invoke("Refresh");
				recorderScope.SetScopeReturnValue(retVal);
				return retVal;
			}
		}

		/// <summary>
		/// reorgType is forwarded as a plain int and is not range-checked here. The two-argument
		/// overload adds freeSpace, while this one supplies no default for it.
		/// </summary>
		public bool Reorganize(int reorgType)
		{
			using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.SaperionDrivesModule.Reorganize, "{0}", reorgType))
			{
                var retVal = (bool)Invoke("Reorganize", reorgType);
				recorderScope.SetScopeReturnValue(retVal);
				return retVal;
			}
		}

		public bool Reorganize(int reorgType, int freeSpace)
		{
			using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.SaperionDrivesModule.Reorganize, "{0},{1}", new object[]{reorgType, freeSpace}))
			{
                var retVal = (bool)Invoke("Reorganize", reorgType, freeSpace);
				recorderScope.SetScopeReturnValue(retVal);
				return retVal;
			}
		}
#pragma warning disable 1591
 		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "created COM-proxy is return-value -> control goes to caller to dispose")]
		internal static IDrive CreateObject(object o)
		{
			if(o == null)
				return null;
			return new Drive(o);
		}
#pragma warning restore 1591
	}

	/// <summary>
	/// IDisposable is listed again beside IGlobalPool, and no Dispose is declared here, so the
	/// interface is served by what LateBoundComObject provides.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "we require both: IDisposable in typed-interface and on base-class")]
	public class GlobalPool : LateBoundComObject, IGlobalPool, IDisposable
	{
		public GlobalPool(object o) : base(o)
		{
		}

		public string Condition
		{
			get
			{
				using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.GlobalPoolModule.Condition, "get"))
				{
                    var retVal = (string)this["Condition"];
					recorderScope.SetScopeReturnValue(retVal);
					return retVal;
				}
			}
			set
			{
				// GlobalPool setters record the new value through SetScopeReturnValue before the
				// write, so the value is already on the scope even when the assignment throws.
				using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.GlobalPoolModule.Condition, "set"))
				{
					recorderScope.SetScopeReturnValue(value);
					this["Condition"] = value;
				}
			}
		}

		public bool Default
		{
			get
			{
				using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.GlobalPoolModule.Default, "get"))
				{
                    var retVal = (bool)this["Default"];
					recorderScope.SetScopeReturnValue(retVal);
					return retVal;
				}
			}
			set
			{
				using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.GlobalPoolModule.Default, "set"))
				{
					recorderScope.SetScopeReturnValue(value);
					this["Default"] = value;
				}
			}
		}

		public string Name
		{
			get
			{
				using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.GlobalPoolModule.Name, "get"))
				{
                    var retVal = (string)this["Name"];
					recorderScope.SetScopeReturnValue(retVal);
					return retVal;
				}
			}
			set
			{
				using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.GlobalPoolModule.Name, "set"))
				{
					recorderScope.SetScopeReturnValue(value);
					this["Name"] = value;
				}
			}
		}

		public IServerPool Pool
		{
			get
			{
				using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.GlobalPoolModule.Pool, "get"))
				{
					// The ServerPool wrapper is built before recording, so the success or fail
					// flag says whether a wrapper was produced; the pool itself is not recorded.
					var retVal = ServerPool.CreateObject(this["Pool"]);
					recorderScope.SetScopeReturnValue(retVal != null ? "success" : "fail");
					return retVal;
				}
			}
			set
			{
				using(DmsRecorder.RecordScope(Reasons.Call, OpCodes.GlobalPoolModule.Pool, "set"))
				{
					// Mirrors the getter, which wraps what it reads: the value passed in goes
					// through LateBoundComObject.AsNativeInterface before the write, and no value
					// is recorded on this scope.
					this["Pool"] = LateBoundComObject.AsNativeInterface(value);
				}
			}
		}

		public string Server
		{
			get
			{
				using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.GlobalPoolModule.Server, "get"))
				{
                    var retVal = (string)this["Server"];
					recorderScope.SetScopeReturnValue(retVal);
					return retVal;
				}
			}
		}

		public bool Refresh()
		{
			using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.GlobalPoolModule.Refresh))
			{
                var retVal = (bool)Invoke("Refresh");
				recorderScope.SetScopeReturnValue(retVal);
				return retVal;
			}
		}

		public bool Delete()
		{
			using(var recorderScope = DmsRecorder.RecordScope(Reasons.Call, OpCodes.GlobalPoolModule.Delete))
			{
                var retVal = (bool)Invoke("Delete");
				recorderScope.SetScopeReturnValue(retVal);
				return retVal;
			}
		}
#pragma warning disable 1591
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "created COM-proxy is return-value -> control goes to caller to dispose")]
		internal static IGlobalPool CreateObject(object o)
		{
			// A null COM object yields null instead of a wrapper. Any wrapper returned belongs to
			// the caller, who must dispose it.
			if(o == null)
				return null;
			return new GlobalPool(o);
		}
#pragma warning restore 1591
	}
}
