// Stand-in for the archive's typed interop (TORDEREL.DMS.Saperion): the archive client.
namespace TORDEREL.DMS.Saperion
{
    public interface IApplication
    {
        string UserName { get; }
        string Databases { get; }
        IUser CurrentUser { get; }
        void Login(string user, string password, int userKind, bool multiple, string client);
        void ShowLogin();
        void ShowWindow(int show);
        bool CreateGlobal(string name);
        bool SetGlobal(string name, object value);
        string GetGlobal(string name);
        bool DeleteGlobal(string name);
        string ReadString(string section, string id, string defaultValue);
        void WriteString(string section, string id, string value, IniType iniType);
        ICursor SelectSQL(string table, string statement);
        ICursor SelectFolder(string file);
        string SelectDoc(string table, string mask);
        IDocument CreateDoc();
        IGroup SearchGroup(string name);
        IProfile SearchProfile(string name);
        void RunScript(string script, string parameter);
    }
}
