/*
 * Reads client, company, business partner and responsibility data from a request service and turns
 * the XML answers into client and company objects. Each public read fills a filter or WHERE text
 * from string templates and turns it into a request through the request helper. It runs that
 * request through the request handler and walks the returned XmlReader, passing each matching
 * element to a private parser that consumes it through its end tag. The selected company and
 * branch come from the root work item's shared state and narrow both the client list query and the
 * browse dialog. Browse and Find share one path: the dialog's first chosen id is resolved through
 * ReadSddTaxClientById, and an empty id skips the query.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services;
using CommonComponent = Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;
using PeldeRel.Dokumentekorb.Common;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.Sdd.Data.ClientInterfaces;
using Torderel.Sdd.UI.ClientInterfaces;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd
{
    /// <summary>
    /// Every public read here follows one pattern: format a filter into a request, execute it
    /// through the request handler, then walk the XML answer of the disposable response it returns.
    /// </summary>
    [Service(typeof(ISddDataAccess))]
    public class SddDataAccess : ISddDataAccess
    {
        #region fields
        /// <summary>
        /// Holds the root of the injected work item, not the item itself, so state and service
        /// lookups all go through the root.
        /// </summary>
        private readonly WorkItem                  _workItem;
        private readonly IRequestHandler           _requestHandler;
        private readonly IRequestHelper            _requestHelper;
        private readonly IWindowPresentationService _windowPresentationService;

        /// <summary>
        /// Filled lazily by InstalledEnvironmentManager on first access, which is why it is not
        /// readonly.
        /// </summary>
        private IInstalledEnvironmentManager _installedEnvironmentManager;

        #region Data Accesss Contracts

        /// <summary>
        /// Contract used for the client list, the single client and the company structure reads.
        /// </summary>
        private const string DATA_CONTRACT_SDD_BROWSE = "Torderel.Sdd.Contract.Browse.5.0";
        /// <summary>
        /// Used only for the single-object read of Mandant by id.
        /// </summary>
        private const string DATA_CONTRACT_SDD_CORE = "Torderel.Sdd.Contract.Core.2.0";
        /// <summary>
        /// Despite its name, this holds a Browse contract id; only the business partner number
        /// lookup uses it.
        /// </summary>
        private const string DATA_CONTRACT_SDD_CORE_NEW = "Torderel.Sdd.Contract.Browse.6.1";

        #endregion

        #region Data Environment

        private const string DATA_ENVIRONMENT_DEFAULT = "Torderel.DataEnvironment.Default";

        #endregion

        #region XMl Node Names

        /// <summary>
        /// Serves both as the object name of client list requests and as the element name the
        /// readers look for at depth 2.
        /// </summary>
        private const string ELEMENT_MANDANT_EX = "ErweitertSteuerNrZuMandant";
        /// <summary>
        /// Serves as the request name and as the element that ReadSddTaxClientById hands to
        /// ReadXmlTaxClient.
        /// </summary>
        private const string ELEMENT_MANDANT = "Mandant";
        /// <summary>
        /// Request name for company structure reads; the answer is scanned for Kanzleiunternehmen
        /// elements, not for this name.
        /// </summary>
        public const string ELEMENT_STRUKTUR = "Kanzleistruktur";
        /// <summary>
        /// These two names pick which partner collection ReadBusinessPartnerNumberById queries and
        /// which element it parses.
        /// </summary>
        private const string ELEMENT_BUSINESS_PARTNER_CUSTOMER = "GeschaeftspartnerKunde";
        private const string ELEMENT_BUSINESS_PARTNER_SUPPLIER = "GeschaeftspartnerLieferant";

        #endregion

        #region Filter strings

        /// <summary>
        /// Wraps the Guid for single-object reads; string.Format writes the Guid in its default
        /// hyphenated form.
        /// </summary>
        private const string IDFILTER_FORMAT = "<idfilter>{0}</idfilter>";

        /// <summary>
        /// Outer shell for all client queries: {0} receives one condition, ShowColumns limits the
        /// returned fields and the result is asked for in ascending Nummer order. Already formatted
        /// conditions go in as arguments, which string.Format inserts verbatim, so their content is
        /// not parsed as a format again.
        /// </summary>
        const string BASE_FILTER_EXPRESSION_CLIENT = @"
            <FilterExpression>  
              {0}
              <ShowColumns list=""@ID,@MandantIstKanzlei,Nummer,Name,SteuerNr,KanzleiunternehmenID,NiederlassungID,Typ"" />               
              <Order>
    	         <OrderField name=""Nummer"" direction=""ASCENDING""/>
              </Order>
            </FilterExpression>";

        /// <summary>
        /// Joins exactly two conditions; three are joined by nesting, as ReadAllClients does with
        /// AND(a, AND(b, c)).
        /// </summary>
        private const string BOOLEAN_AND_EXPRESSION = @"
                <BooleanExpression operator=""AND"" >
                    {0}
                    {1}
                </BooleanExpression>";

        /// <summary>
        /// Matches rows whose KZZentralerMandant field is the string 1; every query built in
        /// ReadAllClients includes it.
        /// </summary>
        private const string FILTER_KANZLEIMANDANT = @"
                <ComparisonExpression operator=""Equals"">
                    <LeftOperand>
                        <Field name=""KZZentralerMandant""/>
                    </LeftOperand>
                    <RightOperand>
                        <Literal type=""String"" value=""1""/>
                    </RightOperand>
                 </ComparisonExpression>";

        private const string FILTER_ACTIVE_MANDANT = @"
              <ComparisonExpression operator=""Equals"">
                    <LeftOperand>
                        <Field name=""@Status""/>
                    </LeftOperand>
                    <RightOperand>
                        <Literal type=""String"" value=""1""/>
                    </RightOperand>
              </ComparisonExpression>";

        /// <summary>
        /// {0} receives the UInt64 client number as decimal text, for example 10001.
        /// </summary>
        private const string FILTER_CLIENT_NUMBER = @"
              <ComparisonExpression operator=""Equals"">
                    <LeftOperand>
                        <Field name=""Nummer""/>
                    </LeftOperand>
                    <RightOperand>
                        <Literal type=""String"" value=""{0}""/>
                    </RightOperand>
              </ComparisonExpression>";

        /// <summary>
        /// {0} is the company Guid and {1} the branch Guid. A row passes if its NiederlassungID is
        /// null, if both KanzleiunternehmenID and NiederlassungID match, or if its company matches
        /// and its branch is null.
        /// </summary>
        private const string FILTER_NIEDERLASSUNG = @"
            <BooleanExpression operator=""OR"">

                <UnaryComparisonExpression operator=""IS NULL"">
                    <Operand>
                        <Field name=""NiederlassungID""/>
                    </Operand>
                </UnaryComparisonExpression>

                <BooleanExpression operator=""OR"">

                    <BooleanExpression operator=""AND"">
                        <ComparisonExpression operator=""EQUALS"">
                            <LeftOperand>
                                <Field name=""KanzleiunternehmenID""/>
                            </LeftOperand>
                            <RightOperand>
                                <Literal type=""Guid"" value=""{0}""/>
                            </RightOperand>
                        </ComparisonExpression>
                        <ComparisonExpression operator=""EQUALS"">
                            <LeftOperand>
                                <Field name=""NiederlassungID""/>
                            </LeftOperand>
                            <RightOperand>
                                <Literal type=""Guid"" value=""{1}""/>
                            </RightOperand>
                        </ComparisonExpression>
                    </BooleanExpression>

                    <BooleanExpression operator=""AND"">
                        <ComparisonExpression operator=""EQUALS"">
                            <LeftOperand>
                                <Field name=""KanzleiunternehmenID""/>
                            </LeftOperand>
                            <RightOperand>
                                <Literal type=""Guid"" value=""{0}""/>
                            </RightOperand>
                        </ComparisonExpression>
                        <UnaryComparisonExpression operator=""IS NULL"">
                            <Operand>
                                <Field name=""NiederlassungID""/>
                            </Operand>
                        </UnaryComparisonExpression>
                    </BooleanExpression>

                </BooleanExpression>

            </BooleanExpression>";

        /// <summary>
        /// Used when a company but no branch is selected: a row passes if KanzleiunternehmenID is
        /// null or equals the company Guid in {0}.
        /// </summary>
        private const string FILTER_UNTERNEHMEN = @"
            <BooleanExpression operator=""OR"">
                <UnaryComparisonExpression operator=""IS NULL"">
                    <Operand>
                        <Field name=""KanzleiunternehmenID""/>
                    </Operand>
                </UnaryComparisonExpression>
                <ComparisonExpression operator=""EQUALS"">
                    <LeftOperand>
                        <Field name=""KanzleiunternehmenID""/>
                    </LeftOperand>
                    <RightOperand>
                        <Literal type=""Guid"" value=""{0}""/>
                    </RightOperand>
                </ComparisonExpression>
            </BooleanExpression>";

        /// <summary>
        /// A complete filter on its own, not wrapped in the client shell; {0} receives the client
        /// id text exactly as the caller passed it.
        /// </summary>
        private const string FILTER_KANZLEIMANDANT_UNTERNEHMEN = @"
            <FilterExpression>
               <ComparisonExpression operator=""EQUALS"">
                    <LeftOperand>
                        <Field name=""@MandantIDderKanzlei""/>
                    </LeftOperand>
                    <RightOperand>
                        <Literal type=""Guid"" value=""{0}""/>
                    </RightOperand>
                </ComparisonExpression>
            </FilterExpression>";

        private const string FILTER_GESCHAEFTSPARTNER_ID = @"
        <FilterExpression>
            <ComparisonExpression operator=""EQUALS"">
                <LeftOperand>
                 <Field name=""@ID""/>
                </LeftOperand>
                <RightOperand>
                  <Literal type=""Guid"" value=""{0}""/>
                </RightOperand>
            </ComparisonExpression>
        </FilterExpression>";

        #endregion

        #endregion

        #region Private Properties

        /// <summary>
        /// Fetches the service from the root work item's services on first access and caches it;
        /// while the lookup yields null, it is repeated on every access.
        /// </summary>
        internal IInstalledEnvironmentManager InstalledEnvironmentManager
        {
            get
            {
                using (Tracer.TraceMethod(Namespace.TraceCategory, this))
                {
                    if (_installedEnvironmentManager == null)
                        _installedEnvironmentManager = _workItem.Services.Get<IInstalledEnvironmentManager>();
                    Tracer.SetMethodReturnValue(_installedEnvironmentManager);
                    return _installedEnvironmentManager;
                }
            }
        }
        #endregion

        #region ctor

        /// <summary>
        /// The framework supplies all four dependencies; only the work item is reduced to its root
        /// before it is stored.
        /// </summary>
        [InjectionConstructor]
        public SddDataAccess(
            [ServiceDependency] WorkItem workItem,
            [ServiceDependency] IRequestHandler requestHandler,
            [ServiceDependency] IRequestHelper requestHelper,
            [ServiceDependency] IWindowPresentationService windowPresentationService)
        {
            using (Tracer.TraceMethod(Namespace.TraceCategory, this, new object[] { workItem, requestHandler, requestHelper, windowPresentationService }))
            {
                _workItem = workItem.RootWorkItem;
                _requestHandler = requestHandler;
                _requestHelper = requestHelper;
                _windowPresentationService = windowPresentationService;
            }
        }
        #endregion

        #region public methods

        /// <summary>
        /// Reads all client based on their state with one query. 
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public IList<IBrowseClient> ReadAllClients(ClientState state)
        {
            using (Tracer.TraceMethod(Namespace.TraceCategory, this, new object[] { state }))
            {
                // Performance scopes are closed with Done only on the normal path; if parsing
                // throws, they are just disposed.
                using (var perfScope = new Framework.Diagnostics.RealTimeTracing.TraceScope(CommonComponent.DataModule.ReadSdd, "ReadAllClients"))
                {
                    // The placeholder entry always comes first, so the list is never empty and its
                    // count is one more than the clients read; the trace message further down
                    // reports that count.
                    var clients = new List<IBrowseClient> { new EmptyBrowseClient() };

                    // Shared selection of company and branch; a missing entry or one of another
                    // type yields null, which leads to the path without company filtering.
                    SelectedCompanyStructure selectedCompany = _workItem.RootWorkItem.State["PeldeRel.Dokumentekorb.State.DocTrayGlobals.StateSelectedCompanyBranch"] as SelectedCompanyStructure; 

                    Request request;

                    // Company and branch narrowing applies only when a company Guid is set; a
                    // branch without a company is ignored here.
                    if (selectedCompany != null && (selectedCompany.Company != Guid.Empty))
                    {
                        // A set branch selects FILTER_NIEDERLASSUNG with company and branch;
                        // otherwise FILTER_UNTERNEHMEN is used with the company alone.
                        var kanzleiStrings = selectedCompany.Branch != Guid.Empty ? string.Format(FILTER_NIEDERLASSUNG, selectedCompany.Company, selectedCompany.Branch) : string.Format(FILTER_UNTERNEHMEN, selectedCompany.Company);
                        // Central joins only the structure filter to KZZentralerMandant, and any
                        // other state also requires @Status 1. Example: state Active, company C
                        // and no branch give KZZentralerMandant=1 AND (@Status=1 AND
                        // (KanzleiunternehmenID IS NULL OR KanzleiunternehmenID=C)).
                        var finalFilter = string.Format(BASE_FILTER_EXPRESSION_CLIENT,
                                                        state == ClientState.Central ? 
                                                        string.Format(BOOLEAN_AND_EXPRESSION, FILTER_KANZLEIMANDANT, kanzleiStrings ) : 
                                                        string.Format(BOOLEAN_AND_EXPRESSION, FILTER_KANZLEIMANDANT, string.Format(BOOLEAN_AND_EXPRESSION, FILTER_ACTIVE_MANDANT, kanzleiStrings )));
                        
                        request = _requestHelper.CreateDataObjectCollectionAccessReadRequest(ELEMENT_MANDANT_EX,
                                                                                             DATA_CONTRACT_SDD_BROWSE,
                                                                                             DATA_ENVIRONMENT_DEFAULT,
                                                                                             finalFilter);
                    }
                    else
                    {
                        // Without a selected company, Central queries KZZentralerMandant alone,
                        // and any other state adds the @Status 1 condition.
                        var finalfilter = string.Format(BASE_FILTER_EXPRESSION_CLIENT,
                                                        state == ClientState.Central ?
                                                        FILTER_KANZLEIMANDANT : 
                                                        string.Format(BOOLEAN_AND_EXPRESSION, FILTER_KANZLEIMANDANT, FILTER_ACTIVE_MANDANT));

                        request = _requestHelper.CreateDataObjectCollectionAccessReadRequest(ELEMENT_MANDANT_EX,
                                                                                             DATA_CONTRACT_SDD_BROWSE,
                                                                                             DATA_ENVIRONMENT_DEFAULT,
                                                                                             finalfilter);
                    }

                    // The response is disposed after parsing; when it has no data, only the
                    // placeholder is returned.
                    using (var response = _requestHandler.Execute(request))
                    {
                        if (response.HasData)
                        {
                            using (var perfScope2 = new Framework.Diagnostics.RealTimeTracing.TraceScope(CommonComponent.DataModule.ReadSdd, "DeserializeSddRequest"))
                            {
                                using (var reader = response.CreateReader())
                                {
                                    // Moves onto the first node; the loop then walks forward until
                                    // it meets an end tag or the end of input.
                                    reader.Read();
                                    while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None)
                                    {
                                        // Client elements sit at depth 2, below the root and its
                                        // collection element. Any end tag the loop lands on ends
                                        // it, so each match must be consumed whole by
                                        // ReadXmlBrowseClient, which leaves the reader on the node
                                        // after the client's end tag.
                                        if (reader.Depth == 2 && reader.Name == ELEMENT_MANDANT_EX)
                                        {
                                            var client = ReadXmlBrowseClient(reader);
                                            clients.Add(client);

                                        }
                                        else
                                        {
                                            reader.Read();
                                        }
                                    }
                                }
                                perfScope2.Done();
                            }
                        }
                    }

                    Tracer.Information("PeldeRel.Dokumentekorb.Performance", "Reading {0} clients", clients.Count);

                    perfScope.Done();

                    Tracer.SetMethodReturnValue(clients);
                    return clients;
                }
            }
        }

        /// <summary>
        /// Reads a single client based on its client number.
        /// </summary>
        /// <param name="clientNumber"></param>
        /// <returns></returns>
        public IBrowseClient ReadSingleClient(UInt64 clientNumber)
        {
            using (Tracer.TraceMethod(Namespace.TraceCategory, this, new object[] { clientNumber }))
            {
                using (var perfScope = new Framework.Diagnostics.RealTimeTracing.TraceScope(CommonComponent.DataModule.ReadSdd, "ReadSingleClient"))
                {
                    // Stays null when the response has no data or holds no matching element.
                    IBrowseClient client = null;

                    // Only the number condition is used: neither KZZentralerMandant, @Status nor
                    // the selected company narrows this lookup, and no placeholder is involved.
                    var finalFilter = string.Format(BASE_FILTER_EXPRESSION_CLIENT, string.Format(FILTER_CLIENT_NUMBER, clientNumber));

                    var request = _requestHelper.CreateDataObjectCollectionAccessReadRequest(ELEMENT_MANDANT_EX,
                                                                                             DATA_CONTRACT_SDD_BROWSE,
                                                                                             DATA_ENVIRONMENT_DEFAULT,
                                                                                             finalFilter);
                    using (var response = _requestHandler.Execute(request))
                    {
                        if (response.HasData)
                        {
                            using (var reader = response.CreateReader())
                            {
                                reader.Read();
                                // The ReadState check ends the loop once the reader is closed
                                // after the first match.
                                while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None && reader.ReadState == ReadState.Interactive)
                                {
                                    if (reader.Depth == 2 && reader.Name == ELEMENT_MANDANT_EX)
                                    {
                                        client = ReadXmlBrowseClient(reader);
                                        // Closing stops the walk after the first client, so any
                                        // further rows with the same number are ignored.
                                        reader.Close();
                                    }
                                    else
                                    {
                                        reader.Read();
                                    }
                                }
                            }
                        }
                    }

                    perfScope.Done();
                    Tracer.SetMethodReturnValue(client);
                    return client;
                }
            }
        }


        /// <summary>
        /// Reads the company information for a given client.
        /// </summary>
        /// <param name="clientId"></param>
        /// <returns></returns>
        public IList<ICompanyInfo> ReadCompanyForClient(string clientId)
        {
            using (Tracer.TraceMethod(Namespace.TraceCategory, this, new object[] { clientId }))
            {
                using (var perfScope = new Framework.Diagnostics.RealTimeTracing.TraceScope(CommonComponent.DataModule.ReadSdd, "ReadCompanyForClient"))
                {
                    //Add a dummy object to the list of companies.
                    var companies = new List<ICompanyInfo> { new EmptyCompanyInfo() };

                    // The filter value is the clientId text as given; no Guid parsing happens
                    // before the request.
                    var forwardRequest = _requestHelper.CreateDataObjectCollectionAccessReadRequest(ELEMENT_STRUKTUR,
                                                                                                    DATA_CONTRACT_SDD_BROWSE,
                                                                                                    DATA_ENVIRONMENT_DEFAULT,
                                                                                                    string.Format(FILTER_KANZLEIMANDANT_UNTERNEHMEN, clientId));

                    using (var forwardResponse = _requestHandler.Execute(forwardRequest))
                    {
                        if (forwardResponse.HasData)
                        {
                            using (var forwardReader = forwardResponse.CreateReader())
                            {
                                forwardReader.Read();
                                while (forwardReader.NodeType != XmlNodeType.EndElement && forwardReader.NodeType != XmlNodeType.None && forwardReader.ReadState == ReadState.Interactive)
                                {
                                    // Only the first Kanzleiunternehmen element at depth 2 is
                                    // read, and then the reader is closed, so the list holds the
                                    // placeholder plus at most one company.
                                    if (forwardReader.Depth == 2 && forwardReader.Name == "Kanzleiunternehmen")
                                    {
                                        companies.Add(ReadXmlCompanyInformation(forwardReader));
                                        forwardReader.Close();
                                    }
                                    else
                                    {
                                        forwardReader.Read();
                                    }
                                }
                            }
                        }
                    }
                    perfScope.Done();
                    Tracer.SetMethodReturnValue(companies);
                    return companies;
                }
            }
        }

        /// <summary>
        /// Reads a client based on it's internal id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ITaxClient Find(Guid id)
        {
            using (Tracer.TraceMethod(Namespace.TraceCategory, this, new object[] { id }))
            {
                // Guid.Empty returns null without a request; Browse relies on this when the dialog
                // yields no selection.
                var client = (id != Guid.Empty) ? ReadSddTaxClientById(id) : null;
                Tracer.SetMethodReturnValue(client);
                return client;
            }
        }


        /// <summary>
        /// Shows up the browse controll and let the user decied, which client he wants.
        /// </summary>
        /// <returns></returns>
        public ITaxClient Browse()
        {
            using (Tracer.TraceMethod(Namespace.TraceCategory, this))
            {
                var uniqueId = Guid.Empty;

                // The browse type and the custom parameter keys are passed to the dialog
                // unchanged; the two fixed parameters are always set.
                var browseInfo = new BrowsingInfo { BrowsingType = "BrowsingType://Torderel.Sdd.Ui.Browsing/Clients" };

                browseInfo.CustomParameters.Add("Torderel.Sdd.Ui.ClientInterfaces.Browsing.UseCases.MdtBrowsing.ShowNewClientLink", true);
                browseInfo.CustomParameters.Add("Torderel.Sdd.Ui.ClientInterfaces.Browsing.UseCases.MdtBrowsing.FilterIstEOMandant", "1");

                // Reads the same shared state entry as ReadAllClients, so the dialog is narrowed
                // to the same company and branch.
                var currentBranch = _workItem.RootWorkItem.State["PeldeRel.Dokumentekorb.State.DocTrayGlobals.StateSelectedCompanyBranch"] as SelectedCompanyStructure;

                if (currentBranch != null)
                {
                    // Company and branch are set independently: unlike ReadAllClients, a branch
                    // Guid is passed even when the company Guid is empty.
                    if (currentBranch.Company != Guid.Empty)
                    {
                        browseInfo.CustomParameters["Torderel.Sdd.Ui.ClientInterfaces.Browsing.UseCases.MdtBrowsing.KanzleiUnternehmenGuid"] = currentBranch.Company;
                    }
                    if (currentBranch.Branch != Guid.Empty)
                    {
                        browseInfo.CustomParameters["Torderel.Sdd.Ui.ClientInterfaces.Browsing.UseCases.MdtBrowsing.KanzleiNiederlassungsGuid"] = currentBranch.Branch;
                    }
                }

                // The chosen ids are read from browseInfo.Ids once this call has returned.
                _windowPresentationService.ShowBrowsing(browseInfo, _workItem);

                if (browseInfo.Ids != null && browseInfo.Ids.Length > 0)
                {
                    // Only the first id is used; it is converted through its string form, so it
                    // must be Guid text or the constructor throws.
                    uniqueId = new Guid(browseInfo.Ids[0].ToString());
                }

                // With no selection, uniqueId is still Guid.Empty, and Find returns null without a
                // query.
                var chooseClient = Find(uniqueId);

                Tracer.SetMethodReturnValue(chooseClient);
                return chooseClient;
            }
        }

        /// <summary>
        /// Reads a value for a responsibility and a given client.
        /// </summary>
        /// <param name="clientValue"></param>
        /// <param name="responsibility"></param>
        /// <returns></returns>
        public string GetEmployeeForResponsibility(Guid clientValue, string responsibility)
        {
            using (Tracer.TraceMethod(Namespace.TraceCategory, this, new object[] { clientValue, responsibility }))
            {
                using (var traceScope = new Framework.Diagnostics.RealTimeTracing.TraceScope(CommonComponent.DataModule.ReadPhantasy, "GetEmployeeForResponsibility"))
                {
                    // Stays null if the response is empty, has no ZU element, or its first ZU
                    // element lacks ZuMiNr.
                    string result = null;
                    try
                    {
                        // The condition text is built by concatenation. Single quotes in
                        // responsibility are doubled, so A'B becomes A''B, and a null
                        // responsibility yields AgKuerzel=''. The Guid is written in its default
                        // hyphenated form.
                        var responsibilityRequest = _requestHelper.CreateDataObjectAccessReadRequest("TORDEREL.p_p_lue_Select_Zustaendigkeit",
                                                                                                    "Torderel.Arbeitsplatz.Contract.1.0",
                                                                                                    DATA_ENVIRONMENT_DEFAULT,
                                                                                                    "WHERE ZuMaID='" + clientValue + "' AND AgKuerzel='" + (responsibility == null ? null : responsibility.Replace("'", "''")) + "'");
                        using (var response = _requestHandler.Execute(responsibilityRequest))
                        {
                            if (response.HasData)
                            {
                                using (var employeeReader = response.CreateReader())
                                {
                                    employeeReader.Read();
                                    // There is no end tag check here: the walk scans the whole
                                    // answer until the first ZU element, a closed reader or the
                                    // end.
                                    while (employeeReader.NodeType != XmlNodeType.None && employeeReader.ReadState == ReadState.Interactive)
                                    {
                                        if (employeeReader.Name == "ZU")
                                        {
                                            // Only the first ZU element is considered; the reader
                                            // is closed and the loop is left whether or not that
                                            // element has the attribute.
                                            if (employeeReader.MoveToAttribute("ZuMiNr"))
                                            {
                                                result = employeeReader.ReadContentAsString();
                                            }
                                            employeeReader.Close();
                                            break;
                                        }
                                        employeeReader.Read();
                                    }
                                }
                            }
                        }
                    }
                    catch (ServiceException ex)
                    {
                        // Only ServiceException is caught: it is logged on the trace scope and
                        // null is returned, while any other exception propagates.
                        traceScope.Error(ex);
                        Tracer.SetMethodReturnValue(null);
                        return null;
                    }

                    traceScope.Done();
                    Tracer.SetMethodReturnValue(result);
                    return result;
                }
            }
        }

        /// <summary>
        /// Single-object read of Mandant through IDFILTER_FORMAT; returns null when the response
        /// has no data or contains no Mandant element.
        /// </summary>
        public ITaxClient ReadSddTaxClientById(Guid value)
        {
            using (Tracer.TraceMethod(Namespace.TraceCategory, this, new object[] { value }))
            {
                using (
                    var traceScope = new Framework.Diagnostics.RealTimeTracing.TraceScope(CommonComponent.DataModule.ReadSdd,
                                                                                                "ReadSddTaxClientById"))
                {
                    ITaxClient client = null;
                    var request = _requestHelper.CreateDataObjectAccessReadRequest(ELEMENT_MANDANT, DATA_CONTRACT_SDD_CORE,
                                                                                   DATA_ENVIRONMENT_DEFAULT,
                                                                                   string.Format(IDFILTER_FORMAT, value));
                    using (var response = _requestHandler.Execute(request))
                    {
                        if (response.HasData)
                        {
                            using (var reader = response.CreateReader())
                            {
                                reader.Read();
                                while (reader.NodeType != XmlNodeType.None && reader.ReadState == ReadState.Interactive)
                                {
                                    // Matches an element named Mandant at any depth, since no
                                    // depth is checked here.
                                    if (reader.Name == ELEMENT_MANDANT)
                                    {
                                        client = ReadXmlTaxClient(reader);
                                        // ReadXmlTaxClient either returns a new object or throws,
                                        // so this branch always closes the reader after the first
                                        // Mandant.
                                        if (client != null)
                                        {
                                            reader.Close();
                                        }
                                    }
                                    else
                                    {
                                        reader.Read();
                                    }
                                }
                            }
                        }
                    }

                    traceScope.Done();
                    Tracer.SetMethodReturnValue(client);
                    return client;
                }
            }
        }

        /// <summary>
        /// Reads the businesspartner number of a given id.
        /// </summary>
        /// <param name="value">id of the businesspartner</param>
        /// <param name="businessPartnerType">type of the businesspartner <see cref="BusinessPartnerTypes"/></param>
        /// <returns>businesspartner number</returns>
        public string ReadSddBusinesspartnerNumberById(Guid value, BusinessPartnerTypes businessPartnerType)
        {
            using (Tracer.TraceMethod(Namespace.TraceCategory, this, new object[] { value }))
            {
                using (var traceScope = new Framework.Diagnostics.RealTimeTracing.TraceScope(CommonComponent.DataModule.ReadSdd, "ReadSddBusinesspartnerById"))
                {
                    string result;
                    // depending on whether protocol is fetched from "Kunden" or "Lieferanten" we have to tell which type of businesspartner we want
                    switch (businessPartnerType)
                    {
                        case BusinessPartnerTypes.Customer:
                            result = ReadBusinessPartnerNumberById(value, ELEMENT_BUSINESS_PARTNER_CUSTOMER);
                            break;
                        case BusinessPartnerTypes.Supplier:
                            result = ReadBusinessPartnerNumberById(value, ELEMENT_BUSINESS_PARTNER_SUPPLIER);
                            break;
                        // Any type other than Customer or Supplier tries the supplier collection
                        // first and queries customers only when that returns null, so it can cost
                        // two requests.
                        default:
                            result = ReadBusinessPartnerNumberById(value, ELEMENT_BUSINESS_PARTNER_SUPPLIER) ?? ReadBusinessPartnerNumberById(value, ELEMENT_BUSINESS_PARTNER_CUSTOMER);
                            break;
                    }
                                       
                    traceScope.Done();
                    Tracer.SetMethodReturnValue(result);
                    return result;
                }
            }
        }
        #endregion

        #region private methods

        /// <summary>
        /// Expects the reader on a Mandant start tag that has ID and Status attributes, and leaves
        /// the reader on the node after that element's end tag.
        /// </summary>
        private ITaxClient ReadXmlTaxClient(XmlReader reader)
        {
            var result = new TaxClient();

            reader.MoveToAttribute("ID");
            // If the ID attribute is missing, the reader stays on the element and
            // ReadContentAsString throws; text that is not a Guid makes the constructor throw.
            result.Id = new Guid(reader.ReadContentAsString());

            // read, whether the client is active or not
            reader.MoveToAttribute("Status");
            // Only the exact text 1 counts as Active; any other Status value, such as 0 or 2, maps
            // to None.
            result.State = reader.ReadContentAsString() == "1" ? ClientState.Active : ClientState.None;
            
            // ReadStartElement moves back from the attribute to its owning element and steps
            // inside it; MoveToContent then skips whitespace and comments.
            reader.ReadStartElement();
            reader.MoveToContent();
            while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None)
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.LocalName)
                    {
                        case "Nummer":
                            // The value is read as a signed long and then cast to UInt64, so
                            // numbers above long.MaxValue already fail in the read.
                            result.Number = (UInt64)reader.ReadElementContentAsLong();
                            break;
                        case "Name":
                            result.Name = reader.ReadElementContentAsString();
                            break;
                        case "Typ":
                            // Enum.Parse is case-sensitive and accepts a member name or numeric
                            // text; an unknown name throws.
                            result.Type = (ClientType)Enum.Parse(typeof(ClientType), reader.ReadElementContentAsString());
                            break;
                        default:
                            // Skip passes over the whole element with its children, so unknown
                            // fields never put the loop out of step.
                            reader.Skip();
                            break;
                    }
                }

                reader.MoveToContent();
            }

            // Consumes the Mandant end tag; callers rely on the reader being left after the
            // element.
            reader.ReadEndElement();

            return result;
        }
                
        /// <summary>
        /// Reads all necessary attributes of the Xml element for the number of the business partner.
        /// </summary>
        /// <param name="reader">the XmlReader</param>
        private string ReadXmlBusinessPartner(XmlReader reader)
        {
            // Returns at the first Nummer, as decimal text, without reaching the end tag, which
            // leaves the reader inside the element; ReadBusinessPartnerNumberById closes the
            // reader in that case.
            reader.ReadStartElement();
            reader.MoveToContent();
            while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None)
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    var name = reader.LocalName;
                    if (name == "Nummer")
                    {
                        return reader.ReadElementContentAsLong().ToString();
                    }

                    reader.Skip();
                }

                reader.MoveToContent();
            }

            // Reached only when no Nummer was found; the end tag is consumed so the caller's scan
            // can continue after this element.
            reader.ReadEndElement();
            return null;
        }

        /// <summary>
        /// Reads all necessary attributes of the Xml element.
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private BrowseClient ReadXmlBrowseClient(XmlReader reader)
        {
            var result = new BrowseClient();

            reader.MoveToAttribute("ID");
            result.ID = new Guid(reader.ReadContentAsString());

            reader.MoveToAttribute("MandantIstKanzlei");
            // ReadContentAsBoolean accepts the XML Schema forms true, false, 1 and 0, and throws
            // on any other text.
            result.IsCentralClient = reader.ReadContentAsBoolean();

            reader.ReadStartElement();
            reader.MoveToContent();

            while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None)
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.LocalName)
                    {
                        case "Nummer":
                            result.Number = (UInt64)reader.ReadElementContentAsLong();
                            break;
                        case "Name":
                            result.Name = reader.ReadElementString();
                            break;
                        case "SteuerNr":
                            result.TaxNumber = reader.ReadElementString();
                            break;
                        case "BeziehungArtId":
                            result.RelationId = reader.ReadElementString();
                            break;
                        case "DatumVon":
                            result.TaxOfficeFromDate = reader.ReadElementContentAsDateTime();
                            break;
                        case "DatumBis":
                            result.TaxOfficeToDate = reader.ReadElementContentAsDateTime();
                            break;
                        default:
                            reader.Skip();
                            break;
                    }

                }

                reader.MoveToContent();
            }

            reader.ReadEndElement();

            // A missing DatumBis leaves DateTime.MinValue, which becomes DateTime.MaxValue so the
            // range reads as open-ended; an explicit MinValue date gets the same treatment.
            if (result.TaxOfficeToDate == DateTime.MinValue)
            {
                result.TaxOfficeToDate = DateTime.MaxValue;
            }

            return result;
        }

        /// <summary>
        /// Reads all attributes from the Xml reader.
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private ICompanyInfo ReadXmlCompanyInformation(XmlReader reader)
        {
            using (var traceScope = new Framework.Diagnostics.RealTimeTracing.TraceScope(CommonComponent.DataModule.ReadSdd, "ReadXmlCompanyInformation"))
            {
                var companyInfo = new CompanyInfo();

                reader.MoveToAttribute("ID");
                companyInfo.ID = new Guid(reader.ReadContentAsString());

                reader.MoveToAttribute("MandantIDderKanzlei");
                // MandantIDderKanzlei must also be Guid text; it is the same field that
                // ReadCompanyForClient filters on.
                companyInfo.ClientOfCompanyId = new Guid(reader.ReadContentAsString());

                reader.ReadStartElement();
                reader.MoveToContent();

                while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None)
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        switch (reader.LocalName)
                        {
                            case "Nummer":
                                companyInfo.Number = (UInt64)reader.ReadElementContentAsLong();
                                break;
                            case "Bezeichnung":
                                companyInfo.Name = reader.ReadElementString();
                                break;
                            default:
                                reader.Skip();
                                break;
                        }
                    }

                    reader.MoveToContent();
                }

                reader.ReadEndElement();
                // Done is reached only on success; if parsing throws, the scope is just disposed.
                traceScope.Done();
                return companyInfo;
            }
        }

        /// <summary>
        /// Reads the businesspartner number of a given id.
        /// </summary>
        /// <param name="value">id of the businesspartner</param>
        /// <param name="elementName">kind of businesspartner ("Kunde or "Lieferant")</param>
        /// <returns>businesspartner number</returns>
        private string ReadBusinessPartnerNumberById(Guid value, string elementName)
        {
            string result = null;
            // Collection read on the given element name with the @ID filter; elementName serves
            // both as the request name and as the element that is searched for.
            var request = _requestHelper.CreateDataObjectCollectionAccessReadRequest(elementName, DATA_CONTRACT_SDD_CORE_NEW,
                                                                           DATA_ENVIRONMENT_DEFAULT,
                                                                           string.Format(FILTER_GESCHAEFTSPARTNER_ID, value));
            using (var response = _requestHandler.Execute(request))
            {
                if (response.HasData)
                {
                    using (var reader = response.CreateReader())
                    {
                        reader.Read();
                        while (reader.NodeType != XmlNodeType.None && reader.ReadState == ReadState.Interactive)
                        {
                            // A match whose parse returns null has been consumed through its end
                            // tag, so the scan goes on to later elements; the first number found
                            // closes the reader and ends the loop.
                            if (reader.Name == elementName)
                            {
                                result = ReadXmlBusinessPartner(reader);
                                if (result != null)
                                {
                                    reader.Close();
                                }
                            }
                            else
                            {
                                reader.Read();
                            }
                        }
                    }
                }
            }

            // Null when the response has no data or no matching element carries a Nummer.
            return result;
        }
        #endregion
    }
}
