/*
 * The stored company configuration that CompanyConfigurationManager reads.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    using System.Collections.Generic;

    /// <summary>
    /// The manager reads these lists without null checks, so the initializers keep a freshly
    /// created instance usable.
    /// </summary>
    public class CompanyConfigurationSettings
    {
        public string ActiveOrderManagementSystem { get; set; }

        public AccountOption Account { get; set; }

        public AccountOption CounterAccount { get; set; }

        public string ArchiveInfo { get; set; }

        public List<FilingPlanMapping> FilingPlanMappings { get; set; } = new List<FilingPlanMapping>();

        public List<InvoiceProcess> InvoiceProcesses { get; set; } = new List<InvoiceProcess>();

        public List<UserGroup> Groups { get; set; } = new List<UserGroup>();

        public List<CompanySetting> Settings { get; set; } = new List<CompanySetting>();
    }

    public class FilingPlanMapping
    {
        public string Area { get; set; }

        public string Folder { get; set; }

        /// <summary>
        /// A null or empty Register makes the mapping apply to every register of its area and
        /// folder.
        /// </summary>
        public string Register { get; set; }

        public string Mapping { get; set; }
    }

    public class UserGroup
    {
        public string Name { get; set; }

        /// <summary>
        /// Members are user names that the manager compares with Environment.UserName, ignoring
        /// case.
        /// </summary>
        public List<string> Members { get; set; } = new List<string>();
    }

    public class CompanySetting
    {
        /// <summary>
        /// Sections used by the manager are "Sh", "Account", "Zugferd" and "AccountProposal";
        /// Section and Key together pick an entry, and the first such entry wins.
        /// </summary>
        public string Section { get; set; }

        public string Key { get; set; }

        public string Value { get; set; }
    }
}
