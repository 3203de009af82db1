/*
 * Reads case files, their current assignments and clerk identities from the request service as
 * XML, and opens the case-file picker. Every read has the request helper build a request from a
 * fixed element name, data contract, data environment and filter. It then runs the request through
 * the request handler and walks the response with a forward-only XmlReader. ReadLawFile keeps full
 * case files in a Guid-keyed cache and adds their assignments through the assignment data access.
 * GetComfortAssignmentsForLawfile builds on ReadLawFile, and GetEmployeeNumberForClerk builds on
 * ReadClerk and the employee data access.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Assignment;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Employee;
using Torderel.PeldeRel.DocTrayPlugIn.Phantasy;
using CommonComponent = Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent;
using Torderel.Sdd.UI.ClientInterfaces;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Common;
using Torderel.Sdd.Data.ClientInterfaces;
using Torderel.Framework.Diagnostics;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Phantasy
{
    [Service(typeof(IPhantasyDataAccess))]
    public class PhantasyDataAccess : IPhantasyDataAccess
    {
        /// <summary>
        /// Contract and environment names sent with every request; the master-data contract is used
        /// only by ReadClerk.
        /// </summary>
        private const string DATA_CONTRACT_PHANTASY = "Torderel.Phantasy.Contract.1.0";
        private const string DATA_CONTRACT_PHANTASY_MASTERDATA = "Torderel.Anwalt.Kanzleidaten.Contract.1.0";
        private const string DATA_ENVIRONMENT_DEFAULT = "Torderel.DataEnvironment.Default";
        /// <summary>
        /// ELEMENT_AKTE and ELEMENT_BENUTZER name both the requested object and the element
        /// searched for in the response, while ELEMENT_AKTE_LIST is only requested.
        /// </summary>
        private const string ELEMENT_AKTE = "Akte";
        private const string ELEMENT_AKTE_LIST = "Aktenliste";
        private const string ELEMENT_BENUTZER = "Benutzer";
        /// <summary>
        /// Filter for ReadClerk; {0} is replaced by the clerk number in invariant digits, so clerk
        /// 17 yields value="17" compared against the user ID field.
        /// </summary>
        private const string SACHBEARBEITER_NUMMER_FORMAT =
            @"
                <FilterExpression>  
                  <ComparisonExpression operator=""Equals"">
                        <LeftOperand>
                          <Field name=""TORDEREL.BENUTZER.ID""/>
                        </LeftOperand>
                        <RightOperand>
                          <Literal type=""String"" value=""{0}""/>
                        </RightOperand>
                      </ComparisonExpression>
                </FilterExpression>";

        /// <summary>
        /// Holds the root work item; the lazy properties resolve their services from its service
        /// collection.
        /// </summary>
        private readonly WorkItem _workItem;
        /// <summary>
        /// These three service references stay null until their property is first read, and the
        /// property then resolves and keeps them.
        /// </summary>
        private IWindowPresentationService _windowPresentationService;
        private readonly IRequestHandler _requestHandler;
        private readonly IRequestHelper _requestHelper;
        private IEmployeeDataAccess _employeeDataAccess;
        private IAssignmentDataAccess _assignmentDataAccess;
        /// <summary>
        /// Cache of fully read case files keyed by Guid. It is filled only by ReadLawFile and only
        /// with non-null results, so a Guid that finds no file is queried again on every call.
        /// </summary>
        private readonly ObjectCache<Guid, Lawfile> _guidLawfileCache = new ObjectCache<Guid, Lawfile>();

        /// <summary>
        /// Gets the employee data access.
        /// </summary>
        /// <value>The employee data access.</value>
        public IEmployeeDataAccess EmployeeDataAccess
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod())
                {
                    // The lookup runs only while the field is null; after that, every read returns
                    // the instance already stored.
                    if (null == this._employeeDataAccess)
                    {
                        this._employeeDataAccess = this._workItem.Services.Get<IEmployeeDataAccess>();
                    }
                    Tracer.SetMethodReturnValue(trace, this._employeeDataAccess);
                    return this._employeeDataAccess;
                }
            }
        }

        /// <summary>
        /// Gets the assignment data access.
        /// </summary>
        /// <value>The assignment data access.</value>
        public IAssignmentDataAccess AssignmentDataAccess
        {
            get 
            { 
                using (IMethodTrace trace = Tracer.TraceMethod())
                {
                    // Same lazy lookup as EmployeeDataAccess; ReadLawFile first uses it when a
                    // current assignment is found.
                    if (null == this._assignmentDataAccess)
                    {
                        this._assignmentDataAccess = this._workItem.Services.Get<IAssignmentDataAccess>();
                    }
                    Tracer.SetMethodReturnValue(trace, this._assignmentDataAccess);
                    return this._assignmentDataAccess;
                }
            }
        }

        /// <summary>
        /// Window service through which Browse shows the case-file picker, resolved lazily like the
        /// properties above.
        /// </summary>
        public IWindowPresentationService WindowPresentationService
        {
            get 
            { 
                using (IMethodTrace trace = Tracer.TraceMethod())
                {
                    if (null == this._windowPresentationService)
                    {
                        this._windowPresentationService = this._workItem.Services.Get<IWindowPresentationService>();
                    }
                    Tracer.SetMethodReturnValue(trace, this._windowPresentationService);
                    return this._windowPresentationService;
                }
            }
        }


        /// <summary>
        /// Initializes a new instance of the PhantasyDataAccess class.
        /// </summary>
        /// <param name="workItem">The workitem.</param>
        /// <param name="requestHandler">The request handler.</param>
        /// <param name="requestHelper">The request helper.</param>
        [InjectionConstructor]
        public PhantasyDataAccess(
            [ServiceDependency]WorkItem workItem,
            [ServiceDependency]IRequestHandler requestHandler,
            [ServiceDependency]IRequestHelper requestHelper)
        {
            using (Tracer.TraceMethod(arguments: new object[] { requestHandler, requestHelper }))
            {
                // The root work item is stored instead of the injected one, so services always
                // come from the root's collection, whichever work item was passed in.
                this._workItem = workItem.RootWorkItem;
                this._requestHandler = requestHandler;
                this._requestHelper = requestHelper;
            }
        }

        /// <summary>
        /// Reads the law file.
        /// </summary>
        /// <param name="lawFileIdentifier">The law file identifier.</param>
        /// <returns>ILawFile</returns>
        public ILawFile ReadLawFile(Guid lawFileIdentifier)
        {
            using (IMethodTrace trace = Tracer.TraceMethod(arguments: lawFileIdentifier))
            {
                // Every return path below calls scope.Done before it returns.
                using (TraceScope scope = new TraceScope(CommonComponent.DataModule.ReadPhantasy, "ReadLawFile"))
                {
                    // An empty Guid never reaches the service or the cache and gives null.
                    if (Guid.Empty == lawFileIdentifier)
                    {
                        scope.Done();
                        Tracer.SetMethodReturnValue(trace, null);
                        return null;
                    }

                    // A cache hit returns the same Lawfile instance as earlier calls, with the
                    // assignments it got when first read.
                    Lawfile law_file = this._guidLawfileCache.TryGetElement(lawFileIdentifier);
                    if (law_file != null)
                    {
                        scope.Done();
                        Tracer.SetMethodReturnValue(trace, law_file);
                        return law_file;
                    }

                    // The Guid goes in its default lower-case hyphenated form between idfilter
                    // tags.
                    string filterExpression = "<idfilter>" + lawFileIdentifier + "</idfilter>";
                    Request request = this._requestHelper.CreateDataObjectAccessReadRequest(ELEMENT_AKTE, DATA_CONTRACT_PHANTASY, DATA_ENVIRONMENT_DEFAULT, filterExpression);
                    using (Response response = this._requestHandler.Execute(request))
                    {
                        if (response.HasData)
                        {
                            using (XmlReader reader = response.CreateReader())
                            {
                                reader.Read();
                                // Walks the whole response. Akte and AktenAuftraege elements are
                                // consumed by their branches, and any other node is stepped over
                                // one at a time.
                                while (reader.NodeType != XmlNodeType.None && reader.ReadState == ReadState.Interactive)
                                {
                                    switch (reader.Name)
                                    {
                                        case ELEMENT_AKTE:
                                            // ReadXmlLawfile consumes the element through its end
                                            // tag. The Akte must come before AktenAuftraege,
                                            // because assignments are attached only once law_file
                                            // is set.
                                            law_file = ReadXmlLawfile(reader);
                                            break;
                                        case "AktenAuftraege":
                                            // Enters the assignment list and reads each non-empty
                                            // child element as one assignment record.
                                            reader.ReadStartElement();
                                            reader.MoveToContent();
                                            while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None)
                                            {
                                                if (XmlNodeType.Element == reader.NodeType && reader.IsEmptyElement == false)
                                                {
                                                    LawfileAssignment lawfile_assignment = ReadLawFileAssignmentXml(reader);
                                                    // Keeps only assignments marked current whose
                                                    // case-file number and location equal this file's
                                                    // RegisterNumber and LocationNumber. Equals here is
                                                    // object.Equals, which compares the boxed int
                                                    // locations by value.
                                                    if (law_file != null && lawfile_assignment != null && Equals(lawfile_assignment.LawfileNumber, law_file.RegisterNumber) && Equals(lawfile_assignment.LawfileLocation, law_file.LocationNumber) && lawfile_assignment.IsCurrent)
                                                    {
                                                        // Converted through the assignment data access, so
                                                        // this is where that service is first resolved.
                                                        var comfortAssignment = this.AssignmentDataAccess.GetComfortAssignmentForLawFile(lawfile_assignment);
                                                        law_file.LawFileAssignments.Add(comfortAssignment);
                                                    }
                                                }
                                                else
                                                {
                                                    reader.Skip();
                                                }
                                                reader.MoveToContent();
                                            }
                                            // Leaves the list's end tag so the outer loop can go
                                            // on with the next sibling.
                                            reader.ReadEndElement();
                                            break;
                                        default:
                                            reader.Read();
                                            break;
                                    }
                                }
                            }
                        }
                    }

                    // Only a found file is cached. With no data or no Akte element, the method
                    // returns null and stores nothing.
                    if (law_file != null)
                    {
                        this._guidLawfileCache.AddElement(lawFileIdentifier, law_file);
                    }

                    scope.Done();
                    Tracer.SetMethodReturnValue(trace, law_file);
                    return law_file;
                }
            }
        }

        /// <summary>
        /// Returns light entries from the case-file list. With withEmptyEntry the list starts with
        /// a blank entry whose fields are empty strings, except Sachbearbeiter, which stays null.
        /// </summary>
        public IList<IBrowseLawfile> ReadAllLawfiles(bool withEmptyEntry, LawfileState state)
        {
            using (IMethodTrace trace = Tracer.TraceMethod(arguments: new object[] { withEmptyEntry, state }))
            {
                using (TraceScope scope = new TraceScope(CommonComponent.DataModule.ReadPhantasy, "ReadAllLawfiles"))
                {
                    var returnValue = new List<IBrowseLawfile>();
                    if (withEmptyEntry)
                    {
                        returnValue.Add(new BrowseLawfile() { ID = string.Empty, RegisterNummer = string.Empty, Kurzrubrum = string.Empty });
                    }

                    // Active keeps files whose AblageNr is null or 0 or whose Reaktiviert is 1,
                    // which matches the files Lawfile.IsDiscarded treats as not discarded when
                    // Reaktiviert is 0 or 1. Any other state sends an empty filter.
                    string filterExpression = state == LawfileState.Active ? "ISNULL(AblageNr, 0) = 0 OR Reaktiviert = 1" : string.Empty;
                    Request request = this._requestHelper.CreateDataObjectCollectionAccessReadRequest(ELEMENT_AKTE_LIST, DATA_CONTRACT_PHANTASY, DATA_ENVIRONMENT_DEFAULT, filterExpression);
                    using (Response response = this._requestHandler.Execute(request))
                    {
                        if (response.HasData)
                        {
                            using (XmlReader reader = response.CreateReader())
                            {
                                reader.Read();
                                // Entries are Akte elements directly under the root at depth 1;
                                // each is read from its attributes and then left with Skip, so the
                                // first end tag met is the root's.
                                while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None)
                                {
                                    if (1 == reader.Depth && reader.Name == ELEMENT_AKTE)
                                    {                                      
                                        BrowseLawfile lawfile = ReadXmlBrowseLawfile(reader);
                                        if (null != lawfile)
                                        {
                                            returnValue.Add(lawfile);
                                        }
                                        // ReadXmlBrowseLawfile leaves the reader on an attribute,
                                        // and Skip from there moves past the whole owning Akte
                                        // element to its next sibling.
                                        reader.Skip();
                                    }
                                    else
                                    {
                                        reader.Read();
                                    }
                                }
                            }
                        }
                    }

                    scope.Done();
                    Tracer.SetMethodReturnValue(trace, returnValue);
                    return returnValue;
                }
            }
        }

        /// <summary>
        /// Looks up one list entry by case-file Guid and gives null when nothing matches;
        /// identifier must not be null because it is upper-cased directly.
        /// </summary>
        public IBrowseLawfile ReadSingleLawfile(string identifier)
        {
            using (IMethodTrace trace = Tracer.TraceMethod(arguments: new object[] { identifier }))
            {
                using (TraceScope scope = new TraceScope(CommonComponent.DataModule.ReadPhantasy, "ReadSingleLawfile"))
                {
                    IBrowseLawfile lawfile = null;
                    // The text is upper-cased and single quotes are doubled before it goes inside
                    // the quoted filter, so "a1b2" gives Akte_GUID = 'A1B2'.
                    string filterExpression = string.Format("Akte_GUID = '{0}'", identifier.ToUpper().Replace("'", "''"));

                    Request request = this._requestHelper.CreateDataObjectCollectionAccessReadRequest(ELEMENT_AKTE_LIST, DATA_CONTRACT_PHANTASY, DATA_ENVIRONMENT_DEFAULT, filterExpression); 
                    using (Response response = this._requestHandler.Execute(request))
                    {
                        if (response.HasData)
                        {
                            using (XmlReader reader = response.CreateReader())
                            {
                                reader.Read();
                                while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None && reader.ReadState == ReadState.Interactive)
                                {
                                    if (1 == reader.Depth && reader.Name == ELEMENT_AKTE)
                                    {
                                        lawfile = ReadXmlBrowseLawfile(reader);
                                        // Closing the reader after the first match sets ReadState
                                        // to Closed, which ends the loop, so any further entries
                                        // are never read.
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

                    scope.Done();
                    Tracer.SetMethodReturnValue(trace, lawfile);
                    return lawfile;
                }
            }
        }

        /// <summary>
        /// Shows the single-select case-file picker and returns the chosen id as a Guid. It returns
        /// Guid.Empty when the picker is cancelled or returns no ids; uiWorkItem is only passed to
        /// the trace.
        /// </summary>
        public Guid Browse(UIWorkItem uiWorkItem)
        {
            using (IMethodTrace trace = Tracer.TraceMethod(arguments: uiWorkItem))
            {
                BrowsingInfo info = new BrowsingInfo
                {
                    BrowsingType = "BrowsingType://Torderel.Anwalt.Services.Browsing/Akten",
                    Multiselect = false
                };
                if (this.WindowPresentationService.ShowBrowsing(info) && null != info.Ids)
                {
                    // Only the first id is used, and its string form must parse as a Guid.
                    var returnValue = (info.Ids.Length != 0) ? new Guid(info.Ids[0].ToString()) : Guid.Empty;
                    Tracer.SetMethodReturnValue(trace, returnValue);
                    return returnValue;
                }
                else
                {
                    Tracer.SetMethodReturnValue(trace, Guid.Empty);
                    return Guid.Empty;
                }
            }
        }

        /// <summary>
        /// Returns the assignment choices for a case file. A placeholder entry with no number and
        /// an empty name always comes first, followed by the current assignments ReadLawFile
        /// attached. An empty or unknown Guid yields the placeholder alone.
        /// </summary>
        public IList<IComfortAssignment> GetComfortAssignmentsForLawfile(Guid lawFileIdentifier)
        {
            using (IMethodTrace trace = Tracer.TraceMethod(arguments: lawFileIdentifier))
            {
                var returnValue = new List<IComfortAssignment>
                {
                    new ComfortAssignment
                    {
                        Dummy = 0,
                        Number = null,
                        Name = string.Empty
                    }
                };

                var law_file = this.ReadLawFile(lawFileIdentifier);
                if (null != law_file)
                {
                    // AddRange copies the cached file's entries into this new list, so changing
                    // the returned list leaves the cache alone, though the assignment objects are
                    // shared.
                    returnValue.AddRange(law_file.LawFileAssignments);
                }
                Tracer.SetMethodReturnValue(trace, returnValue);
                return returnValue;
            }
        }

        /// <summary>
        /// Maps a case file's clerk number to an employee number as text. Null, zero or negative
        /// input, or no matching employee, gives an empty string.
        /// </summary>
        public string GetEmployeeNumberForClerk(int? clerkNumber)
        {
            using (IMethodTrace trace = Tracer.TraceMethod(arguments: clerkNumber))
            {
                if (clerkNumber.GetValueOrDefault() > 0)
                {
                    // The clerk number is first resolved to a user Guid; if that finds nothing,
                    // the employee is looked up by the number itself. For example, 17 is tried as
                    // ReadClerk("17") and then as FindEmployee(17u).
                    var employeeGuid = this.ReadClerk(clerkNumber.GetValueOrDefault().ToString(System.Globalization.CultureInfo.InvariantCulture));
                    var employee = (Guid.Empty != employeeGuid) ? this.EmployeeDataAccess.FindEmployee(employeeGuid) : this.EmployeeDataAccess.FindEmployee((uint)clerkNumber);

                    if (null != employee)
                    {
                        // An employee whose Number is null yields "0", not an empty string.
                        var returnValue = (employee.Number).GetValueOrDefault().ToString(System.Globalization.CultureInfo.InvariantCulture);
                        Tracer.SetMethodReturnValue(trace, returnValue);
                        return returnValue;
                    }
                }
                Tracer.SetMethodReturnValue(trace, string.Empty);
                return string.Empty;
            }
        }

        /// <summary>
        /// Resolves a clerk number to the Guid in the ID element of the matching Benutzer record
        /// read through the master-data contract. Empty input or no match gives Guid.Empty.
        /// </summary>
        private Guid ReadClerk(string clerkNumber)
        {
            using (IMethodTrace trace = Tracer.TraceMethod(arguments: clerkNumber))
            {
                using (TraceScope scope = new TraceScope(CommonComponent.DataModule.ReadPhantasy, "ReadClerk"))
                {
                    if (String.IsNullOrEmpty(clerkNumber))
                    {
                        scope.Done();
                        Tracer.SetMethodReturnValue(trace, Guid.Empty);
                        return Guid.Empty;
                    }

                    Guid returnValue = Guid.Empty;
                    string filterExpression = string.Format(PhantasyDataAccess.SACHBEARBEITER_NUMMER_FORMAT, clerkNumber);
                    Request request = this._requestHelper.CreateDataObjectCollectionAccessReadRequest(ELEMENT_BENUTZER, DATA_CONTRACT_PHANTASY_MASTERDATA, DATA_ENVIRONMENT_DEFAULT, filterExpression);
                    using (Response response = this._requestHandler.Execute(request))
                    {
                        if (response.HasData)
                        {
                            using (XmlReader reader = response.CreateReader())
                            {
                                reader.Read();
                                while (reader.NodeType != XmlNodeType.None && reader.ReadState == ReadState.Interactive)
                                {
                                    // Each Benutzer element is read child by child; only ID is
                                    // used, and any other child is skipped whole.
                                    if (reader.Name == ELEMENT_BENUTZER)
                                    {
                                        reader.ReadStartElement();
                                        reader.MoveToContent();
                                        while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None)
                                        {
                                            if (XmlNodeType.Element == reader.NodeType)
                                            {
                                                string tagName = reader.LocalName;
                                                if (tagName == "ID")
                                                {
                                                    // The ID text must be Guid-formatted; when several
                                                    // Benutzer records come back, the last one's ID is
                                                    // returned.
                                                    returnValue = new Guid(reader.ReadElementContentAsString());
                                                }
                                                else
                                                {
                                                    reader.Skip();
                                                }
                                            }

                                            reader.MoveToContent();
                                        }
                                        reader.ReadEndElement();
                                    }
                                    else
                                    {
                                        reader.Read();
                                    }
                                }
                            }
                        }
                    }

                    scope.Done();
                    Tracer.SetMethodReturnValue(trace, returnValue);
                    return returnValue;
                }
            }
        }

        /// <summary>
        /// Builds a list entry from the ID, RegisterNr, Kurzrubrum and SB attributes of the current
        /// Akte element without reading its content. It leaves the reader on the last attribute
        /// read, from which callers Skip or Close.
        /// </summary>
        private static BrowseLawfile ReadXmlBrowseLawfile(XmlReader reader)
        {
            using (IMethodTrace trace = Tracer.TraceMethod(arguments: reader))
            {
                BrowseLawfile lawfile = new BrowseLawfile();

                reader.MoveToAttribute("ID");
                // The ID is lower-cased, the opposite case from the filter ReadSingleLawfile
                // sends.
                lawfile.ID = reader.ReadContentAsString().ToLower();

                reader.MoveToAttribute("RegisterNr");
                lawfile.RegisterNummer = reader.ReadContentAsString();

                reader.MoveToAttribute("Kurzrubrum");
                lawfile.Kurzrubrum = reader.ReadContentAsString();

                reader.MoveToAttribute("SB");
                lawfile.Sachbearbeiter = reader.ReadContentAsString();

                Tracer.SetMethodReturnValue(trace, lawfile);
                return lawfile;
            }
        }

        /// <summary>
        /// Reads one assignment record from the current element's children and consumes it through
        /// its end tag, skipping unknown children. Absent children leave their properties as the
        /// initializer left them.
        /// </summary>
        private static LawfileAssignment ReadLawFileAssignmentXml(XmlReader reader)
        {
            using (IMethodTrace trace = Tracer.TraceMethod(arguments: reader))
            {
                // Every record read here carries Dummy 1; the placeholder built in
                // GetComfortAssignmentsForLawfile carries 0.
                LawfileAssignment result = new LawfileAssignment
                {
                    Dummy = 1
                };

                // For an empty element, only Dummy is set and the reader does not move;
                // ReadLawFile calls this only for non-empty elements.
                if (!reader.IsEmptyElement)
                {
                    reader.ReadStartElement();
                    reader.MoveToContent();

                    while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None)
                    {
                        if (XmlNodeType.Element == reader.NodeType)
                        {
                            switch (reader.LocalName)
                            {
                                case "Akte_Nr":
                                    result.LawfileNumber = reader.ReadElementContentAsString();
                                    break;
                                case "Akte_SO":
                                    result.LawfileLocation = reader.ReadElementContentAsInt();
                                    break;
                                case "AuftragNr":
                                    result.Number = reader.ReadElementContentAsInt();
                                    break;
                                case "AuftBezeichnung":
                                    result.Name = reader.ReadElementContentAsString();
                                    break;
                                case "AuftragJahr":
                                    // Read as int and narrowed to short.
                                    result.YearOfAssignment = (short)reader.ReadElementContentAsInt();
                                    break;
                                case "Aktuell":
                                    // Parsed as xs:boolean, so true, false, 1 and 0 are accepted.
                                    result.IsCurrent = reader.ReadElementContentAsBoolean();
                                    break;
                                default:
                                    reader.Skip();
                                    break;
                            }
                        }

                        reader.MoveToContent();
                    }

                    reader.ReadEndElement();
                }

                Tracer.SetMethodReturnValue(trace, result);
                return result;
            }
        }

        /// <summary>
        /// Reads a full case file from the child elements of the current Akte element, which must
        /// be a non-empty start tag. It consumes the element through its end tag and skips unknown
        /// children. Missing children keep their defaults; for example, with no AblageNr it stays 0
        /// and the file is not discarded.
        /// </summary>
        private static Lawfile ReadXmlLawfile(XmlReader reader)
        {
            using (IMethodTrace trace = Tracer.TraceMethod(arguments: reader))
            {
                Lawfile lawfile = new Lawfile();

                reader.ReadStartElement();
                reader.MoveToContent();

                while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None)
                {
                    if (XmlNodeType.Element == reader.NodeType)
                    {
                        switch (reader.LocalName)
                        {
                            case "ID":
                                lawfile.Id = reader.ReadElementString();
                                break;
                            case "RegisterNr":
                                lawfile.RegisterNumber = reader.ReadElementString();
                                break;
                            case "Rubrum":
                                lawfile.Rubrum = reader.ReadElementString();
                                break;
                            case "ProjektNr":
                                lawfile.ProjectNumber = reader.ReadElementString();
                                break;
                            case "StandortO":
                                lawfile.LocationNumber = reader.ReadElementContentAsInt();
                                break;
                            case "SachbearbeiterNr":
                                // ClerkNumber stays null only when this element is missing; a
                                // present element always gives a number.
                                lawfile.ClerkNumber = reader.ReadElementContentAsInt();
                                break;
                            case "AblageNr":
                                lawfile.AblageNr = reader.ReadElementContentAsInt();
                                break;
                            case "Reaktiviert":
                                lawfile.Reaktiviert = reader.ReadElementContentAsInt();
                                break;
                            case "BWMandant_GUID":
                                // The text of BWMandant_GUID must be Guid-formatted; without the
                                // element, BusinessTaxClientId stays Guid.Empty.
                                lawfile.BusinessTaxClientId = new Guid(reader.ReadElementContentAsString());
                                break;
                            default:
                                reader.Skip();
                                break;
                        }
                    }

                    reader.MoveToContent();
                }

                reader.ReadEndElement();
                Tracer.SetMethodReturnValue(trace, lawfile);
                return lawfile;
            }
        }
    }
}
