using System.Collections.Generic;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Dms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    /// <summary>
    /// Defines the list options of available account masks.
    /// </summary>
    public enum AccountOption
    {
        /// <summary>
        /// If the account number type of this company for the interpreter is unknown this option is used.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Use the account mask containing customer or supplier account numbers.
        /// </summary>
        BusinessPartner = 1,

        /// <summary>
        /// Use the account mask containing account numbers of the SKR03.
        /// </summary>
        Impersonal = 2
    }

    /// <summary>
    /// Defines methods to access the actual selected company's configuration.
    /// </summary>
    public interface ICompanyConfigurationManager
    {
        /// <summary>
        /// The active order system for the actual company.
        /// </summary>
        string ActiveOrderManagementSystem { get; }

        /// <summary>
        /// The account option for the created document of the actual company.
        /// </summary>
        AccountOption Account { get; }

        /// <summary>
        /// The counter account option for the created document of the actual company.
        /// </summary>
        AccountOption CounterAccount { get; }

        /// <summary>
        /// Gets the active interpreter process of the created document for the actual company.
        /// </summary>
        /// <returns>The form process of the created document.</returns>
        IInvoiceProcess GetActiveProcess(IDictionary<string, string> fieldDictionary);

        /// <summary>
        /// Gets the form process count for the actual company.
        /// </summary>
        /// <returns>The invoice process count of the actual company.</returns>
        int GetInvoiceProcessCount();

        /// <summary>
        /// Gets the filing plan mapping for area, folder and register.
        /// </summary>
        /// <param name="area">Specifies the area for the mapping.</param>
        /// <param name="folder">Specifies the folder for the mapping.</param>
        /// <param name="register">Specifies the register for the mapping.</param>
        /// <returns>The filing plan mapping for the spefied area, folder and register.</returns>
        string GetFilingPlanMapping(string area, string folder, string register);

        /// <summary>
        /// Check if the current DMS user is in the specified group.
        /// </summary>
        /// <param name="group">Specifies the user group to check.</param>
        /// <returns>Returns true if the user is in the specified group.</returns>
        bool IsCurrentUserInGroup(string group);

        /// <summary>
        /// Get an arbitrary, string based sh setting for the current company.
        /// </summary>
        /// <param name="defaultValue">The default value, if nothing is stored.</param>
        /// <returns>The setting for the sh client or <paramref name="defaultValue"/> if nothing was stored before</returns>
        string GetShSetting(string defaultValue);

        /// <summary>
        /// Get a list option setting for the ShTemplate.
        /// </summary>
        /// <param name="key">Specifies the key to search.</param>
        /// <param name="defaultValue">The default value, if nothing is stored.</param>
        /// <returns>The setting for the key or defaultValue if nothing is stored.</returns>
        string GetAccountSetting(string key, string defaultValue);

        /// <summary>
        /// Returns a value for a certain key
        /// </summary>
        /// <param name="key">key for the specified value</param>
        /// <param name="defaultValue">default value, if nothing is stored</param>
        /// <returns>The setting for the account or <paramref name="defaultValue"/></returns>
        string GetZugferdSetting(string key, string defaultValue);

        /// <summary>
        /// Gets a bool value to represent if the automation feature should propose account numbers
        /// </summary>
        /// <param name="key">The key value for the setting.</param>
        /// <param name="defaultValue">The default value for the setting.</param>
        /// <returns>true if the proposals are enabled or false otherwise</returns>
        bool GetAccountProposalSetting(string key, string defaultValue);

        /// <summary>
        /// Gets the archive information from <see cref="PeldeRel.Configuration.ReferencedArchives"/> of the
        /// company configuration
        /// </summary>
        /// <returns>Returns the archive information from the Referenced archive section in server configuration.</returns>
        string GetArchiveInfo();
    }
}
