namespace Torderel.PeldeRel.AppComponents.PrivateInterface
{
    /// <summary>
    /// Constants needed by the <b>Torderel.PeldeRel.AppComponents.DataBrowseDialog</b>.
    /// </summary>
    public class DataBrowseDialogConstants
    {
        /// <summary>
        /// Constants for the workitem keys used all over the DataBrowseDialog micropart.
        /// </summary> 
        public static class WorkitemKeys
        {
            /// <summary>
            /// Key for the Client Browse Workitem.
            /// </summary>
            public const string ClientBrowseWorkitem = "Torderel.PeldeRel.AppComponents.DataBrowseDialog.ClientDataBrowseWorkitem";

            /// <summary>
            /// Key for the CaseFile Browse Workitem.
            /// </summary>
            public const string CasefileBrowseWorkitem  = "Torderel.PeldeRel.AppComponents.DataBrowseDialog.CasefileBrowseWorkitem";

            /// <summary>
            /// Key for the Order Browse Workitem.
            /// </summary>
            public const string OrderBrowseWorkitem  = "Torderel.PeldeRel.AppComponents.DataBrowseDialog.OrderBrowseWorkitem";

            /// <summary>
            /// Key for the DebCred Browse Workitem.
            /// </summary>
            public const string DebCredBrowseWorkitem = "Torderel.PeldeRel.AppComponents.DataBrowseDialog.DebCredBrowseWorkitem";

            /// <summary>
            /// Key for the CompanyNominalAccount Browse Workitem.
            /// </summary>
            public const string CompanyNominalAccountWorkitem = "Torderel.PeldeRel.AppComponents.DataBrowseDialog.CompanyNominalAccountWorkitem";

            /// <summary> 
            /// Key for the CompanyCostUnit Browse Workitem.
            /// </summary>
            public const string CompanyCostUnitWorkitem = "Torderel.PeldeRel.AppComponents.DataBrowseDialog.CompanyCostUnitWorkitem";
            
            /// <summary>
            /// Key for the CompanyCostCentre Browse Workitem.
            /// </summary>
            public const string CompanyCostCentreWorkitem = "Torderel.PeldeRel.AppComponents.DataBrowseDialog.CompanyCostCentreWorkitem";
            
            /// <summary>
            /// Key for the Employee Browse Workitem.
            /// </summary>
            public const string EmployeeBrowseWorkitem = "Torderel.PeldeRel.AppComponents.DataBrowseDialog.EmployeeWorkitem";
        }
    }
}
