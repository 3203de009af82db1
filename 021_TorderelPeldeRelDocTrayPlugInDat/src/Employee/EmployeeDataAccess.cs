/*
 * Looks up employees in a remote data service and lets the user pick them in dialogs. Every lookup
 * builds an XML filter text, turns it into a request through the injected helper, runs it through
 * the request handler, and walks the XML response with an XmlReader, turning each Employee element
 * into a BrowseEmployee. ReadAllEmployees pages through all active employees ordered by number and
 * feeds the multi-select picker. BrowseMultiple first builds and fills an item selector, then
 * shows it, then reads back the numbers of the chosen employees. GetResponsibilitiesForClient
 * reads responsibility rows for one client and groups their descriptions by employee number.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Employee
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Security;
    using System.Xml;
    using Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent;
    using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
    using Torderel.Framework.Collections;
    using Torderel.Framework.Diagnostics;
    using Torderel.Framework.Diagnostics.RealTimeTracing;
    using Torderel.Framework.MicroParts.ItemExplorer;
    using Torderel.Framework.MicroParts.ItemSelector;
    using Torderel.Framework.PlugInModel;
    using Torderel.Framework.PresentationModel;
    using Torderel.Framework.PresentationModel.SmartParts;
    using Torderel.Framework.PresentationModel.Workspaces;
    using Torderel.Framework.ResourceDataModel;
    using Torderel.Framework.ServiceModel;
    using Torderel.Framework.WorkItemModel;
    using Torderel.Framework.Windows.Forms;
    using Torderel.Sdd.Data.ClientInterfaces;
    using Torderel.Sdd.UI.ClientInterfaces;

    /// <summary>
    /// Object that retrieves employee via access to employee remote object data.
    /// </summary>
    [Service(typeof(IEmployeeDataAccess))]
    public class EmployeeDataAccess : IEmployeeDataAccess
    {
        // Number of employees read in each request
        private const int PAGE_SIZE = 1000;

        // FilterExpression for reading the active employees page by page.
        private const string ALL_ACTIVE_EMPLOYEES_GREATER_THAN_TOP_N_FORMAT = @"
                <FilterExpression>  
                    <BooleanExpression operator=""And"">    
                        <ComparisonExpression operator=""Equals"">
                            <LeftOperand>
                              <Field name=""@Status""/>
                                </LeftOperand>
                                <RightOperand>
                                  <Literal type=""String"" value=""1""/>
                                </RightOperand>
                          </ComparisonExpression>
                        <ComparisonExpression operator=""GREATER THAN"">
                                <LeftOperand>
                                    <Field name=""@Nummer""/>
                                </LeftOperand>
                                <RightOperand>
                                    <Literal type=""String"" value=""{0}""/>
                                </RightOperand>
                        </ComparisonExpression>
                    </BooleanExpression>
                    <ShowColumns list=""@Id,@Nummer,Vorname,Nachname,PersonId"" />
                    <Top count=""{1}"" ties=""True""/>
                    <Order>
    	                    <OrderField name=""@Nummer"" direction=""ASCENDING""/>
                    </Order>
                </FilterExpression>";

        // Format, to get employee with number
        private const string EMPLOYEE_NUMBER_FORMAT = @"
                <FilterExpression>  
                    <ComparisonExpression operator=""Equals"">
                        <LeftOperand>
                          <Field name=""@Nummer""/>
                        </LeftOperand>
                        <RightOperand>
                          <Literal type=""String"" value=""{0}""/>
                        </RightOperand>
                    </ComparisonExpression>
                    <ComparisonExpression operator=""Equals"">
                        <LeftOperand>
                          <Field name=""@Status""/>
                            </LeftOperand>
                            <RightOperand>
                              <Literal type=""String"" value=""1""/>
                            </RightOperand>
                      </ComparisonExpression>
                </FilterExpression>";

        // Format, to get employee with id
        private const string EMPLOYEE_ID_FORMAT = @"
                <FilterExpression>  
                  <ComparisonExpression operator=""Equals"">
                        <LeftOperand>
                          <Field name=""@Id""/>
                        </LeftOperand>
                        <RightOperand>
                          <Literal type=""String"" value=""{0}""/>
                        </RightOperand>
                      </ComparisonExpression>
                        <ComparisonExpression operator=""Equals"">
                            <LeftOperand>
                              <Field name=""@Status""/>
                            </LeftOperand>
                            <RightOperand>
                              <Literal type=""String"" value=""1""/>
                            </RightOperand>
                      </ComparisonExpression>
                </FilterExpression>";

        // Format, to get employee with name
        private const string EMPLOYEE_NAME_FORMAT = @"
                <FilterExpression>  
                  
                    <BooleanExpression operator=""AND"" >
                        <ComparisonExpression operator=""Like"">
                            <LeftOperand>
                              <Field name=""Nachname""/>
                            </LeftOperand>
                            <RightOperand>
                              <Literal type=""String"" value=""%{0}%""/>
                            </RightOperand>
                        </ComparisonExpression>
                        <ComparisonExpression operator=""Equals"">
                            <LeftOperand>
                              <Field name=""@Status""/>
                            </LeftOperand>
                            <RightOperand>
                              <Literal type=""String"" value=""1""/>
                            </RightOperand>
                      </ComparisonExpression>

                    </BooleanExpression>
                </FilterExpression>";

        // Data contract and element for reading employees
        private const string DATA_CONTRACT_EMPLOYEE = "Torderel.IntegratedEmployee.Contract.Browse.1.0";
        /// <summary>
        /// Used both as the element name in every employee request and as the node name the
        /// response loops look for, so a change here affects both sides.
        /// </summary>
        private const string EMPLOYEE_ELEMENT = "Employee";

        // Data contract zustaendigkeit
        private const string ELEMENT_ZUSTAENDIGKEIT = "TORDEREL.p_p_lue_Select_Zustaendigkeit";
        /// <summary>
        /// Contract and environment for the responsibility read; the environment is also passed to
        /// every employee request.
        /// </summary>
        private const string DATA_CONTRACT_ARBEITSPLATZ = "Torderel.Arbeitsplatz.Contract.1.0";
        private const string DATA_ENVIRONMENT_DEFAULT = "Torderel.DataEnvironment.Default";

        // Resource set for the texts.
        private const string RESOURCE_SET = "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default";

        // Executes the data requests.
        private readonly IRequestHandler requestHandler;
        /// <summary>
        /// The helper only builds Request objects; requestHandler executes them, so every read goes
        /// through both fields in that order.
        /// </summary>
        private readonly IRequestHelper helper;
        /// <summary>
        /// Host work item for the lazily fetched window service and the parent under which
        /// CreateItemSelectorWorkItem adds the selector work item.
        /// </summary>
        private readonly WorkItem workItem;

        // This will be used for WindowPresentationService representation
        private IWindowPresentationService windowPresentationService;

        /// <summary>
        /// Initializes a new instance of the <see cref="EmployeeDataAccess" /> class.
        /// </summary>
        /// <param name="workItem">The work item.</param>
        /// <param name="requestHandlerService">The request handler service.</param>
        /// <param name="helperService">helperService.</param>
        public EmployeeDataAccess([ServiceDependency] WorkItem workItem, [ServiceDependency] IRequestHandler requestHandlerService, [ServiceDependency] IRequestHelper helperService)
        {
            using (Tracer.TraceMethod(Level.MethodScope, Namespace.TraceCategory, this, workItem, requestHandlerService, helperService))
            {
                this.workItem = workItem;
                this.requestHandler = requestHandlerService;
                this.helper = helperService;
            }
        }

        /// <summary>
        /// Gets the window presentation service
        /// </summary>
        private IWindowPresentationService WindowPresentationService
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.MethodScope, Namespace.TraceCategory, this))
                {
                    // The service is fetched from the work item's services on first use and
                    // cached; if the lookup returns null, nothing is cached and the next access
                    // asks again.
                    IWindowPresentationService result = this.windowPresentationService ?? (this.windowPresentationService = this.workItem.Services.Get<IWindowPresentationService>());
                    Tracer.SetMethodReturnValue(trace, result);
                    return result;
                }
            }
        }

        /// <summary>
        /// Browse employee
        /// </summary>
        /// <returns>The id of the employee</returns>
        public Guid Browse()
        {
            using (IMethodTrace trace = Tracer.TraceMethod(Level.MethodScope, Namespace.TraceCategory, this))
            {
                BrowsingInfo browsingInfo = new BrowsingInfo() { BrowsingType = "BrowsingType://Torderel.MidBrowsing", Multiselect = false };
                // Returns Guid.Empty when the dialog reports false or no ids are set; otherwise
                // Ids must be an object array whose first element's text parses as a Guid, and
                // only that first element is used, which matches Multiselect being false.
                var result = this.WindowPresentationService.ShowBrowsing(browsingInfo) && browsingInfo.Ids != null ? new Guid(((object[])browsingInfo.Ids)[0].ToString()) : Guid.Empty;
                Tracer.SetMethodReturnValue(trace, result);
                return result;
            }
        }

        /// <summary>
        /// Opens the employee selection dialog. The user can select multiple employees.
        /// </summary>
        /// <param name="uiWorkItem">The UIWorkItem.</param>
        /// <param name="currentSelection">The currently selected employees.</param>
        /// <returns>
        /// A list of the selected employees or the passed <paramref name="currentSelection" />
        /// if the user canceled the selection.
        /// </returns>
        public IList<uint> BrowseMultiple(UIWorkItem uiWorkItem, IList<uint> currentSelection)
        {
            using (IMethodTrace trace = Tracer.TraceMethod(Level.MethodScope, Namespace.TraceCategory, this, uiWorkItem, currentSelection))
            {
                // Starts empty and stays empty if the explorer work item or the shell workspace
                // and smart part cannot be obtained, so callers get an empty list rather than
                // their old selection in that case.
                IList<uint> retval = new List<uint>();

                IWorkItemManager workItemManager = uiWorkItem.Services.Get<IWorkItemManager>();
                IWorkspaceManager workspaceManager = uiWorkItem.Services.Get<IWorkspaceManager>();
                ISmartPartManager smartPartManager = uiWorkItem.Services.Get<ISmartPartManager>();
                IResourceDataManager resourceDataProvider = uiWorkItem.Services.Get<IResourceDataManager>();
                // The selector runs in its own child work item of the caller's work item, so that
                // terminating it later ends the whole dialog without touching the caller.
                UIWorkItem selectorWorkItem = uiWorkItem.WorkItems.AddNew<UIWorkItem>();

                if (workItemManager.GetWorkItem(selectorWorkItem, typeof(IItemExplorerWorkItem)) is IItemExplorerWorkItem)
                {
                    ITypeCatalog typeCatalog = uiWorkItem.Services.Get<ITypeCatalog>();
                    IShellWorkspace shellWorkspace = workspaceManager.AddNewWorkspace(Guid.NewGuid().ToString(), typeof(ISdiWorkspace).ToString(), selectorWorkItem) as IShellWorkspace;
                    Type itemsToSelectSmartPartType = typeCatalog.GetRegisteredType(typeof(IDmsBrowsingItemSelectorSmartPart));
                    IDmsBrowsingItemSelectorSmartPart itemsToSelectSmartPart = smartPartManager.AddNewSmartPart(Guid.NewGuid().ToString(), itemsToSelectSmartPartType, selectorWorkItem) as IDmsBrowsingItemSelectorSmartPart;
                    // The item selector is placed in the workspace registered under this name in
                    // the child work item, and CreateItemSelectorWorkItem passes it straight to
                    // Run.
                    IWorkspace itemSelectorWorkspace = selectorWorkItem.Workspaces.Get("deckWorkspaceItemSelector");
                    IItemSelectorWorkItem itemSelectorWorkItem = this.CreateItemSelectorWorkItem(itemSelectorWorkspace);
                    // Employees are loaded and the pre-selection is moved to the target side
                    // before the window opens, so the user starts from currentSelection.
                    this.FillItemSelector(itemSelectorWorkItem, currentSelection);
                    if (shellWorkspace != null && itemsToSelectSmartPart != null)
                    {
                        WindowSmartPartInfo info = ((ISmartPartInfoProvider)itemsToSelectSmartPart).GetSmartPartInfo(typeof(WindowSmartPartInfo)) as WindowSmartPartInfo;
                        if (info != null)
                        {
                            info.Title = resourceDataProvider.Get<string>("IndexMask.EmployeeBrowsing.Title_Text", RESOURCE_SET);
                        }

                        // The result is read right after this call returns, so the code relies on
                        // Show returning only once the user has closed the window.
                        shellWorkspace.Show(itemsToSelectSmartPart);
                        // The selector's timer is stopped once the window is closed, before the
                        // target items are read.
                        itemSelectorWorkItem.Timer.Stop();

                        if (!itemsToSelectSmartPart.IsCanceled)
                        {
                            // Reads the target side in list order, keeps only items whose Data is
                            // an IBrowseEmployee, and drops employees without a number, because
                            // the result holds numbers only.
                            foreach (var employee in itemSelectorWorkItem.DataItem.DataProvider.TargetItems.Select(hierarchicalCollectionItem => hierarchicalCollectionItem.Data).OfType<IBrowseEmployee>().Where(e => e.Number.HasValue))
                            {
                                retval.Add(employee.Number.GetValueOrDefault());
                            }
                        }
                        else
                        {
                            // On cancel a new list with the same numbers is returned, not the
                            // caller's instance, so changing the result does not change
                            // currentSelection.
                            foreach (var employee in currentSelection)
                            {
                                retval.Add(employee);
                            }
                        }
                    }

                    if (itemSelectorWorkItem != null)
                    {
                        this.workItem.Items.Remove(itemSelectorWorkItem);
                    }
                }

                // The child work item is ended on every path, and only after its selection has
                // been copied out, because the target items belong to it.
                selectorWorkItem.Terminate();
                Tracer.SetMethodReturnValue(trace, retval);
                return retval;
            }
        }

        /// <summary>
        /// Finds the employee.
        /// </summary>
        /// <param name="number">The number of the employee.</param>
        /// <returns>The employee.</returns>
        public IBrowseEmployee FindEmployee(uint number)
        {
            using (IMethodTrace trace = Tracer.TraceMethod(Level.MethodScope, Namespace.TraceCategory, this, number))
            {
                // The number goes into the @Nummer literal, and only active employees (@Status 1)
                // are wanted; FirstOrDefault gives null when nothing matches.
                IBrowseEmployee result = this.GetEmployee(string.Format(EMPLOYEE_NUMBER_FORMAT, number)).FirstOrDefault();
                Tracer.SetMethodReturnValue(trace, result);
                return result;
            }
        }

        /// <summary>
        /// Finds the employee.
        /// </summary>
        /// <param name="id">The id of the employee.</param>
        /// <returns>The employee.</returns>
        public IBrowseEmployee FindEmployee(Guid id)
        {
            using (IMethodTrace trace = Tracer.TraceMethod(Level.MethodScope, Namespace.TraceCategory, this, id))
            {
                // The Guid is written in its default hyphenated text form into the @Id literal;
                // null is returned when no active employee has that id.
                IBrowseEmployee result = this.GetEmployee(string.Format(EMPLOYEE_ID_FORMAT, id)).FirstOrDefault();
                Tracer.SetMethodReturnValue(trace, result);
                return result;
            }
        }

        /// <summary>
        /// Finds the employee.
        /// </summary>
        /// <param name="name">The name of the employee.</param>
        /// <returns>The employee.</returns>
        public IList<IBrowseEmployee> FindEmployee(string name)
        {
            using (IMethodTrace trace = Tracer.TraceMethod(Level.MethodScope, Namespace.TraceCategory, this, name))
            {
                // SecurityElement.Escape turns XML special characters into entities so the name
                // cannot break the value attribute of the filter; the % signs around it make Like
                // match the text anywhere in Nachname, so "mai" yields "%mai%".
                IList<IBrowseEmployee> result = this.GetEmployee(string.Format(EMPLOYEE_NAME_FORMAT, SecurityElement.Escape(name)));
                Tracer.SetMethodReturnValue(trace, result);
                return result;
            }
        }

        /// <summary>
        /// Reads all employees.
        /// </summary>
        /// <returns>List of employees.</returns>
        public BindingList<IBrowseEmployee> ReadAllEmployees()
        {
            using (IMethodTrace trace = Tracer.TraceMethod(Level.MethodScope, Namespace.TraceCategory, this))
            {
                using (var tracing = new TraceScope(DataModule.ReadEmployee, "ReadAllEmployees"))
                {
                    // The list starts with one default-constructed BrowseEmployee ahead of the
                    // real ones, so callers always get at least one entry, and FillItemSelector
                    // shows it too.
                    var employees = new BindingList<IBrowseEmployee> { new BrowseEmployee() };
                    // Paging is by key, not by position: each request asks for active employees
                    // with @Nummer greater than the last number read so far, ordered ascending and
                    // limited by Top; the first request uses 0.
                    uint offset = 0;
                    while (true)
                    {
                        int read = 0;
                        // Example with PAGE_SIZE 1000: the first page returns 1000 employees
                        // ending at number 1234, so the next filter asks for numbers greater than
                        // 1234 and at most 1000 rows.
                        string requestString = string.Format(ALL_ACTIVE_EMPLOYEES_GREATER_THAN_TOP_N_FORMAT, offset, PAGE_SIZE);

                        // FilterExpression : Where clause to get employee data from the Consumer.
                        Request request = this.helper.CreateDataObjectCollectionAccessReadRequest(EMPLOYEE_ELEMENT, DATA_CONTRACT_EMPLOYEE, DATA_ENVIRONMENT_DEFAULT, requestString);
                        using (Torderel.Sdd.Data.ClientInterfaces.Response response = this.requestHandler.Execute(request))
                        {
                            if (response.HasData)
                            {
                                using (XmlReader reader = response.CreateReader())
                                {
                                    // The first Read moves onto the root node; the loop then skips
                                    // every node that is not an Employee element, and
                                    // ReadXmlEmployee consumes each Employee element through its
                                    // end tag.
                                    reader.Read();
                                    // The loop ends at the first end element that is not consumed
                                    // by ReadXmlEmployee, i.e. the root's closing tag, or at the
                                    // end of the stream.
                                    while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None)
                                    {
                                        if (reader.Name == EMPLOYEE_ELEMENT)
                                        {
                                            read++;
                                            employees.Add(ReadXmlEmployee(reader));
                                        }
                                        else
                                        {
                                            reader.Read();
                                        }
                                    }
                                }
                            }

                            // The list always holds at least the leading blank entry, so this is
                            // always true; the offset becomes the number of the last employee
                            // added, or 0 if it has none.
                            if (employees.Count > 0)
                            {
                                offset = employees[employees.Count - 1].Number.GetValueOrDefault();
                            }
                        }

                        // last page
                        if (read < PAGE_SIZE)
                        {
                            break;
                        }
                    }

                    tracing.Done();
                    Tracer.SetMethodReturnValue(trace, employees);
                    return employees;
                }
            }
        }

        /// <summary>
        /// Gets the responsibilities for a client, grouped by employee number.
        /// </summary>
        /// <param name="clientId">The id of the client.</param>
        /// <returns>The responsibility descriptions per employee number.</returns>
        public IDictionary<int, IList<string>> GetResponsibilitiesForClient(Guid clientId)
        {
            using (Tracer.TraceMethod(Level.MethodScope, Namespace.TraceCategory, this, clientId))
            {
                using (var tracing = new TraceScope(DataModule.ReadResponsibilitiesForClient, "GetResponsibilitiesForClient"))
                {
                    var result = new Dictionary<int, IList<string>>();
                    // The client id is placed in quotes in a plain WHERE text, using the Guid's
                    // default text form, instead of a FilterExpression.
                    Request request = this.helper.CreateDataObjectAccessReadRequest(ELEMENT_ZUSTAENDIGKEIT, DATA_CONTRACT_ARBEITSPLATZ, DATA_ENVIRONMENT_DEFAULT, "WHERE ZuMaID='" + clientId + "'");
                    using (Torderel.Sdd.Data.ClientInterfaces.Response response = this.requestHandler.Execute(request))
                    {
                        if (response.HasData)
                        {
                            using (XmlReader xmlReader = response.CreateReader())
                            {
                                xmlReader.Read();
                                // Unlike the employee loops, this one runs until the reader leaves
                                // the Interactive state, so it reads every ZU element in the
                                // document and not just one level.
                                while (xmlReader.NodeType != XmlNodeType.None && xmlReader.ReadState == ReadState.Interactive)
                                {
                                    // Each ZU element is one responsibility row: AgBezeichnung is
                                    // its description and ZuMiNr is the employee number.
                                    if (xmlReader.Name == "ZU")
                                    {
                                        string bezeichnung = null;
                                        // MoveToAttribute leaves the reader on the attribute it
                                        // found; the Read after the row moves on to the following
                                        // node.
                                        if (xmlReader.MoveToAttribute("AgBezeichnung"))
                                        {
                                            bezeichnung = xmlReader.ReadContentAsString();
                                        }

                                        // MoveToAttribute by name also works while the reader is
                                        // positioned on another attribute of the same element, so
                                        // the order AgBezeichnung then ZuMiNr is not required.
                                        if (xmlReader.MoveToAttribute("ZuMiNr"))
                                        {
                                            // ReadContentAsInt throws if the attribute is not an
                                            // integer, and the exception propagates to the caller
                                            // because this method has no catch.
                                            int employeeNumber = xmlReader.ReadContentAsInt();
                                            if (!result.ContainsKey(employeeNumber))
                                            {
                                                result.Add(employeeNumber, new List<string>());
                                            }

                                            // Rows for the same employee add up and keep the
                                            // response order; two rows with ZuMiNr 7 give
                                            // result[7] two entries, and a row without
                                            // AgBezeichnung adds null.
                                            result[employeeNumber].Add(bezeichnung);
                                        }

                                        xmlReader.Read();
                                    }
                                    else
                                    {
                                        xmlReader.Read();
                                    }
                                }
                            }
                        }
                    }

                    tracing.Done();
                    return result;
                }
            }
        }

        /// <summary>
        /// Reads the XML employee.
        /// </summary>
        /// <param name="reader">The reader for reading data.</param>
        /// <returns>The employee retrieved.</returns>
        private static IBrowseEmployee ReadXmlEmployee(XmlReader reader)
        {
            BrowseEmployee employee = new BrowseEmployee();
            // The id and number come from attributes of the Employee element, while first and last
            // name come from child elements.
            if (reader.MoveToAttribute("Id"))
            {
                employee.Id = new Guid(reader.ReadContentAsString());
            }

            if (reader.MoveToAttribute("Nummer"))
            {
                // The number is read as a signed Int32 and then cast to uint.
                employee.Number = (uint)reader.ReadContentAsInt();
            }

            // ReadStartElement first moves back from an attribute to the owning element, so it
            // works after the MoveToAttribute calls, and then steps into the children.
            reader.ReadStartElement();
            reader.MoveToContent();

            while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None)
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    // Only Vorname and Nachname are kept; other child elements, such as the
                    // PersonId column requested by the paging filter, are skipped with all their
                    // content.
                    switch (reader.LocalName)
                    {
                        case "Vorname":
                            employee.Vorname = reader.ReadElementString();
                            break;
                        case "Nachname":
                            employee.Nachname = reader.ReadElementString();
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }

                // MoveToContent skips whitespace and comments, so the loop's node type check sees
                // the next element or the closing tag.
                reader.MoveToContent();
            }

            // Consumes the Employee end tag, leaving the reader on the next sibling, which the
            // caller's loop depends on to move to the next employee.
            reader.ReadEndElement();

            return employee;
        }

        /// <summary>
        /// Gets employee with given filter.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <returns>List of employees</returns>
        private IList<IBrowseEmployee> GetEmployee(string filter)
        {
            using (IMethodTrace trace = Tracer.TraceMethod(Level.MethodScope, Namespace.TraceCategory, this, filter))
            {
                using (TraceScope tracing = new TraceScope(DataModule.ReadEmployee, "GetEmployee"))
                {
                    IList<IBrowseEmployee> employees = new List<IBrowseEmployee>();

                    // Any failure while building, executing or parsing is recorded on the trace
                    // scope, written to the console and rethrown with throw, so the original stack
                    // trace is kept.
                    try
                    {
                        Request request = this.helper.CreateDataObjectCollectionAccessReadRequest(EMPLOYEE_ELEMENT, DATA_CONTRACT_EMPLOYEE, DATA_ENVIRONMENT_DEFAULT, filter);
                        using (Torderel.Sdd.Data.ClientInterfaces.Response response = this.requestHandler.Execute(request))
                        {
                            if (response.HasData)
                            {
                                using (XmlReader reader = response.CreateReader())
                                {
                                    // Same loop as in ReadAllEmployees, but without counting,
                                    // because this method reads a single request and does no
                                    // paging.
                                    reader.Read();
                                    while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None)
                                    {
                                        if (reader.Name == EMPLOYEE_ELEMENT)
                                        {
                                            employees.Add(ReadXmlEmployee(reader));
                                        }
                                        else
                                        {
                                            reader.Read();
                                        }
                                    }
                                }
                            }
                        }

                        // Done is reached only on success; on failure the scope records Error
                        // instead.
                        tracing.Done();
                        Tracer.SetMethodReturnValue(trace, employees);
                        return employees;
                    }
                    catch (Exception ex)
                    {
                        tracing.Error(ex);
                        Console.WriteLine(ex.Message);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Creates the item selector work item.
        /// </summary>
        /// <param name="workspace">The workspace to use the selector in.</param>
        /// <returns>The item selector work item.</returns>
        private IItemSelectorWorkItem CreateItemSelectorWorkItem(IWorkspace workspace)
        {
            using (IMethodTrace trace = Tracer.TraceMethod(Level.MethodScope, Namespace.TraceCategory, this, this.workItem, workspace))
            {
                IResourceDataManager resources = this.workItem.Services.Get<IResourceDataManager>();
                // Null is returned when no implementation of IItemSelectorWorkItem is registered;
                // FillItemSelector then does nothing for a null selector.
                Type type = this.workItem.Services.Get<ITypeCatalog>().GetRegisteredType(typeof(IItemSelectorWorkItem));
                if (type == null)
                {
                    Tracer.SetMethodReturnValue(trace, null);
                    return null;
                }

                // The selector is added to this service's own work item, not to the caller's
                // UIWorkItem, and becomes null if the created object does not implement the
                // interface.
                IItemSelectorWorkItem itemSelectorWorkItem = this.workItem.Items.AddNew(type) as IItemSelectorWorkItem;
                if (itemSelectorWorkItem == null)
                {
                    Tracer.SetMethodReturnValue(trace, null);
                    return null;
                }

                // Starts with no flags and turns on moving and removing items, search fields on
                // both sides, search synchronization and the filter dialog.
                ItemSelectorOptions options = 0;
                options |= ItemSelectorOptions.ShowMoveAllItemsButton;
                options |= ItemSelectorOptions.ShowRemoveAllItemsButton;
                options |= ItemSelectorOptions.ShowMoveSelectedItemsButton;
                options |= ItemSelectorOptions.ShowRemoveSelectedItemsButton;
                options |= ItemSelectorOptions.ShowMoveAllSearchResultItemsButton;
                options |= ItemSelectorOptions.ShowSearchField;
                options |= ItemSelectorOptions.ShowTargetSearchField;
                options |= ItemSelectorOptions.ShowSearchSynchronizationButton;
                options |= ItemSelectorOptions.ShowFilterDialogButton;

                IItemSelectorData itemSelectorData = itemSelectorWorkItem.DataItem;
                // The key under which the selector stores its filter settings.
                itemSelectorWorkItem.SettingsKey = "PeldeRel.Settings.FilterFieldItemSelector";
                itemSelectorData.SourceHeader = resources.Get<string>("IndexMask.EmployeeBrowsing.AvailableEmployees_Text", RESOURCE_SET);
                itemSelectorData.TargetHeader = resources.Get<string>("IndexMask.EmployeeBrowsing.SelectedEmployees_Text", RESOURCE_SET);
                // Both status lines are cleared so no text shows below the lists.
                itemSelectorData.SourceStatus = string.Empty;
                itemSelectorData.TargetStatus = string.Empty;

                IItemSelectorDataProvider provider = itemSelectorData.DataProvider;
                Type employeeType = typeof(IBrowseEmployee);

                // Type.GetProperties on an interface lists only the properties that interface
                // declares itself; of these only Number and Name get columns, with headers Nummer
                // and Bezeichnung.
                foreach (PropertyInfo info in typeof(IBrowseEmployee).GetProperties())
                {
                    if (info.Name == "Number" || info.Name == "Name")
                    {
                        string displayMember = info.Name == "Number" ? "Nummer" : "Bezeichnung";
                        // The binding path starts with Data because each list item is a
                        // HierarchicalCollectionItem whose Data holds the employee, as
                        // FillItemSelector sets it up; the same columns go on the source, search
                        // and target lists so they all look the same.
                        provider.SourceItems.AddColumn(employeeType, string.Format("Data.{0}", info.Name), displayMember, false);
                        provider.SearchItems.AddColumn(employeeType, string.Format("Data.{0}", info.Name), displayMember, false);
                        provider.TargetItems.AddColumn(employeeType, string.Format("Data.{0}", info.Name), displayMember, false);
                    }
                }

                // Runs the selector inside the given workspace with the chosen options and the
                // horizontal grid layout, after all columns are defined.
                itemSelectorWorkItem.Run(workspace, options, "Torderel.Framework.MicroParts.ItemSelector.ItemSelectorHorizontalGridSmartPart");
                Tracer.SetMethodReturnValue(trace, itemSelectorWorkItem);
                return itemSelectorWorkItem;
            }
        }

        /// <summary>
        /// Fills the item selector.
        /// </summary>
        /// <param name="itemSelectorWorkItem">The item selector work item.</param>
        /// <param name="currentSelection">The current selection (pre-selection).</param>
        private void FillItemSelector(IItemSelectorWorkItem itemSelectorWorkItem, IList<uint> currentSelection)
        {
            using (Tracer.TraceMethod(Level.MethodScope, Namespace.TraceCategory, this, this.workItem, itemSelectorWorkItem, currentSelection))
            {
                // Without a selector nothing is loaded.
                if (itemSelectorWorkItem == null)
                {
                    return;
                }

                IItemSelectorData itemSelectorData = itemSelectorWorkItem.DataItem;
                // Both lists are cleared so the selector starts from just the freshly read
                // employees and currentSelection.
                itemSelectorData.DataProvider.TargetItems.Clear();
                itemSelectorData.DataProvider.SourceItems.Clear();
                // Updates and change events are switched off during the bulk load and switched
                // back on only after AddItemRange, so the lists are not redrawn for every item.
                itemSelectorData.DataProvider.SourceItems.BeginUpdate();
                itemSelectorData.DataProvider.SourceItems.RaiseListChangedEvents = false;
                itemSelectorData.DataProvider.TargetItems.BeginUpdate();
                itemSelectorData.DataProvider.TargetItems.RaiseListChangedEvents = false;

                Collection<HierarchicalCollectionItem> source = new Collection<HierarchicalCollectionItem>();
                Collection<HierarchicalCollectionItem> target = new Collection<HierarchicalCollectionItem>();

                // Every call reads all active employees again, including the leading blank entry;
                // employees without a number sort before all others.
                foreach (IBrowseEmployee employee in this.ReadAllEmployees().OrderBy(i => i.Number))
                {
                    HierarchicalCollectionItem item = new HierarchicalCollectionItem(null) { Data = employee, Presentation = new GenericPresentation() { Text = employee.DisplayName } };
                    source.Add(item);
                    // An employee without a number counts as number 0, so it is preselected only
                    // if currentSelection contains 0.
                    if (currentSelection.Contains(employee.Number.GetValueOrDefault()))
                    {
                        // The preselected employee is cloned into the target list and the source
                        // item is hidden, so each employee is visible on only one side.
                        target.Add(item.Clone() as HierarchicalCollectionItem);
                        item.Presentation.Visible = false;
                    }
                }

                // The collected items are added in one range per list before events come back on
                // and EndUpdate runs, so each list reports a single change.
                itemSelectorData.DataProvider.SourceItems.AddItemRange(source);
                itemSelectorData.DataProvider.SourceItems.RaiseListChangedEvents = true;
                itemSelectorData.DataProvider.SourceItems.EndUpdate();
                itemSelectorData.DataProvider.TargetItems.AddItemRange(target);
                itemSelectorData.DataProvider.TargetItems.RaiseListChangedEvents = true;
                itemSelectorData.DataProvider.TargetItems.EndUpdate();
            }
        }
    }
}
