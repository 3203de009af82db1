using System.Collections.Generic;

namespace Torderel.PeldeRel.Shared.Saperion.Interfaces.Data
{
    /// <summary>
    ///  Database Handling via xfrConnection::Execute(); for e.g. retrieving fixed values from database tables for dropdown selections
    /// </summary>
    public interface IDmsDatastoreManagementService
    {
        /// <summary>
        /// Gets released archive numbers.
        /// </summary>
        /// <param name="archiveName">The name of the archive</param>
        /// <param name="countNumbers">The count of numbers to retrieve</param>
        /// <param name="resultingList">The list of retrieved numbers</param>
        /// <returns>A value indicating whether the operation succeeded or not</returns>
        bool GetArchiveNumbers(string archiveName, int countNumbers, out IReadOnlyCollection<string> resultingList);
        
        /// <summary>
        /// This method is used to get all items from a given table.
        /// The method is cpable to resolve foreign keys if given in fixed preset schema.
        /// </summary>
        /// <param name="tableName">The name of the table from which the values are to be receieved</param>
        /// <param name="fieldName">The field name from which the values are to be receieved</param>
        /// <param name="fieldValues">The list of field values</param>
        /// <returns>A value indicating whether the operation succeeded or not</returns>
        bool GetFieldValues(string tableName, string fieldName, out IReadOnlyCollection<string> fieldValues);
    }
}
