/*
 * Creates the follow-up task of a filed document in the DMS database (table DOCTRAY_TASK): the
 * document, its client, law file, context, title and responsible employee.
 */
using System.Data;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    /// <summary>
    /// Inserts one row per call into doctray_task on the connection that the DMS connection manager
    /// holds, binding all six values as named parameters instead of writing them into the SQL text.
    /// The four Guids go in as their string form, while context and title are passed as given. The
    /// manager is handed in once through the constructor and then reused for every task.
    /// </summary>
    [Service(typeof(ITaskManager))]
    public class TaskManager : ITaskManager
    {
        private readonly IDmsDbConnectionManager _dmsDbConnectionManager;

        public TaskManager([ServiceDependency] IDmsDbConnectionManager dmsDbConnectionManager)
        {
            _dmsDbConnectionManager = dmsDbConnectionManager;
        }

        public void CreateTask(ITaskInformation taskInformation)
        {
            using (IDbCommand command = _dmsDbConnectionManager.DmsDbConnection.Connection.CreateCommand())
            {
                // The six placeholders line up by name with the six AddParameter calls below, so
                // adding a column means adding both a placeholder and a parameter.
                command.CommandText = "INSERT INTO doctray_task (document_uid, client_uid, lawfile_uid, document_context, document_title, employee_uid) "
                    + "VALUES (@document, @client, @lawfile, @context, @title, @employee)";
                AddParameter(command, "document", taskInformation.DocumentUid.ToString());
                AddParameter(command, "client", taskInformation.ClientUid.ToString());
                AddParameter(command, "lawfile", taskInformation.LawFileUid.ToString());
                AddParameter(command, "context", taskInformation.DocumentContext);
                AddParameter(command, "title", taskInformation.DocumentTitle);
                AddParameter(command, "employee", taskInformation.EmployeeUid.ToString());
                // Only the command is disposed by the using block; the connection is neither
                // opened nor closed here, so ExecuteNonQuery needs it to be open already.
                command.ExecuteNonQuery();
            }
        }

        private static void AddParameter(IDbCommand command, string name, string value)
        {
            IDbDataParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            // The value is stored exactly as given, so a null context or title is handed to the
            // provider as null.
            parameter.Value = value;
            command.Parameters.Add(parameter);
        }
    }
}
