/*
 * Wraps the client's COM automation object, reached by late binding, and exposes its queries,
 * configuration, documents, administration, session globals and window state as typed members.
 * Nearly every member opens a DmsRecorder scope, records its inputs, calls the client by member
 * name through Invoke, the indexer or Property, records the outcome and returns it; COM results
 * are wrapped through CreateObject factories or collection classes. GuardNativeObject makes sure a
 * live, logged-in instance exists: it probes the current object with GuardAliveNativeObject,
 * creates one through the base class when none is left, and keeps a new one only if EnsureLogin
 * succeeds. The Login overloads suspend this guarding while they run, and the IsInGuardAliveBlock
 * flag makes a check that is re-entered while it runs return at once.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Saperion.Data;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Extensions;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Infrastructure;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api.Support;
using Recorder = Torderel.PeldeRel.Shared.Interfaces.Recorder;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
  /// <summary>
  /// Provides contact with the Saperion.Application COM component via late binding.
  /// (Definition of functions is in sap4dll.tlb)
  /// </summary>
  [DmsService(typeof(ISaperionApplication))]
  public class SaperionApplication : LateBoundComObject, ISaperionApplication
  {
    #region Constructor
    /// <summary>
    /// Default constructor. Initializes after a new application instance, if requested.
    /// </summary>
    public SaperionApplication()
      : base("Saperion.Application")
    {
    }
    #endregion

    #region Native object methods and properties

    /// <summary>
    /// Creates a cursor referencing the given table.
    /// </summary>
    /// <param name="table">Table name.</param>
    /// <returns>Cursor.</returns>
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "created object (COM-proxy) is return-type -> so caller has to deal with disposing")]
    public ICursor SelectQuery(string table)
    {
      // The using block ends the trace scope whether Invoke returns or throws, so every call
      // leaves a closed record.
      using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.QueriesModule.SelectQuery, table))
      {
        // The recorded outcome only tells whether the wrapper is null, so the trace shows whether
        // a cursor came back and not what it holds.
        ICursor cursor = Cursor.CreateObject(Invoke("SelectQuery", table));
        scope.SetScopeReturnValue(cursor != null ? "success" : "fail");
        return cursor;
      }
    }

    /// <summary>
    /// Creates a cursor referencing the given table, with a certain condition.
    /// </summary>
    /// <param name="table">Table name.</param>
    /// <param name="condition">Condition.</param>
    /// <returns>Cursor.</returns>
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "created object (COM-proxy) is return-type -> so caller has to deal with disposing")]
    public ICursor SelectQuery(string table, string condition)
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.QueriesModule.SelectQuery, table))
      {
        // The condition is recorded before the call, so it stays in the trace even when the client
        // rejects it and Invoke throws.
        scope.RecordInformation("Query condition: '{0}'", condition);
        ICursor cursor = Cursor.CreateObject(Invoke("SelectQuery", table, condition));
        scope.SetScopeReturnValue(cursor != null ? "success" : "fail");
        return cursor;
      }
    }

    /// <summary>
    /// Creates a cursor from a complete select statement (or a table name), the table taken from it.
    /// </summary>
    /// <param name="statement">Select statement.</param>
    /// <returns>Cursor.</returns>
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "created object (COM-proxy) is return-type -> so caller has to deal with disposing")]
    public ICursor SelectSql(string statement)
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.QueriesModule.SelectSql, statement))
      {
        ICursor cursor = Cursor.CreateObject(Invoke("SelectSQL", statement));
        scope.SetScopeReturnValue(cursor != null ? "success" : "fail");
        return cursor;
      }
    }

    /// <summary>
    /// Creates a cursor referencing the given table using the given statement.
    /// </summary>
    /// <param name="table">Table name.</param>
    /// <param name="statement">Select statement.</param>
    /// <returns>Cursor.</returns>
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "created object (COM-proxy) is return-type -> so caller has to deal with disposing")]
    public ICursor SelectSql(string table, string statement)
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.QueriesModule.SelectSql, table))
      {
        scope.RecordInformation("Query statement: '{0}'", statement);
        // Late binding resolves the member by this exact string, which is spelled "SelectSQL" and
        // not like the .NET method name.
        ICursor cursor = Cursor.CreateObject(Invoke("SelectSQL", table, statement));
        scope.SetScopeReturnValue(cursor != null ? "success" : "fail");
        return cursor;
      }
    }

    /// <summary>
    /// Creates a cursor referencing the given folder schema to select documents in folders.
    /// </summary>
    /// <param name="fileNameSdl">Directory name.</param>
    /// <returns>Cursor.</returns>
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "created object (COM-proxy) is return-type -> so caller has to deal with disposing")]
    public ICursor SelectFolder(string fileNameSdl)
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.QueriesModule.SelectFolder, fileNameSdl))
      {
        ICursor cursor = Cursor.CreateObject(Invoke("SelectFolder", fileNameSdl));
        scope.SetScopeReturnValue(cursor != null ? "success" : "fail");
        return cursor;
      }
    }

    /// <summary>
    /// Reads string entry from the system configuration.
    /// </summary>
    /// <param name="section">Config section.</param>
    /// <param name="id">Config key.</param>
    /// <param name="defaultValue">Default, if not found.</param>
    /// <returns>Value.</returns>
    public string ReadString(string section, string id, string defaultValue)
    {
      // The trace argument reads "[section] id=default"; for section "Paths", id "Temp" and
      // default "C:\Tmp" it is "[Paths] Temp=C:\Tmp".
      using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.ConfigurationModule.ReadString, string.Format("[{0}] {1}={2}", section, id, defaultValue)))
      {
        // The cast lets a null result through unchanged but throws InvalidCastException if the
        // client returns a value that is not a string.
        string readString = (string) Invoke("ReadString", section, id, defaultValue);
        scope.SetScopeReturnValue(readString);
        return readString;
      }
    }

    /// <summary>
    /// Writes a string value to the system configuration.
    /// </summary>
    /// <param name="section">Config section.</param>
    /// <param name="id">Config key.</param>
    /// <param name="value">Value.</param>
    public void WriteString(string section, string id, string value)
    {
      using (DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.ConfigurationModule.WriteString, string.Format("[{0}] {1}={2}", section, id, value)))
      {
        // The fourth argument is the entry kind; this overload always passes 0, while the IniType
        // overload passes the enum's integer value in the same position.
        Invoke("WriteString", section, id, value, 0);
      }
    }

    /// <summary>
    /// Writes a string value to the system configuration using an entry-<see cref="IniType"/>.
    /// </summary>
    /// <param name="section">Config section.</param>
    /// <param name="id">Config key.</param>
    /// <param name="value">Value.</param>
    /// <param name="type">Kind of the config-entry.</param>
    public void WriteString(string section, string id, string value, IniType type)
    {
      using (DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.ConfigurationModule.WriteString, string.Format("[{0}] {1}={2} ({3})", section, id, value, type)))
      {
        // The enum is cast to int so that the late-bound call receives a plain integer rather than
        // a .NET enum value.
        Invoke("WriteString", section, id, value, (int) type);
      }
    }


    /// <summary>
    /// Returns the client's string result rather than a cursor, and is traced under the SelectDoc op
    /// code with "table/mask" as argument, for example "INVOICES/IDX".
    /// </summary>
    public string SelectDoc(string table, string mask, string condition)
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.QueriesModule.SelectDoc, string.Format("{0}/{1}", table, mask)))
      {
        scope.RecordInformation("Query condition: '{0}'", condition);
        // A null string counts as "fail" in the trace; an empty string counts as "success".
        string selectDoc = (string)Invoke("SelectDoc", table, mask, condition);
        scope.SetScopeReturnValue(selectDoc != null ? "success" : "fail");
        return selectDoc;
      }
    }

    /// <summary>
    /// Same call without a condition; this overload is traced under the SelectDoc op code and
    /// records no condition.
    /// </summary>
    public string SelectDoc(string table, string mask)
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.QueriesModule.SelectDoc, string.Format("{0}/{1}", table, mask)))
      {
        string selectDoc = (string)Invoke("SelectDoc", table, mask);
        scope.SetScopeReturnValue(selectDoc != null ? "success" : "fail");
        return selectDoc;
      }
    }

    /// <summary>
    /// Creates a new document instance.
    /// </summary>
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "created object (COM-proxy) is return-type -> so caller has to deal with disposing")]
    public IDocument CreateDoc()
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.ArchivingModule.CreateDoc, ""))
      {
        // The client method takes no arguments, so the trace argument is an empty string.
        IDocument doc = Document.CreateObject(Invoke("CreateDoc"));
        scope.SetScopeReturnValue(doc != null ? "success" : "fail");
        return doc;
      }
    }

    /// <summary>
    /// Unlike most members, this calls the client without a trace scope and returns its string for
    /// the table unchanged.
    /// </summary>
    public string Masks(string table)
    {
      return (string)Invoke("Masks", table);
    }

    public string Databases
    {
      get
      {
        using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.ConfigurationModule.Databases, ""))
        {
          // The indexer reads a named property of the client object, whereas Invoke calls a named
          // method.
          string databases = (string)this["Databases"];
          scope.SetScopeReturnValue(databases);
          return databases;
        }
      }
    }

    /// <summary>
    /// List of all DDC fields of a database.
    /// </summary>
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "created object (COM-proxy) is return-type -> so caller has to deal with disposing")]
    public ISaperionCollection DdcFields(string database)
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.ConfigurationModule.DdcFields, database))
      {
        // Property with an argument reads a parameterised property; the collection wraps each item
        // with DdcField.CreateObject, and Count is read at once only to build the trace text.
        ISaperionCollection ddcFields = new SaperionCollection(Property("DDCFields", database), DdcField.CreateObject);
        scope.SetScopeReturnValue(string.Format("{0} has {1} DDC fields", database, ddcFields.Count));
        return ddcFields;
      }
    }

    /// <summary>
    /// List of top level windows.
    /// </summary>
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "created object (COM-proxy) is return-type -> so caller has to deal with disposing")]
    public ISaperionCollection TopLevelWindows()
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.GuiModule.TopLevelWindows, ""))
      {
        // The type has to be fully qualified because inside this class the name TopLevelWindows
        // refers to this method, which hides the type of the same name.
        ISaperionCollection windows = new SaperionCollection(Property("TopLevelWindows"), global::Torderel.PeldeRel.Shared.Saperion.LowLevel.Api.TopLevelWindows.CreateObject);
        scope.SetScopeReturnValue(string.Format("Found {0} top level windows", windows.Count));
        return windows;
      }
    }

    /// <summary>
    /// List of top level forms.
    /// </summary>
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "created object (COM-proxy) is return-type -> so caller has to deal with disposing")]
    public ISaperionCollection Forms()
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.GuiModule.Forms, ""))
      {
        // Each form in the collection is wrapped as a mask through Mask.CreateObject.
        ISaperionCollection formNames = new SaperionCollection(Property("Forms"), Mask.CreateObject);
        scope.SetScopeReturnValue(string.Format("Found {0} forms", formNames.Count));
        return formNames;
      }
    }

    /// <summary>
    /// Gets scope and state of the actual session.
    /// </summary>
    public string DocDefinition
    {
      get
      {
        using (DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.SessionModule.DocDefinition, ""))
        {
          // Unlike most getters, this one records no return value, so only the fact that it was
          // read appears in the trace.
          return (string)this["DocDefinition"];
        }
      }
    }

    /// <summary>
    /// Gets scope and state of the actual session.
    /// </summary>
    public string IndexMask
    {
      get
      {
        using (DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.SessionModule.IndexMask, ""))
        {
          // Like DocDefinition, the value is returned without being recorded.
          return (string)this["IndexMask"];
        }
      }
    }

    public void ShowWindow(int show)
    {
      // The invariant culture keeps the trace text free of thread-culture formatting;
      // GuardAliveNativeObject calls this method with 0.
      using (DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.GuiModule.ShowWindow, show.ToString(CultureInfo.InvariantCulture)))
      {
        Invoke("ShowWindow", show);
      }
    }

    /// <summary>
    /// FindMask, FindMaskByName, OpenQuery and UserQuery are not traced; each wraps the client's
    /// result as a mask.
    /// </summary>
    public IMask FindMask(string title)
    {
      return Mask.CreateObject(Invoke("FindMask", title));
    }

    public IMask FindMaskByName(string filename)
    {
      return Mask.CreateObject(Invoke("FindMaskByName", filename));
    }

    public IMask OpenQuery(string dbname, string mask)
    {
      return Mask.CreateObject(Invoke("OpenQuery", dbname, mask));
    }

    /// <param name="dbname">Database.</param>
    /// <param name="mask">Mask.</param>
    /// <returns>Query-Dialog.</returns>
    public IMask UserQuery(string dbname, string mask)
    {
      return Mask.CreateObject(Invoke("UserQuery", dbname, mask));
    }

    /// <summary>
    /// Active user.
    /// </summary>
    public string UserName
    {
      get
      {
        // Several user members share the CurrentUser op code, so the trace argument "UserName" is
        // what tells them apart.
        using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.SessionModule.CurrentUser, "UserName"))
        {
          string userName = (string)this["UserName"];
          scope.SetScopeReturnValue(userName);
          return userName;
        }
      }
    }

    /// <summary>
    /// Active user's full name.
    /// </summary>
    public string UserFullName
    {
      get
      {
        using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.SessionModule.CurrentUser, "UserFullName"))
        {
          // EnsureLogin also reads this property after a login attempt, only to record its value.
          string userFullName = (string)this["UserFullName"];
          scope.SetScopeReturnValue(userFullName);
          return userFullName;
        }
      }
    }

    public string Version
    {
      get
      {
        using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.ConfigurationModule.Version, ""))
        {
          // The product version string is returned exactly as the client reports it.
          string productVersion = (string)this["Version"];
          scope.SetScopeReturnValue(productVersion);
          return productVersion;
        }
      }
    }

    public bool Offline
    {
      get
      {
        using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.SessionModule.Offline, ""))
        {
          // Unboxing to bool throws if the client returns null or any type other than bool.
          bool offline = (bool)this["Offline"];
          scope.SetScopeReturnValue(offline);
          return offline;
        }
      }
    }


    /// <summary>
    /// Gets caption of the DMS-Client.
    /// </summary>
    public string Title
    {
      get
      {
        using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.GuiModule.Title, ""))
        {
          // Like the other caption getters, this records the caption text as the scope's return
          // value.
          string title = (string)this["Title"];
          scope.SetScopeReturnValue(title);
          return title;
        }
      }
    }

    /// <summary>
    /// Gets caption of the statusline in DMS.
    /// </summary>
    public string StatusLine
    {
      get
      {
        using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.GuiModule.StatusLine, ""))
        {
          string statusLine = (string)this["StatusLine"];
          scope.SetScopeReturnValue(statusLine);
          return statusLine;
        }
      }
    }

    /// <summary>
    /// Provides window login without warning window. Takes account of UserKind enum type.
    /// </summary>
    /// <param name="user">Name of user </param>
    public void Login(string user)
    {
      // The scopes are disposed in reverse order, so guarding is turned back on before the trace
      // scope closes; while the guard is active, GuardNativeObject returns the current object
      // without liveness checks or EnsureLogin.
      using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.SessionModule.Login, "Login(1)"))
      using (DisableGuardNativeObject.Guard(this))
      {
        // Only the user name goes into the trace; this overload has no password.
        scope.RecordInformation("Username:'{0}'", user);
        Invoke("Login", user);
      }
    }

    /// <summary>
    /// Provides window login without warning window. Takes account of UserKind enum type.
    /// </summary>
    /// <param name="user">Name of user.</param>
    /// <param name="passwd">Password of user.</param>
    public void Login(string user, string passwd)
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.SessionModule.Login, "Login(2)"))
      using (DisableGuardNativeObject.Guard(this))
      {
        // Only the password's length is recorded, never its text; a null password throws
        // NullReferenceException here, before the client is called.
        scope.RecordInformation("Username:'{0}', PW with {1} characters", user, passwd.Length);
        Invoke("Login", user, passwd);
      }
    }

    /// <summary>
    /// Provides window login without warning window. Takes account of UserKind enum type.
    /// </summary>
    /// <param name="user">Name of user.</param>
    /// <param name="passwd">Password of user.</param>
    /// <param name="userKind">Userkind (-1=Benutzer mit Mehrfachlizenz).</param>
    public void Login(string user, string passwd, int userKind)
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.SessionModule.Login, "Login(3)"))
      using (DisableGuardNativeObject.Guard(this))
      {
        // The user kind is recorded and passed on unchanged as the third argument.
        scope.RecordInformation("Username:'{0}', PW with {1} characters, Userkind:{2}", user, passwd.Length, userKind);
        Invoke("Login", user, passwd, userKind);
      }
    }

    /// <summary>
    /// Provides window login without warning window. Takes account of UserKind enum type.
    /// </summary>
    /// <param name="user">Name of user.</param>
    /// <param name="passwd">Password of user.</param>
    /// <param name="userKind">Userkind (-1=Benutzer mit Mehrfachlizenz).</param>
    /// <param name="multiple">Several use of same identity (user).</param>
    public void Login(string user, string passwd, int userKind, bool multiple)
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.SessionModule.Login, "Login(4)"))
      using (DisableGuardNativeObject.Guard(this))
      {
        // The multiple flag is passed as a boolean fourth argument after the user kind.
        scope.RecordInformation("Username:'{0}', PW with {1} characters, Userkind:{2}, Multiple:{3}", user, passwd.Length, userKind, multiple);
        Invoke("Login", user, passwd, userKind, multiple);
      }
    }

    /// <summary>
    /// Provides window login without warning window. Takes account of UserKind enum type.
    /// </summary>
    /// <param name="user">Name of user.</param>
    /// <param name="passwd">Password of user.</param>
    /// <param name="userKind">Userkind (-1=Benutzer mit Mehrfachlizenz).</param>
    /// <param name="multiple">Several use of same identity (user).</param>
    /// <param name="client">Client for multiple clients with MutliSight.</param>
    public void Login(string user, string passwd, int userKind, bool multiple, string client)
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.SessionModule.Login, "Login(5)"))
      using (DisableGuardNativeObject.Guard(this))
      {
        // The client string is the fifth argument; all five values are passed in the same order in
        // which they are recorded.
        scope.RecordInformation("Username:'{0}', PW with {1} characters, Userkind:{2}, Multiple:{3}, Client:'{4}'", user, passwd.Length,
          userKind, multiple, client);
        Invoke("Login", user, passwd, userKind, multiple, client);
      }
    }

    /// <summary>
    /// Allow user logout of DMS.
    /// </summary>
    public void Logout()
    {
      using (DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.SessionModule.Logout, "Logout"))
      {
        // Unlike the Login overloads, logout runs without DisableGuardNativeObject.
        Invoke("Logout");
      }
    }

    /// <summary>
    /// Returns stored text content of active (selected) SAPERION-FILE-Object resp. FILE-resource.
    /// </summary>
    /// <param name="filename">Name of the file.</param>
    /// <returns>Filecontent as text.</returns>
    public string FileText(string filename)
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.ArchivingModule.FileText, filename))
      {
        string ret = (string)Invoke("FileText", filename);
        // Only the length is recorded, so the file's content stays out of the trace; a null result
        // is recorded with 0 characters.
        scope.SetScopeReturnValue(string.Format("Filetext containing {0} characters", ret != null ? ret.Length : 0));
        return ret;
      }
    }

    /// <summary>
    /// Current user.
    /// </summary>
    public IUser CurrentUser
    {
      get
      {
        using (DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.SessionModule.CurrentUser, "CurrentUser"))
        {
          // The COM property is wrapped as a user; no return value is recorded.
          return User.CreateObject(this["CurrentUser"]);
        }
      }
    }

    /// <summary>
    /// Search group with given name.
    /// </summary>
    public IGroup SearchGroup(string name)
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.AdministrationModule.SearchGroup, name))
      {
        // A null wrapper is recorded as "fail", so a name that does not exist shows up in the
        // trace.
        IGroup searchGroup = Group.CreateObject(Invoke("SearchGroup", name));
        scope.SetScopeReturnValue(searchGroup != null ? "success" : "fail");
        return searchGroup;
      }
    }

    /// <summary>
    /// Search user with given name.
    /// </summary>
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "created object (COM-proxy) is return-type -> so caller has to deal with disposing")]
    public IUser SearchUser(string name)
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.AdministrationModule.SearchUser, name))
      {
        // Same pattern as SearchGroup, but the result is wrapped as a user.
        IUser searchUser = User.CreateObject(Invoke("SearchUser", name));
        scope.SetScopeReturnValue(searchUser != null ? "success" : "fail");
        return searchUser;
      }
    }

    /// <summary>
    /// Search profile with given name.
    /// </summary>
    public IProfile SearchProfile(string name)
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.AdministrationModule.SearchProfile, name))
      {
        // The result is wrapped as a profile.
        IProfile searchProfile = Profile.CreateObject(Invoke("SearchProfile", name));
        scope.SetScopeReturnValue(searchProfile != null ? "success" : "fail");
        return searchProfile;
      }
    }

    /// <summary>
    /// Search role with given name.
    /// </summary>
    public IProfile SearchRole(string name)
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.AdministrationModule.SearchRole, name))
      {
        // Roles are returned as the same profile wrapper that SearchProfile uses, with the
        // client's SearchRole member behind it.
        IProfile searchRole = Profile.CreateObject(Invoke("SearchRole", name));
        scope.SetScopeReturnValue(searchRole != null ? "success" : "fail");
        return searchRole;
      }
    }

    /// <summary>
    /// Creates global variable as type of string with given name in actual session scope.
    /// </summary>
    public bool CreateGlobal(string glblName)
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.SessionModule.CreateGlobal, glblName))
      {
        // The client's boolean answer is unboxed, recorded and returned as it is.
        bool createGlobal = (bool)Invoke("CreateGlobal", glblName);
        scope.SetScopeReturnValue(createGlobal);
        return createGlobal;
      }
    }

    /// <summary>
    /// Set value to global variable.
    /// </summary>
    public bool SetGlobal(string glblName, object val)
    {
      // The trace argument reads "name | value", for example "Counter | 5"; a null value formats
      // as empty text, giving "Counter | ".
      using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.SessionModule.SetGlobal, string.Format("{0} | {1}", glblName, val)))
      {
        bool setGlobal = (bool)Invoke("SetGlobal", glblName, val);
        scope.SetScopeReturnValue(setGlobal);
        return setGlobal;
      }
    }

    /// <summary>
    /// Gets value from string variable in actual session scope.
    /// </summary>
    public string GetGlobal(string glblName)
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.SessionModule.GetGlobal, glblName))
      {
        string val = (string)Invoke("GetGlobal", glblName);
        // Null and empty values are both recorded as "<null>", but the caller still gets the
        // original value, null or empty.
        scope.SetScopeReturnValue(string.IsNullOrEmpty(val) ? "<null>" : val);
        return val;
      }
    }

    /// <summary>
    /// Deletes a value from string variable in actual session scope.
    /// </summary>
    public bool DeleteGlobal(string glblName)
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.SessionModule.DeleteGlobal, glblName))
      {
        // The boolean from the client is recorded and returned unchanged.
        bool delGlobal = (bool)Invoke("DeleteGlobal", glblName);
        scope.SetScopeReturnValue(delGlobal);
        return delGlobal;
      }
    }

    /// <summary>
    /// Search access control list with given name.
    /// </summary>
    public IAcl SearchAcl(string name)
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.AdministrationModule.SearchAcl, name))
      {
        // The client member is spelled "SearchACL"; the explicit cast throws InvalidCastException
        // if the wrapper does not implement IAcl.
        IAcl aclObject = (IAcl)Acl.CreateObject(Invoke("SearchACL", name));
        scope.SetScopeReturnValue(aclObject != null ? "success" : "fail");
        return aclObject;
      }
    }

    /// <summary>
    /// List all access control lists.
    /// </summary>
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "created object (COM-proxy) is return-type -> so caller has to deal with disposing")]
    public ISaperionAclCollection Acls
    {
      get
      {
        using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.AdministrationModule.Acls, ""))
        {
          // The raw property value is kept so that a null result can be told apart from an empty
          // list in the trace.
          object propertyReturnValue = Property("ACLs");
          var collection = new SaperionAclCollection(propertyReturnValue, Acl.CreateObject);
          // A null property is recorded as -1, otherwise the item count; for example an empty list
          // records 0 and a missing one records -1, yet a collection object is returned in both
          // cases.
          scope.SetScopeReturnValue(propertyReturnValue != null ? collection.Count : -1);
          return collection;
        }
      }
    }

    public bool IsIndexMask(string maskName)
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.ConfigurationModule.IsIndexMask, maskName))
      {
        // Unboxing throws if the client returns anything other than bool.
        bool isIndexMask = (bool)Invoke("IsIndexMask", maskName);
        scope.SetScopeReturnValue(isIndexMask);
        return isIndexMask;
      }
    }

    /// <param name="sub">Unknown.</param>
    /// <param name="arg">Unknown.</param>
    /// <returns>Unknown.</returns>
    public object RunScript(string sub, object arg)
    {
      using (DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.SessionModule.RunScript, sub))
      {
        // The client's result is returned raw and unwrapped, and it is not recorded.
        return Invoke("RunScript", sub, arg);
      }
    }

    /// <param name="context">Context.</param>
    /// <param name="initialStartValue"> > 0 if valid.</param>
    /// <returns> > 0 if valid.</returns>
    public int GetUniqueId(string context, int initialStartValue)
    {
      // The trace argument reads "context/start", for example "Invoice/1000"; the int unboxing
      // throws if the client returns any other type.
      using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.ArchivingModule.GetUniqueId, string.Format("{0}/{1}", context, initialStartValue)))
      {
        int uid = (int)Invoke("GetUniqueId", context, initialStartValue);
        scope.SetScopeReturnValue(uid);
        return uid;
      }
    }

    /// <summary>
    /// Determines the ID of the client being used. (Defined in file DMSSYS.INI in section [CLIENTS].)
    /// </summary>
    public int SysClient
    {
      get
      {
        using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.SessionModule.CurrentTenant, "SysClient"))
        {
          // The integer client id is read from the client property and recorded.
          int sysClient = (int)this["SysClient"];
          scope.SetScopeReturnValue(sysClient);
          return sysClient;
        }
      }
    }

    /// <summary>
    /// Determines the ID of the client being used. (Defined in file DMSSYS.INI in section [CLIENTS].)
    /// </summary>
    public string SysClientSuffix
    {
      get
      {
        using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.SessionModule.CurrentTenant, "SysClientSuffix"))
        {
          // The same client property is read again here rather than through SysClient, so this
          // trace holds only the suffix.
          int sysClient = (int)this["SysClient"];
          string suffix = "";
          // A zero or negative id gives no suffix at all; only positive ids get one.
          if (sysClient > 0)
          {
            // The id is written as lower-case hexadecimal after an underscore: 10 gives "_a", 16
            // gives "_10" and 255 gives "_ff".
            suffix = string.Format("_{0:x}", sysClient);
          }
          scope.SetScopeReturnValue(suffix);
          return suffix;
        }
      }
    }

    /// <summary>
    /// Nearly same than Login(), but provides password crypt for security.
    /// </summary>
    /// <param name="process">Name of user.</param>
    /// <param name="param">Password of user.</param>
    /// <param name="processKind">(User-kind).</param>
    /// <param name="multiple">Several use of same identity (user).</param>
    /// <param name="param2">Client for with MutliSight.</param>
    /// <param name="returnValue">(0 if successful, -1 if login dialog chancelled by user).</param>
    public void GetSafeProcess(string process, string param, int processKind, bool multiple, string param2,
      string returnValue)
    {
      // Every copied value except multiple is overwritten from configuration below, so process,
      // param, processKind and param2 as passed in do not reach the client; returnValue is used as
      // the configuration section name.
      bool multiple2 = multiple;
      string param3 = param2;
      int procId = processKind;
      string param4 = param;
      bool multi = multiple2;
      string proc = process;

      // The user name comes from the "User" entry of that section, with "OCR" when the entry is
      // missing.
      proc = ReadString(returnValue, "User", "OCR");
      // This entry is read through Invoke directly rather than ReadString, so no trace scope
      // records its value or default.
      param4 = (string)Invoke("ReadString", returnValue, "Key", "PLACEHOLDER_KEY");
      // The "Mandant" entry becomes the fifth Login argument; when missing it defaults to an empty
      // string.
      param3 = ReadString(returnValue, "Mandant", "");

      // Three builders with capacity 50 are passed to DllImportSap.A; enKey starts empty,
      // plainText holds the entry read above and initVector the "InitVector" entry.
      var enKey = new System.Text.StringBuilder(50);
      enKey.Insert(0, "");
      var plainText = new System.Text.StringBuilder(50);
      plainText.Insert(0, param4);
      var initVector = new System.Text.StringBuilder(50);
      initVector.Insert(0, ReadString(returnValue, "InitVector", "PLACEHOLDER_INIT_VECTOR"));
      // int.Parse uses the current culture and throws FormatException if the "userKind" entry is
      // not an integer; the default is "20".
      procId = int.Parse(ReadString(returnValue, "userKind", "20"));

      DllImportSap.A(enKey, plainText, initVector);

      // Whatever enKey holds after DllImportSap.A is sent as the password; this call bypasses the
      // Login overloads, so it has no trace scope and no DisableGuardNativeObject guard.
      Invoke("Login", proc, enKey.ToString(), procId, multi, param3);

    }

    /// <summary>
    /// List all groups.
    /// </summary>
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "created object (COM-proxy) is return-type -> so caller has to deal with disposing")]
    public ISaperionGroupCollection Groups
    {
      get
      {
        using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.AdministrationModule.Groups, ""))
        {
          // Same pattern as Acls: the raw value is kept so that a null property is recorded as -1.
          object propertyReturnValue = Property("Groups");
          var collection = new SaperionGroupCollection(propertyReturnValue, Group.CreateObject);
          scope.SetScopeReturnValue(propertyReturnValue != null ? collection.Count : -1);
          return collection;
        }
      }
    }

    /// <summary>
    /// List all users.
    /// </summary>
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "created object (COM-proxy) is return-type -> so caller has to deal with disposing")]
    public ISaperionUserCollection Users
    {
      get
      {
        using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.AdministrationModule.Users, ""))
        {
          // Items are wrapped as users; a null property is recorded as -1, otherwise the count.
          object propertyReturnValue = Property("Users");
          ISaperionUserCollection collection = new SaperionUserCollection(propertyReturnValue, User.CreateObject);
          scope.SetScopeReturnValue(propertyReturnValue != null ? collection.Count : -1);
          return collection;
        }
      }
    }


    /// <summary>
    /// List all profiles.
    /// </summary>
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "created object (COM-proxy) is return-type -> so caller has to deal with disposing")]
    public ISaperionProfileCollection Profiles
    {
      get
      {
        using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.AdministrationModule.Profiles, ""))
        {
          // Items are wrapped as profiles; the null and count rules are the same as for Groups.
          object propertyReturnValue = Property("Profiles");
          var collection = new SaperionProfileCollection(propertyReturnValue, Profile.CreateObject);
          scope.SetScopeReturnValue(propertyReturnValue != null ? collection.Count : -1);
          return collection;
        }
      }
    }

    /// <summary>
    /// Adds group with given name. Note: Saperion does however not create groups with the same name, but throws COM exception.
    /// </summary>
    public void AddGroup(string groupName)
    {
      using (DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.AdministrationModule.AddGroup, groupName))
      {
        // The name is passed straight to the client; errors from the client propagate to the
        // caller as exceptions.
        Invoke("AddGroup", groupName);
      }
    }

    /// <summary>
    /// Adds user with given name. Note: Saperion does however not create users with the same name, but throws COM exception.
    /// </summary>
    public void AddUser(string userName)
    {
      using (DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.AdministrationModule.AddUser, userName))
      {
        Invoke("AddUser", userName);
      }
    }

    /// <summary>
    /// Adds role with given name. Note: Saperion does however not create roles with the same name, but throws COM exception.
    /// </summary>
    public void AddRole(string roleName)
    {
      using (DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.AdministrationModule.AddRole, roleName))
      {
        Invoke("AddRole", roleName);
      }
    }

    /// <summary>
    /// Adds acl with given name. Note: Saperion does however not create acls with the same name, but throws COM exception.
    /// </summary>
    public void AddAcl(string aclName)
    {
      using (DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.AdministrationModule.AddAcl, aclName))
      {
        // The client member name is "AddACL", spelled in capitals.
        Invoke("AddACL", aclName);
      }
    }

    /// <summary>
    /// Deletes group with given name.
    /// </summary>
    public void DeleteGroup(string groupName)
    {
      using (DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.AdministrationModule.DeleteGroup, groupName))
      {
        // Deletion is by name only; the client's result is not read or recorded.
        Invoke("DeleteGroup", groupName);
      }
    }

    /// <summary>
    /// Deletes user with given name.
    /// </summary>
    public void DeleteUser(string userName)
    {
      using (DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.AdministrationModule.DeleteUser, userName))
      {
        Invoke("DeleteUser", userName);
      }
    }

    /// <summary>
    /// Deletes role with given name.
    /// </summary>
    public void DeleteRole(string roleName)
    {
      using (DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.AdministrationModule.DeleteRole, roleName))
      {
        Invoke("DeleteRole", roleName);
      }
    }

    /// <summary>
    /// Deletes acl with given name.
    /// </summary>
    public void DeleteAcl(string aclName)
    {
      using (DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.AdministrationModule.DeleteAcl, aclName))
      {
        Invoke("DeleteAcl", aclName);
      }
    }

    /// <summary>
    /// Determines the actual user`s access privileges.
    /// </summary>
    public string EffectiveUserIDs
    {
      get
      {
        using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.SessionModule.EffectiveUserIDs, ""))
        {
          // The value is the client's string, recorded and returned unchanged.
          string userIDs = (string)this["EffectiveUserIDs"];
          scope.SetScopeReturnValue(userIDs);
          return userIDs;
        }
      }
    }

    /// <summary>
    /// Trys to logout, but if no connection is present, dms-client session is not closed.
    /// Then login window will be shown, so user can change login-data. Needed for offline scenarios.
    /// </summary>
    public void ShowLogin()
    {
      using (DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.SessionModule.ShowLogin, ""))
      {
        // Goes straight to the client's ShowLogin member, with no guard override like the one the
        // Login overloads use.
        Invoke("ShowLogin");
      }
    }

    /// <summary>
    /// Set to false to avoid DMS error message boxes.
    /// </summary>
    public bool ErrorsEnabled
    {
      get
      {
        using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.SessionModule.ErrorsEnabled, "Get"))
        {
          // The getter unboxes to bool and throws if the client property holds another type.
          bool errorsEnabled = (bool)this["ErrorsEnabled"];
          scope.SetScopeReturnValue(errorsEnabled);
          return errorsEnabled;
        }
      }
      set
      {
        // bool formats as "True" or "False", so the trace reads for example "Set(False)".
        using (DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.SessionModule.ErrorsEnabled, string.Format("Set({0})", value)))
        {
          // Assigning through the indexer writes the named property on the client object.
          this["ErrorsEnabled"] = value;
        }
      }
    }

    public void UserExport(string path)
    {
      using (DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.AdministrationModule.UserExport, path))
      {
        // The path is passed to the client unchanged and also recorded as the trace argument.
        Invoke("UserExport", path);
      }
    }

    /// <summary>
    /// If event log writing is switched on (check with ["Eventlog"]), provides TimeStamp, current DMS-user ID, application module, title, notes and kind in eventlog.
    /// </summary>
    public void WriteEventLog(string title, string note, int kind)
    {
      // The trace puts the kind first: kind 1, title "Import" and note "done" give "1:
      // Import/done".
      using (DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.AdministrationModule.WriteEventLog, string.Format("{2}: {0}/{1}", title, note, kind)))
      {
        Invoke("WriteEventLog", title, note, kind);
      }
    }

    /// <summary>
    /// If event log writing is switched on (check with ["Eventlog"]), provides TimeStamp, current DMS-user ID, application module, title and notes in DMS.
    /// </summary>
    public void WriteEventLog(string title, string note)
    {
      using (DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.AdministrationModule.WriteEventLog, string.Format("{0}/{1}", title, note)))
      {
        // This overload passes only title and note, so the client's own default applies for the
        // kind.
        Invoke("WriteEventLog", title, note);
      }
    }

    public ShowTypes WindowState()
    {
      ShowTypes ret = default(ShowTypes);
      // The scope is opened with this object attached, unlike the plain text scopes above.
      using (var scope = DmsRecorder.RecordScope(Reasons.Application, Recorder.OpCodes.GuiModule.WindowState, null, null, this))
      {
        // Reads the native object through AsNativeObjectSupplier and calls it dynamically rather
        // than through Invoke.
        dynamic nativeObject = this.AsNativeObjectSupplier().NativeObject;
        if (nativeObject != null)
        {
          // The dynamic result is converted to int at run time; a result that cannot be converted
          // throws here.
          int windowState = nativeObject.WindowState();
          // A value not defined in ShowTypes leaves ret at its default; for example a state of 7
          // returns default(ShowTypes) unless ShowTypes defines 7.
          if (Enum.IsDefined(typeof(ShowTypes), windowState))
          {
            ret = (ShowTypes)windowState;
          }
        }
        else
        {
          // With no native object the default state is returned and only this note marks the cause
          // in the trace.
          scope.RecordInformation("NO native-application!");
        }
        scope.SetScopeReturnValue(string.Format("window-state = {0}", ret));
      }
      return ret;
    }

    #endregion

    #region Worker methods

    /// <summary>
    /// Verifies all necessary actions to provide to have a native object available for further use.
    /// </summary>
    /// <param name="progId">(optional) Different prog-id to process to connect to.</param>
    /// <returns>Native object.</returns>
    /// <remarks>
    /// Default implementation executes the 'EnsureObject' function, if no native object available, otherwise does reset application.
    /// </remarks>
    public override object GuardNativeObject(string progId = null)
    {
      // Obj is the object currently held; it is read before the flag check so that a disabled
      // guard returns it untouched.
      var nativeObject = Obj;
      // DisableGuarding is set while a Login overload runs, so that login neither checks liveness
      // nor starts EnsureLogin.
      if (DisableGuarding)
      {
        return nativeObject;
      }

      if (nativeObject != null)
      {
        GuardAliveNativeObject(nativeObject);
        // The liveness check may reset the object, which replaces or clears Obj, so the local copy
        // must be refreshed before the null test.
        nativeObject = Obj; // object might be altered in 'GuardAliveNativeObject'
      }

      if (nativeObject == null)
      {
        // effectively create first instance:
        nativeObject = base.GuardNativeObject("Saperion.Application");
        // The fresh instance is probed too, which may already try a login if it reports an empty
        // full user name.
        GuardAliveNativeObject(nativeObject);

        // The new instance is stored in Obj only after a confirmed login, so Obj never holds an
        // instance whose login failed.
        if (EnsureLogin())
        {
          Obj = nativeObject;
        }
        else
        {
          // discard login-failed instance
          Dispose();
          // Clearing Obj makes the next guarded call start again from creation instead of reusing
          // the discarded instance.
          Obj = nativeObject = null;
        }
      }

      return nativeObject;
    }

    /// <summary>
    /// Called from <see cref="ResetNativeObject"/>, before new object is instantiated.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // The release is attempted before base.Dispose, and the finally block runs base.Dispose
      // whether or not it succeeds.
      try
      {
        // try to dispose current native object
        if (NativeObject != null)
        {
          Marshal.ReleaseComObject(NativeObject);
        }
      }
      catch (Exception ex)
      {
        // IsSystemException decides what is fatal: those exceptions are rethrown, all others from
        // the release are swallowed.
        if (ex.IsSystemException())
        {
          throw;
        }
        // ignore
      }
      finally
      {
        base.Dispose(disposing);
      }
    }

#endregion

    #region Helper methods

    /// <summary>
    /// Set while a liveness check runs; the check calls back into this object, and the flag turns
    /// such a nested check into an immediate return.
    /// </summary>
    private bool IsInGuardAliveBlock { get; set; }

    private void GuardAliveNativeObject(object nativeApplication)
    {
      // Callers pass Obj only after a null test or the result of base creation, so a null here is
      // reported as an argument error rather than probed.
      if (nativeApplication == null)
      {
        throw new ArgumentNullException("nativeApplication", "NO nativeApplication given!");
      }

      if (IsInGuardAliveBlock)
      {
        // avoid recursion
        return;
      }
      try
      {
        // The flag is set inside try so that the finally block always clears it, even when the
        // probe throws or a reset fails.
        IsInGuardAliveBlock = true;

        // check if communication is still available (take a property that is definitely available (and not heavy loading)
        if (string.IsNullOrEmpty(nativeApplication.GetType().InvokeMember("UserFullName", System.Reflection.BindingFlags.GetProperty, null, nativeApplication, null) as string))
        {
          // full-name is empty => consider as 'not-logged-on' => unusable => reset!
          // re-connect
          if (!EnsureLogin())
          {
            // The reset runs only when re-login fails; ShowWindow(0) is then called in both cases.
            ResetNativeObject("Saperion.Application");
            ShowWindow(0);
            return;
          }
          ShowWindow(0);
        }

        // check if communication is still available (take a property that is definitely available (and not heavy loading)
        nativeApplication.GetType().InvokeMember("Version", System.Reflection.BindingFlags.GetProperty, null, nativeApplication, null);
      }
      catch (Exception ex)
      {
        // check explicitly
        if (ex.IsSystemException())
        {
          // Consider all system-exceptions as critical:
          throw;
        }

        // try {re-}create COM object -EnsureObject;
        ResetNativeObject("Saperion.Application");
      }
      finally
      {
        // Clearing the flag here lets later liveness checks run normally.
        IsInGuardAliveBlock = false;
      }
    }

    /// <summary>
    /// Ensures that the DMS-Session is logged on.
    /// </summary>
    /// <returns>whether session is successfully logged on</returns>
    private bool EnsureLogin()
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.NativeObject, Recorder.OpCodes.AdministrationModule.EnsureLogin, null, null, this))
      {
        // The session manager, not this wrapper, holds the login state and performs the login.
        var manager = DmsServiceProvider.GetService<IDmsBackendSessionManager>();
        bool logedIn = manager.IsLoggedIn;
        scope.RecordInformation(string.Format("initial isLoggedIn = {0}", logedIn));

        if (logedIn)
        {
          // A reported login still counts as failed when the manager has no full user name; for
          // example IsLoggedIn true with an empty name leads to a fresh login below.
          logedIn = !string.IsNullOrEmpty(manager.CurrentUserFullName);
          scope.RecordInformation(string.Format("check 'CurrentUserFullName' ({0}) = {1}", manager.CurrentUserFullName, logedIn));
        }

        if (!logedIn)
        {
          // additional verification is needed
          // logon (under the hood, will) take care of available authentication information (registry-entry and JSON-file)
          logedIn = manager.LoginCurrentUser();

          // The full name is read through this wrapper only to record it; its value does not
          // affect the result.
          var userFullName = UserFullName;
          scope.RecordInformation(string.Format("userFullName = {0}", userFullName));
        }

        scope.SetScopeReturnValue(string.Format("logged-in = {0}", logedIn));
        // GuardNativeObject keeps a new instance only when this is true, and
        // GuardAliveNativeObject resets the object when it is false.
        return logedIn;
      }
    }

    #endregion
  }
}
