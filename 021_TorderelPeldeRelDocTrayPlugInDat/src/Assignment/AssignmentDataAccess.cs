/*
 * Reads engagement records from a service bus and maps them into assignment objects. Every lookup
 * builds a DocTrayAssignmentDataRequestStepOperation that carries a data-info request with
 * key/value parameters. It runs that request through the lazily obtained crosscut service and maps
 * each Order in the reply onto a ComfortAssignment or a LawfileAssignment. The request is sent
 * only when one of the installed-environment flags is set; otherwise callers get a placeholder or
 * an empty result. The lookups form a chain: the per-client list feeds the single-assignment
 * lookup, which feeds the responsibility list, which feeds the employee lookup, so each call along
 * that chain makes one full service request. Each method runs inside a method trace and a trace
 * scope, and the scope is marked done before the method returns.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceBus.Contracts;
using Torderel.Framework.WorkItemModel;
using CommonComponent = Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent;
using Torderel.Framework.ServiceBus.Crosscut;
using Torderel.Framework.ServiceModel;
using Torderel.PeldeRel.DocTrayPlugIn.Data;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Assignment
{
  /// <summary>
  /// Registered under IAssignmentDataAccess. The two service fields below start null and are filled
  /// on first use by the properties, so the class keeps no other state between calls.
  /// </summary>
  [Service(typeof(IAssignmentDataAccess))]
  public sealed class AssignmentDataAccess : IAssignmentDataAccess
  {
    /// <summary>
    /// Always the root work item, set by the constructor. Both service lookups go through it.
    /// </summary>
    private readonly WorkItem workItem;
    private IInstalledEnvironment installedEnvironment;
    private ICrosscutService crosscutService;

    internal IInstalledEnvironment InstalledEnvironment
    {
      get
      {
        using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this, null))
        {
          // Fetched from the environment manager on the first read and cached in the field, so
          // every later read returns the same object without asking the manager again.
          IInstalledEnvironment result = this.installedEnvironment ?? (this.installedEnvironment = this.workItem.Services.Get<IInstalledEnvironmentManager>().GetInstalledEnvironment());
          Tracer.SetMethodReturnValue(methodTrace, result);
          return result;
        }
      }
    }

    internal ICrosscutService CrosscutService
    {
      get
      {
        using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this, null))
        {
          // When no work item is held, nothing is loaded and the current field value, which may be
          // null, is returned.
          if (this.crosscutService == null && this.workItem != null)
          {
            IPlugInManager plugInManager = this.workItem.RootWorkItem.Services.Get<IPlugInManager>();
            // The service is looked up only after the two plug-ins are loaded by name and
            // activated. Once found, it is cached, so this block runs once. If the lookup returns
            // null, the whole block runs again on the next read.
            plugInManager.LoadPlugIn("Torderel.Framework.AppLauncher.Utilities");
            plugInManager.LoadPlugIn("Torderel.Zora.ServiceBus.Business");
            plugInManager.ActivatePlugIns();
            this.crosscutService = this.workItem.RootWorkItem.Services.Get<ICrosscutService>();
          }
          Tracer.SetMethodReturnValue(methodTrace, this.crosscutService);
          return this.crosscutService;
        }
      }
    }

    /// <summary>
    /// Stores the root of the given work item rather than the item itself, so every service is
    /// resolved at root level.
    /// </summary>
    public AssignmentDataAccess([ServiceDependency] WorkItem workItem)
    {
      using (Tracer.TraceMethod(Level.Info, "PeldeRel.Dokumentekorb.Assignment.AssignmentDataAccess.ctor", this, workItem))
        this.workItem = workItem.RootWorkItem;
    }

    public ILawfileAssignment GetComfortAssignmentForLawFile(ILawfileAssignment xmlLawfileAssignment)
    {
      using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, (object) this, xmlLawfileAssignment))
      {
        using (TraceScope traceScope = new TraceScope(CommonComponent.DataModule.ReadAssignment, "GetComfortAssignmentForLawFile", new int[0]))
        {
          // Placeholder with Dummy 0, no number and an empty name. It is returned unchanged when
          // both environment flags are off or when the reply is not exactly one Order.
          ILawfileAssignment comfortAssignment = (ILawfileAssignment) new LawfileAssignment()
          {
            Dummy = 0,
            Number = new int?(),
            Name = string.Empty
          };
          // No request is built unless one of the two environment flags is set.
          if (this.InstalledEnvironment.IsEOComfort || this.InstalledEnvironment.IsEOComfortPro)
          {
            DocTrayAssignmentDataRequestStepOperation operation = new DocTrayAssignmentDataRequestStepOperation();
            operation.ZoraDataInfo = new ZoraDataInfo();
            operation.ZoraDataInfo.DataInfoType = DataInfoType.DmsDokumentenkorbAuftragsdaten;
            // The input is read through IComfortAssignment for its number and year of assignment,
            // which are sent under the keys "Auftrag" and "Anlagejahr".
            operation.ZoraDataInfo.CustomParameters = (IList<ZoraDataInfoCustomParameter>) new List<ZoraDataInfoCustomParameter>()
            {
              new ZoraDataInfoCustomParameter()
              {
                Key = "Auftrag",
                Value = Convert.ToString(((IComfortAssignment) xmlLawfileAssignment).Number)
              },
              new ZoraDataInfoCustomParameter()
              {
                Key = "Anlagejahr",
                Value = Convert.ToString(((IComfortAssignment) xmlLawfileAssignment).YearOfAssignment)
              }
            };
            OperationResult operationResult = this.CrosscutService.Execute((Operation) operation);
            // Only a reply of exactly one result whose type is Order is accepted; zero results or
            // several results leave the placeholder in place. Internal maps to "V", otherwise "M".
            // Both years go through Convert.ToInt16, which throws OverflowException outside the
            // short range. The law-file location, number and current flag are taken over from the
            // input.
            if (operationResult != null && operationResult.Results != null && operationResult.Results.Count == 1 && operationResult.Results[0].ResultType == ResultType.Order)
              comfortAssignment = operationResult.Results.Cast<Order>().Select<Order, LawfileAssignment>((Func<Order, LawfileAssignment>) (order => new LawfileAssignment()
              {
                Dummy = 2,
                Number = new int?(order.OrderNumber),
                Name = order.OrderName,
                YearOfAssignment = new short?(Convert.ToInt16(order.OrderYear)),
                YearOfAssessment = new short?(Convert.ToInt16(order.AssessmentYear)),
                ClientNumber = Convert.ToUInt64(order.ClientNumber),
                AssignmentType = order.Internal ? "V" : "M",
                OrderType = order.OrderType,
                ResponsibleEmployee1Number = order.Employee1Number,
                ResponsibleEmployee1Name = order.Employee1Name,
                ResponsibleEmployee2Number = order.Employee2Number,
                ResponsibleEmployee2Name = order.Employee2Name,
                PartnerNumber = order.PartnerNumber,
                PartnerName = order.PartnerName,
                LawfileLocation = xmlLawfileAssignment.LawfileLocation,
                LawfileNumber = xmlLawfileAssignment.LawfileNumber,
                IsCurrent = xmlLawfileAssignment.IsCurrent
              })).FirstOrDefault<LawfileAssignment>();
          }
          traceScope.Done();
          Tracer.SetMethodReturnValue(methodTrace, (object) comfortAssignment);
          return comfortAssignment;
        }
      }
    }

    public IList<IComfortAssignment> GetComfortAssignmentsForClient(string clientNumber, short? yearOfAssessment)
    {
      using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, (object) this, clientNumber, yearOfAssessment))
      {
        using (TraceScope traceScope = new TraceScope(CommonComponent.DataModule.ReadAssignment, "GetComfortAssignmentsForClient", new int[0]))
        {
          // The list always begins with the same kind of placeholder (Dummy 0, no number). Callers
          // therefore receive at least one element even without a reply, and real assignments
          // start at index 1.
          List<IComfortAssignment> comfortAssignmentList = new List<IComfortAssignment>()
          {
            (IComfortAssignment) new ComfortAssignment()
            {
              Dummy = 0,
              Number = new int?(),
              Name = string.Empty
            }
          };
          // As in the law-file lookup, the service is called only when one of the environment
          // flags is set.
          if (this.InstalledEnvironment.IsEOComfort || this.InstalledEnvironment.IsEOComfortPro)
          {
            DocTrayAssignmentDataRequestStepOperation operation = new DocTrayAssignmentDataRequestStepOperation();
            operation.ZoraDataInfo = new ZoraDataInfo();
            operation.ZoraDataInfo.DataInfoType = DataInfoType.DmsDokumentenkorbAuftragsdaten;
            operation.ZoraDataInfo.CustomParameters = (IList<ZoraDataInfoCustomParameter>) new List<ZoraDataInfoCustomParameter>()
            {
              new ZoraDataInfoCustomParameter()
              {
                // The client number is sent as given; this method does not check it for null or
                // empty.
                Key = "Zentr. Mandant",
                Value = clientNumber
              }
            };
            // The assessment year is added only when one is given, formatted with the invariant
            // culture so the text does not depend on the user's culture. Without it, no year
            // parameter is sent.
            if (yearOfAssessment.HasValue)
              operation.ZoraDataInfo.CustomParameters.Add(new ZoraDataInfoCustomParameter()
              {
                Key = "Veranlagungsjahr",
                Value = yearOfAssessment.Value.ToString((IFormatProvider) CultureInfo.InvariantCulture)
              });
            OperationResult operationResult = this.CrosscutService.Execute((Operation) operation);
            // A null reply or null Results leaves only the placeholder. Any non-empty reply whose
            // first result is an Order is read as a list of orders. Each order is appended after
            // the placeholder, using the same field mapping as the law-file lookup without the
            // law-file fields.
            if (operationResult != null && operationResult.Results != null && (operationResult.Results.Count > 0 && operationResult.Results[0].ResultType == ResultType.Order))
              comfortAssignmentList.AddRange(operationResult.Results.Cast<Order>().Select<Order, ComfortAssignment>((Func<Order, ComfortAssignment>) (order => new ComfortAssignment()
              {
                Dummy = 2,
                Number = new int?(order.OrderNumber),
                Name = order.OrderName,
                YearOfAssignment = new short?(Convert.ToInt16(order.OrderYear)),
                YearOfAssessment = new short?(Convert.ToInt16(order.AssessmentYear)),
                ClientNumber = Convert.ToUInt64(order.ClientNumber),
                AssignmentType = order.Internal ? "V" : "M",
                OrderType = order.OrderType,
                ResponsibleEmployee1Number = order.Employee1Number,
                ResponsibleEmployee1Name = order.Employee1Name,
                ResponsibleEmployee2Number = order.Employee2Number,
                ResponsibleEmployee2Name = order.Employee2Name,
                PartnerNumber = order.PartnerNumber,
                PartnerName = order.PartnerName
              })));
          }
          traceScope.Done();
          Tracer.SetMethodReturnValue(methodTrace, (object) comfortAssignmentList);
          return (IList<IComfortAssignment>) comfortAssignmentList;
        }
      }
    }

    public IList<IComfortAssignment> GetCompanyAssignments(string companyId)
    {
      using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, (object) this, companyId))
      {
        using (TraceScope traceScope = new TraceScope(CommonComponent.DataModule.ReadAssignment, "GetCompanyAssignments", new int[0]))
        {
          // Unlike the client lookup, this list gets no placeholder entry.
          List<IComfortAssignment> comfortAssignmentList = new List<IComfortAssignment>();
          // A null or empty company id returns the empty list at once, with no service call and no
          // recorded return value.
          if (string.IsNullOrEmpty(companyId))
          {
            traceScope.Done();
            return (IList<IComfortAssignment>) comfortAssignmentList;
          }
          if (this.InstalledEnvironment.IsEOComfort || this.InstalledEnvironment.IsEOComfortPro)
          {
            DocTrayAssignmentDataRequestStepOperation operation = new DocTrayAssignmentDataRequestStepOperation();
            operation.ZoraDataInfo = new ZoraDataInfo();
            operation.ZoraDataInfo.DataInfoType = DataInfoType.DmsDokumentenkorbAuftragsdaten;
            operation.ZoraDataInfo.CustomParameters = (IList<ZoraDataInfoCustomParameter>) new List<ZoraDataInfoCustomParameter>()
            {
              new ZoraDataInfoCustomParameter()
              {
                // Sends the company id together with the "Interner Auftrag" parameter set to "1".
                Key = "Unternehmen",
                Value = companyId
              },
              new ZoraDataInfoCustomParameter()
              {
                Key = "Interner Auftrag",
                Value = "1"
              }
            };
            OperationResult operationResult = this.CrosscutService.Execute((Operation) operation);
            // Only orders whose ClientNumber is 0 are kept, so orders tied to a client are
            // dropped. For example, a reply with client numbers 0, 12 and 0 yields two
            // assignments.
            if (operationResult != null && operationResult.Results != null && (operationResult.Results.Count > 0 && operationResult.Results[0].ResultType == ResultType.Order))
              comfortAssignmentList.AddRange(operationResult.Results.Cast<Order>().Where<Order>((Func<Order, bool>) (order => order.ClientNumber == 0)).Select<Order, ComfortAssignment>((Func<Order, ComfortAssignment>) (order => new ComfortAssignment()
              {
                Dummy = 2,
                Number = new int?(order.OrderNumber),
                Name = order.OrderName,
                YearOfAssignment = new short?(Convert.ToInt16(order.OrderYear)),
                YearOfAssessment = new short?(Convert.ToInt16(order.AssessmentYear)),
                ClientNumber = Convert.ToUInt64(order.ClientNumber),
                AssignmentType = order.Internal ? "V" : "M",
                OrderType = order.OrderType,
                ResponsibleEmployee1Number = order.Employee1Number,
                ResponsibleEmployee1Name = order.Employee1Name,
                ResponsibleEmployee2Number = order.Employee2Number,
                ResponsibleEmployee2Name = order.Employee2Name,
                PartnerNumber = order.PartnerNumber,
                PartnerName = order.PartnerName
              })));
          }
          traceScope.Done();
          Tracer.SetMethodReturnValue(methodTrace, (object) comfortAssignmentList);
          return (IList<IComfortAssignment>) comfortAssignmentList;
        }
      }
    }

    public IComfortAssignment GetComfortAssignmentForClient(string clientNumber, short? yearOfAssessment, string comfortAssignmentNumber)
    {
      using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, (object) this, clientNumber, yearOfAssessment, comfortAssignmentNumber))
      {
        using (TraceScope traceScope = new TraceScope(CommonComponent.DataModule.ReadAssignment, "GetComfortAssignmentForClient", new int[0]))
        {
          // Reuses the per-client list and picks the first entry whose number, formatted with the
          // invariant culture, equals the given text. GetValueOrDefault turns the placeholder's
          // missing number into "0", so an argument of "0" matches the placeholder. No padding is
          // applied, so 42 matches "42" but not "000042". Returns null when nothing matches.
          IComfortAssignment comfortAssignment = this.GetComfortAssignmentsForClient(clientNumber, yearOfAssessment).FirstOrDefault<IComfortAssignment>((Func<IComfortAssignment, bool>) (kisAssignment =>
          {
            int? number = kisAssignment.Number;
            return number.GetValueOrDefault().ToString((IFormatProvider) CultureInfo.InvariantCulture) == comfortAssignmentNumber;
          }));
          traceScope.Done();
          Tracer.SetMethodReturnValue(methodTrace, (object) comfortAssignment);
          return comfortAssignment;
        }
      }
    }

    public IList<IResponsibility> GetComfortResponsibilities(string clientNumber, string comfortAssignmentNumber)
    {
      using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, (object) this, clientNumber, comfortAssignmentNumber))
      {
        using (TraceScope traceScope = new TraceScope(CommonComponent.DataModule.ReadAssignment, "GetComfortResponsibilities", new int[0]))
        {
          IList<IResponsibility> responsibilityList = (IList<IResponsibility>) new List<IResponsibility>();
          // No assessment year is passed, so the year parameter is left out of the request. A null
          // result leaves the list empty.
          IComfortAssignment forClient = this.GetComfortAssignmentForClient(clientNumber, new short?(), comfortAssignmentNumber);
          if (forClient != null)
          {
            // Entries are added in the fixed order AV1, AV2, PAA, MVA, each only when its employee
            // number is above zero. A matched placeholder, whose numbers are all 0, therefore
            // yields an empty list.
            if (forClient.ResponsibleEmployee1Number > 0)
            {
              responsibilityList.Add((IResponsibility) new ComfortAssignmentResponsibility()
              {
                Type = "AV1",
                Name = "Auftragsverantwortlicher 1",
                EmployeeNumber = forClient.ResponsibleEmployee1Number,
                EmployeeName = forClient.ResponsibleEmployee1Name
              });
            }
            if (forClient.ResponsibleEmployee2Number > 0)
            {
              responsibilityList.Add((IResponsibility) new ComfortAssignmentResponsibility()
              {
                Type = "AV2",
                Name = "Auftragsverantwortlicher 2",
                EmployeeNumber = forClient.ResponsibleEmployee2Number,
                EmployeeName = forClient.ResponsibleEmployee2Name
              });
            }
            if (forClient.PartnerNumber > 0)
            {
              responsibilityList.Add((IResponsibility) new ComfortAssignmentResponsibility()
              {
                Type = "PAA",
                Name = "Auftragspartner",
                EmployeeNumber = forClient.PartnerNumber,
                EmployeeName = forClient.PartnerName
              });
            }
            if (forClient.MandateResponsibleNumber > 0)
            {
              responsibilityList.Add((IResponsibility) new ComfortAssignmentResponsibility()
              {
                Type = "MVA",
                Name = "Mandatsverantwortlicher Auftrag",
                EmployeeNumber = forClient.MandateResponsibleNumber,
                EmployeeName = forClient.MandateResponsibleName
              });
            }
          }
          traceScope.Done();
          Tracer.SetMethodReturnValue(methodTrace, (object) responsibilityList);
          return responsibilityList;
        }
      }
    }

    public string GetEmployeeForComfortResponsibility(string clientNumber, string comfortAssignmentNumber, string responsibility)
    {
      using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, (object) this, clientNumber, comfortAssignmentNumber, responsibility))
      {
        using (TraceScope traceScope = new TraceScope(CommonComponent.DataModule.ReadAssignment, "GetEmployeeForComfortResponsibility", new int[0]))
        {
          // Compares the code exactly and case-sensitively with Type, for example "AV2"; the first
          // match wins. Each call runs the whole lookup chain, including one service request.
          IResponsibility responsibility1 = this.GetComfortResponsibilities(clientNumber, comfortAssignmentNumber).FirstOrDefault<IResponsibility>((Func<IResponsibility, bool>) (r => r.Type == responsibility));
          // Returns the employee number as invariant text, so 117 becomes "117". Returns an empty
          // string when the role is absent or the assignment was not found.
          string str = responsibility1 != null ? responsibility1.EmployeeNumber.ToString((IFormatProvider) CultureInfo.InvariantCulture) : string.Empty;
          traceScope.Done();
          Tracer.SetMethodReturnValue(methodTrace, (object) str);
          return str;
        }
      }
    }
  }
}
