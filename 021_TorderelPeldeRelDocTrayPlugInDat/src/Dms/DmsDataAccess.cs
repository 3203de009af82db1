using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Xml.Serialization;
using PeldeRel.Dokumentekorb.Public;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.MicroParts.ItemSelector;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Windows.Forms;
using DataAccess = Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.DmsDbTableAdapters;
using Torderel.Sdd.Data.ClientInterfaces;
using INamespace = Torderel.PeldeRel.DocTrayPlugIn.Data.Namespace;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    /// <summary>
    /// Die Klasse für den Zugriff auf die Dms. Hierzu werden die Funktionen des Datenzugriffsdienstes aufgerufen.
    /// </summary>
    /// <since>0.1.100</since>
    /// <date>07.04.2008</date>
    [Torderel.Framework.PlugInModel.Service(typeof(IDmsDataAccess))]
    public class DmsDataAccess : IDmsDataAccess
    {
        #region Fields
        /// <summary>
        /// Der Filter für Aktenzeichen.
        /// </summary>
        private const string FILTER_EXPRESSION_AKTENZEICHEN_BY_ID =
            @"
                <FilterExpression>  
                    <ComparisonExpression operator=""Equals"">
                        <LeftOperand>
                          <Field name=""@ReferenceNumber""/>
                        </LeftOperand>
                        <RightOperand>
                          <Literal type=""String"" value=""{0}""/>
                        </RightOperand>
                    </ComparisonExpression>                   
                </FilterExpression>";

        /// <summary>
        /// Der Filter für aktive Aktenzeichen.
        /// </summary>
        private const string FILTER_EXPRESSION_AKTENZEICHEN_AKTIV =
            @"
                <FilterExpression>  
                    <ComparisonExpression operator=""Equals"">
                        <LeftOperand>
                          <Field name=""@CompletedKz""/>
                        </LeftOperand>
                        <RightOperand>
                          <Literal type=""String"" value=""0""/>
                        </RightOperand>
                    </ComparisonExpression>                   
                </FilterExpression>";

        /// <summary>
        /// Der Filter für Aufträge.
        /// </summary>
        private const string FILTER_EXPRESSION_AUFTRAG =
            @"
                <FilterExpression>  
                    <ComparisonExpression operator=""Equals"">
                        <LeftOperand>
                          <Field name=""@Mandant""/>
                        </LeftOperand>
                        <RightOperand>
                          <Literal type=""String"" value=""{0}""/>
                        </RightOperand>
                    </ComparisonExpression>                   
                </FilterExpression>";

        /// <summary>
        /// Der Filter für Vorgänge.
        /// </summary>
        private const string FILTER_EXPRESSION_VORGANG =
            @"
                <FilterExpression>  
                    <ComparisonExpression operator=""Equals"">
                        <LeftOperand>
                          <Field name=""@MandantNr""/>
                        </LeftOperand>
                        <RightOperand>
                          <Literal type=""String"" value=""{0}""/>
                        </RightOperand>
                    </ComparisonExpression>                   
                </FilterExpression>";

        /// <summary>
        /// Der Filter für Projekte.
        /// </summary>
        private const string FILTER_EXPRESSION_PROJEKT =
            @"
                <FilterExpression>  
                    <ComparisonExpression operator=""Equals"">
                        <LeftOperand>
                          <Field name=""@MandantNr""/>
                        </LeftOperand>
                        <RightOperand>
                          <Literal type=""String"" value=""{0}""/>
                        </RightOperand>
                    </ComparisonExpression>                   
                </FilterExpression>";

        /// <summary>
        /// Der Filter für Auftragsakten.
        /// </summary>
        private const string FILTER_EXPRESSION_AUFTRAGSAKTE =
            @"
                <FilterExpression>  
                    <ComparisonExpression operator=""Equals"">
                        <LeftOperand>
                          <Field name=""@MandantNr""/>
                        </LeftOperand>
                        <RightOperand>
                          <Literal type=""String"" value=""{0}""/>
                        </RightOperand>
                    </ComparisonExpression>                   
                </FilterExpression>";

        /// <summary>
        /// Der Filter für Arbeitnehmer.
        /// </summary>
        private const string FILTER_EXPRESSION_ARBEITNEHMER =
            @"
                <FilterExpression>  
                    <ComparisonExpression operator=""Equals"">
                        <LeftOperand>
                          <Field name=""@MandantGuid""/>
                        </LeftOperand>
                        <RightOperand>
                          <Literal type=""String"" value=""{0}""/>
                        </RightOperand>
                    </ComparisonExpression>                   
                </FilterExpression>";


        /// <summary>
        /// Der Filter für Mitarbeiter nach MandantId.
        /// </summary>
        private const string FILTER_EXPRESSION_ARBEITNEHMER_BYMANDANTID =
            @"
                <FilterExpression>  
                    <ComparisonExpression operator=""Equals"">
                        <LeftOperand>
                          <Field name=""@MandantId""/>
                        </LeftOperand>
                        <RightOperand>
                          <Literal type=""String"" value=""{0}""/>
                        </RightOperand>
                    </ComparisonExpression>                   
                </FilterExpression>";

        /// <summary>
        /// Der Filter für den Mandant.
        /// </summary>
        private const string FILTER_EXPRESSION_MANDANT =
            @"
                <FilterExpression>  
                    <ComparisonExpression operator=""Equals"">
                        <LeftOperand>
                          <Field name=""@Number""/>
                        </LeftOperand>
                        <RightOperand>
                          <Literal type=""String"" value=""{0}""/>
                        </RightOperand>
                    </ComparisonExpression>                   
                </FilterExpression>";

        /// <summary>
        /// Der Filter für Geschäftspartner nach Nummer.
        /// </summary>
        private const string FILTER_EXPRESSION_BUSINESSPARTNER_BY_NUMBER =
            @"
                <FilterExpression>  
                    <ComparisonExpression operator=""Equals"">
                        <LeftOperand>
                          <Field name=""@MandantNr""/>
                        </LeftOperand>
                        <RightOperand>
                          <Literal type=""String"" value=""{0}""/>
                        </RightOperand>
                    </ComparisonExpression>                   
                </FilterExpression>";

        /// <summary>
        /// Der Filter für Geschäftspartner nach Mandant und Satzart.
        /// </summary>
        private const string FILTER_EXPRESSION_BUSINESSPARTNER_BY_NUMBER_AND_TYPE =
            @"
                <FilterExpression>
                    <BooleanExpression operator=""AND"">
                       <ComparisonExpression operator=""Equals"">
                        <LeftOperand>
                          <Field name=""@MandantNr""/>
                        </LeftOperand>
                        <RightOperand>
                          <Literal type=""String"" value=""{0}""/>
                        </RightOperand>
                    </ComparisonExpression>  
                        <ComparisonExpression operator=""Equals"">
                            <LeftOperand>
                                <Field name=""@Satzart""/>
                            </LeftOperand>
                            <RightOperand>
                                <Literal type=""String"" value=""{1}""/>
                            </RightOperand>
                        </ComparisonExpression>
                    </BooleanExpression>  
                </FilterExpression>";

        /// <summary>
        /// Der Filter für Geschäftspartner nach Mandant und Geschäftspartnernummer.
        /// </summary>
        private const string FILTER_EXPRESSION_BUSINESSPARTNER_BY_COMPANYNUMBER_AND_BUSINESSPARTNERNUMBER =
            @"
               <FilterExpression>
                    <BooleanExpression operator=""AND"">
                       <ComparisonExpression operator=""Equals"">
                        <LeftOperand>
                          <Field name=""@MandantNr""/>
                        </LeftOperand>
                        <RightOperand>
                          <Literal type=""String"" value=""{0}""/>
                        </RightOperand>
                    </ComparisonExpression>  
                        <ComparisonExpression operator=""Equals"">
                            <LeftOperand>
                                <Field name=""@Number""/>
                            </LeftOperand>
                            <RightOperand>
                                <Literal type=""String"" value=""{1}""/>
                            </RightOperand>
                        </ComparisonExpression>
                    </BooleanExpression>  
                </FilterExpression>";

        /// <summary>
        /// Der Filter für Sachkonten.
        /// </summary>
        private const string FILTER_EXPRESSION_SACHKONTO =
            @"
                <FilterExpression>  
                    <ComparisonExpression operator=""Equals"">
                        <LeftOperand>
                          <Field name=""@MandantNr""/>
                        </LeftOperand>
                        <RightOperand>
                          <Literal type=""String"" value=""{0}""/>
                        </RightOperand>
                    </ComparisonExpression>                   
                </FilterExpression>";

        /// <summary>
        /// Der Filter für Artikel.
        /// </summary>
        private const string FILTER_EXPRESSION_ARTIKEL =
            @"
                <FilterExpression>  
                    <ComparisonExpression operator=""Equals"">
                        <LeftOperand>
                          <Field name=""@MandantNr""/>
                        </LeftOperand>
                        <RightOperand>
                          <Literal type=""String"" value=""{0}""/>
                        </RightOperand>
                    </ComparisonExpression>                   
                </FilterExpression>";

        /// <summary>
        /// Der Filter für Kostenstellen / Kostenträger.
        /// </summary>
        private const string FILTER_EXPRESSION_KOST =
            @"
                <FilterExpression>  
                    <ComparisonExpression operator=""Equals"">
                        <LeftOperand>
                          <Field name=""@MandantNr""/>
                        </LeftOperand>
                        <RightOperand>
                          <Literal type=""String"" value=""{0}""/>
                        </RightOperand>
                    </ComparisonExpression>                   
                </FilterExpression>";

        /// <summary>
        /// Der Konstische wert des Datenvertrages fuer die Dms Datendienste.
        /// </summary>
        private const string DATA_CONTRACT_DMS = "PeldeRel.Contract.1.0";

        /// <summary>
        /// Der Konstanzische wert eines Dokumentsstata.
        /// </summary>
        private const string DMS_DOKUMENTSTATUS_ELEMENT = "DokuStatus";

        /// <summary>
        /// Der Konstanzische wert eines BO Dokumentsstata.
        /// </summary>
        private const string DMS_BO_DOKUMENTSTATUS_ELEMENT = "BoDokuStatus";

        /// <summary>
        /// Der Konstische wert eines Bereichs.
        /// </summary>
        private const string DMS_BEREICH_ELEMENT = "Bereich";

        /// <summary>
        /// Der Konstische wert eines Ordners.
        /// </summary>
        private const string DMS_ORDNER_ELEMENT = "Ordner";

        /// <summary>
        /// Der Konstische wert eines Registers.
        /// </summary>
        private const string DMS_REGISTER_ELEMENT = "Register";

        /// <summary>
        /// Der Konstische wert eines Belegstatus.
        /// </summary>
        private const string DMS_BELEGSTATUS_ELEMENT = "BelegStatus";

        /// <summary>
        /// Der Konstische wert eines Vertragstatus.
        /// </summary>
        private const string DMS_VERTRAGSTATUS_ELEMENT = "VertragStatus";

        /// <summary>
        /// Der Konstische wert eines Auftrages.
        /// </summary>
        private const string DMS_AUFTRAG_ELEMENT = "Auftrag";

        /// <summary>
        /// Der Konstische wert eines Vorganges.
        /// </summary>
        private const string DMS_VORGANG_ELEMENT = "Vorgang";

        /// <summary>
        /// Der Konstische wert eines Projektes.
        /// </summary>
        private const string DMS_PROJEKT_ELEMENT = "Projekt";

        /// <summary>
        /// Der Konstische wert einer Auftragsakte.
        /// </summary>
        private const string DMS_AUFTRAGSAKTE_ELEMENT = "Auftragsakte";

        /// <summary>
        /// Der Konstische wert eines Mandanten.
        /// </summary>
        private const string DMS_MANDANT_ELEMENT = "Mandant";

        /// <summary>
        /// Der Konstische wert einer Mandantenboclienteinstellung.
        /// </summary>
        private const string DMS_MANDANT_BO_VORBELEGUNG_ELEMENT = "MandantBoVorbelegung";

        /// <summary>
        /// Der Konstische wert eines Geschäftspartners.
        /// </summary>
        private const string DMS_BUSINESSPARTNER_ELEMENT = "BusinessPartner";

        /// <summary>
        /// Der Konstische wert einet Satzart.
        /// </summary>
        private const string DMS_BUSINESSPARTNERTYPE_ELEMENT = "BusinessPartnerType";

        /// <summary>
        /// Der Konstische wert eines Sachkontos.
        /// </summary>
        private const string DMS_SACHKONTO_ELEMENT = "Sachkonto";

        /// <summary>
        /// Der Konstische wert eines Artikels.
        /// </summary>
        private const string DMS_ARTIKEL_ELEMENT = "Artikel";

        /// <summary>
        /// Der Konstische wert einer Kostenstelle / eines Kostenträgers.
        /// </summary>
        private const string DMS_KOST1_ELEMENT = "Kost1";

        /// <summary>
        /// Der Konstische wert einer Kostenstelle / eines Kostenträgers.
        /// </summary>
        private const string DMS_KOST2_ELEMENT = "Kost2";

        /// <summary>
        /// Der Konstische wert eines Betreffs nach Knigge.
        /// </summary>
        private const string DMS_BETREFFKNIGGE_ELEMENT = "BetreffKnigge";

        /// <summary>
        /// Der Konstische wert eines Betreffs.
        /// </summary>
        private const string DMS_BETREFF_ELEMENT = "Betreff";

        /// <summary>
        /// Der Konstische wert einer Zugriffsliste.
        /// </summary>
        private const string DMS_ACL_ELEMENT = "ACL";

        /// <summary>
        /// Der Konstische wert eines Arbeitnehmers.
        /// </summary>
        private const string DMS_WORKER_ELEMENT = "Personal";

        /// <summary>
        /// Der Konstische wert für einen Mitarbeiter.
        /// </summary>
        private const string DMS_BENUTZER_ELEMENT = "Benutzer";

        /// <summary>
        /// Der Konstische wert für einen Bearbeiter.
        /// </summary>
        private const string DMS_BO_BENUTZER_ELEMENT = "BoBenutzer";

        /// <summary>
        /// Der Konstische wert einer Aktenzeichen.
        /// </summary>
        private const string DMS_AKTENZEICHEN_ELEMENT = "Aktenzeichen";

        /// <summary>
        /// Der Konstische wert eines Ereignisses.
        /// </summary>
        private const string DMS_EREIGNIS_ELEMENT = "Ereignis";

        /// <summary>
        /// Der Konstische wert eines Lehrgangs.
        /// </summary>
        private const string DMS_LEHRGANG_ELEMENT = "Lehrgang";

        /// <summary>
        /// Der Konstische wert einer Person.
        /// </summary>
        private const string DMS_PERSON_ELEMENT = "Person";

        /// <summary>
        /// Der Konstische wert einer Prioritaet.
        /// </summary>
        private const string DMS_PRIORITAET_ELEMENT = "Prioritaet";

        /// <summary>
        /// Der Konstische wert einer Fundstelle.
        /// </summary>
        private const string DMS_ELEMENT_FUNDSTELLE = "Fundstelle";

        /// <summary>
        /// Der Konstische wert der Datenumgebung.
        /// </summary>
        private const string DATA_ENVIRONMENT_DEFAULT = "Torderel.DataEnvironment.Default";

        /// <summary>
        /// Lesender Zugriff auf die DMS-Datenbank.
        /// </summary>
        private readonly IDataObjectCollectionAccess dataObjectCollectionAccess;

        /// <summary>
        /// Initialisiert den XmlSerializer für die Vorgabe.       
        /// </summary>
        private readonly XmlSerializer dmsSerializer;

        /// <summary>
        /// Initialisiert den DmsConnectionManager für den Zugriff auf die Datenbank.       
        /// </summary>
        private readonly IDmsDbConnectionManager dmsConnectionManager;

        /// <summary>
        /// Das global Workitem
        /// </summary>
        private readonly WorkItem workItem;

        /// <summary>
        /// Der Listencache für die Stammdaten
        /// </summary>
        private readonly ListCache cache = new ListCache();

        #endregion

        #region Public Constructors & Destructors
        /// <summary>
        /// Konstruktor für die Klasse DmsDataAccess.
        /// </summary>
        /// <param name="dataObjectCollectionAccessService">Die an den Konstruktor gebundene Instanz von der Klasse IDataObjectCollectionAccess.</param>
        /// <param name="dmsConnectionManager">Die an den Konstruktor gebundene Instanz von der Klasse IDmsDbConnectionManager.</param>
        /// <param name="workItem">Das globale Workitem.</param>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public DmsDataAccess([Torderel.Framework.ServiceModel.ServiceDependency] IDataObjectCollectionAccess dataObjectCollectionAccessService, [Torderel.Framework.ServiceModel.ServiceDependency] IDmsDbConnectionManager dmsConnectionManager, [Torderel.Framework.ServiceModel.ServiceDependency] Torderel.Framework.WorkItemModel.WorkItem workItem)
        {
            // Starts a verbose method trace that records the injected data service and connection
            // manager; the global work item is stored but not passed to the trace. The service
            // container supplies all three dependencies through the ServiceDependency attributes,
            // and they are stored unchanged, without null checks, for the lifetime of this
            // instance.
            using (Torderel.Framework.Diagnostics.Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this, dataObjectCollectionAccessService, dmsConnectionManager))
            {
                // Every read method except CheckUserId and the dialog code goes through this
                // service; it is the only source of the XML that DeserializeDms parses.
                this.dataObjectCollectionAccess = dataObjectCollectionAccessService;
                // One XmlSerializer for the Dms root type is created here and reused by every
                // DeserializeDms call. Building a serializer for a type is costly, so creating one
                // per read would slow down every lookup.
                this.dmsSerializer = new XmlSerializer(typeof(Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms));
                // Used only by CheckUserId, which borrows this manager's connection for its table
                // adapter instead of opening a connection of its own.
                this.dmsConnectionManager = dmsConnectionManager;
                // The global work item, whose services and item collection
                // CreateItemSelectorWorkItem uses; BrowseMultipleUsers works on the UI work item
                // passed to it instead.
                this.workItem = workItem;
            }
        }
        #endregion

        #region Public Methods
        #region DokumentStatus
        /// <summary>
        /// Liest die Dokumentstati aus der DMS-Datenbank.
        /// </summary>
        /// <returns>Liste der Dokumentstati.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IList<IDocumentStatus> ReadDocumentStatus()
        {
            // Fetches every document status without a filter. The result always begins with an
            // EmptyDocumentStatus placeholder, so a reply with three statuses gives a four-entry
            // list, and a failed read that is not a system exception gives just the placeholder.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this, null))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "ReadDocumentStatus"))
                {
                    List<IDocumentStatus> returnList = new List<IDocumentStatus>();
                    // The placeholder is added before the try block, so both the success path and
                    // the swallowed-error path return it at index 0, where callers can expect the
                    // empty choice.
                    returnList.Add(new EmptyDocumentStatus());

                    try
                    {
                        // An empty filter expression asks the service for all objects of the
                        // element, here every DokuStatus.
                        string filterExpression = string.Empty;

                        // Read takes the element name, the data contract constant, the default
                        // data environment and the filter, and returns the matching objects as XML
                        // text.
                        string xmlData = this.dataObjectCollectionAccess.Read(
                            DMS_DOKUMENTSTATUS_ELEMENT,
                            DATA_CONTRACT_DMS,
                            DATA_ENVIRONMENT_DEFAULT,
                            filterExpression);

                        // An XML declaration is put in front of the reply before it is parsed.
                        // After this the string is never empty, so DeserializeDms always runs the
                        // serializer here; a reply without a root element makes the serializer
                        // throw, and the catch block below handles that.
                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        // The Dms root has one collection per element type; this method reads only
                        // DokuStatus from it.
                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms = this.DeserializeDms(xmlData);

                        // The null check covers a reply that contains no DokuStatus collection;
                        // the list then holds only the placeholder.
                        if (dms.DokuStatus != null)
                        {
                            // Cast checks each entry against IDocumentStatus while the list is
                            // built, so an entry of another type raises InvalidCastException
                            // inside the try and is handled like any other read failure.
                            returnList.AddRange(dms.DokuStatus.Cast<IDocumentStatus>().ToList());
                        }

                        // Marks the trace scope as completed and records the list as the return
                        // value before it is handed back.
                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, returnList);
                        return returnList;
                    }
                    catch (Exception ex)
                    {
                        // Failure path: the error is recorded on the scope and in the trace log
                        // before the code decides whether to propagate it.
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        // DocTrayExceptionHelper decides which exceptions count as system
                        // exceptions. Those are rethrown with their original stack by the bare
                        // throw; every other failure falls back to the placeholder-only list, so
                        // the caller still gets a usable list with one empty entry.
                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                        else
                        {
                            Tracer.SetMethodReturnValue(methodTrace, returnList);
                            return returnList;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Liest die BO-Dokumentstati aus der DMS-Datenbank.
        /// </summary>
        /// <returns>Liste der BO-Dokumentstati.</returns>
        /// <since>0.1.100</since>
        /// <date>29.05.2009</date>
        public IList<IDocumentStatus> ReadBoDocumentStatus()
        {
            // Same flow as ReadDocumentStatus, but it requests the BoDokuStatus element and reads
            // Dms.BoDokuStatus. The result again starts with an EmptyDocumentStatus placeholder,
            // so both status lists share one item interface and one empty entry type.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this, null))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "ReadBoDocumentStatus"))
                {
                    List<IDocumentStatus> returnList = new List<IDocumentStatus>();                    
                    // The BO list reuses the same placeholder class as the plain document status
                    // list, so the empty entry looks alike in both.
                    returnList.Add(new EmptyDocumentStatus());

                    try
                    {
                        string filterExpression = string.Empty;

                        string xmlData = this.dataObjectCollectionAccess.Read(
                            DMS_BO_DOKUMENTSTATUS_ELEMENT,
                            DATA_CONTRACT_DMS,
                            DATA_ENVIRONMENT_DEFAULT,
                            filterExpression);

                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms = this.DeserializeDms(xmlData);

                        // Only the BoDokuStatus collection is read; if the reply also carried
                        // DokuStatus entries, they would not be included.
                        if (dms.BoDokuStatus != null)
                        {
                            returnList.AddRange(dms.BoDokuStatus.Cast<IDocumentStatus>().ToList());
                        }

                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, returnList);
                        return returnList;                        
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        // System exceptions are rethrown unchanged; any other failure returns the
                        // placeholder-only list built above.
                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                        else
                        {
                            Tracer.SetMethodReturnValue(methodTrace, returnList);
                            return returnList;
                        }
                    }
                }
            }
        } 
        #endregion

        #region Betreff

        /// <summary>
        /// Liest die Betreffs aus der DMS-Datenbank.
        /// </summary>
        /// <returns>Liste der Betreffe.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IList<IBetreff> ReadBetreff()
        {
            // Loads every Betreff entry without a filter and returns it behind an EmptyBetreff
            // placeholder. ReadBetreffKnigge reads the separate BetreffKnigge element into a
            // different interface type, so the two lists are never mixed.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this, null))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "ReadBetreff"))
                {
                    List<IBetreff> returnList = new List<IBetreff>();
                    returnList.Add(new EmptyBetreff());

                    try
                    {
                        string filterExpression = string.Empty;

                        // The Betreff element is requested with an empty filter, so the reply
                        // holds every subject the service returns, in the order the service
                        // returns them.
                        string xmlData = this.dataObjectCollectionAccess.Read(
                            DMS_BETREFF_ELEMENT,
                            DATA_CONTRACT_DMS,
                            DATA_ENVIRONMENT_DEFAULT,
                            filterExpression);

                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms = this.DeserializeDms(xmlData);

                        if (dms.Betreff != null)
                        {
                            // Each entry is cast to IBetreff; an entry that does not implement it
                            // makes the whole read fail into the catch block.
                            returnList.AddRange(dms.Betreff.Cast<IBetreff>().ToList());
                        }

                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, returnList);
                        return returnList;
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                        else
                        {
                            Tracer.SetMethodReturnValue(methodTrace, returnList);
                            return returnList;
                        }
                    }
                }
            }
        }
        #endregion

        #region Bereich
        /// <summary>
        /// Liest die Bereiche aus der DMS-Datenbank.
        /// </summary>
        /// <returns>Liste der Bereiche.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IList<IBereich> ReadBereich()
        {
            // Returns the Bereich list, trying the per-instance ListCache first. A non-null cached
            // list is returned as it is, so the caller gets exactly what the cache holds, with no
            // placeholder added here.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this, null))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "ReadBereich"))
                {
                    // TryGetList without a predicate returns the cached IBereich list, or null
                    // when nothing is stored for that type; only null leads to a service read.
                    IList<IBereich> returnList = cache.TryGetList<IBereich>();
                    if (returnList != null)
                    {
                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, returnList);
                        return returnList;
                    }

                    // Cache miss: a fresh list is built with EmptyBereich first, and every Bereich
                    // object is then requested from the service.
                    List<IBereich> returnList2 = new List<IBereich>();
                    returnList2.Add(new EmptyBereich());

                    try
                    {
                        string xmlData = this.dataObjectCollectionAccess.Read(
                            DMS_BEREICH_ELEMENT,
                            DATA_CONTRACT_DMS,
                            DATA_ENVIRONMENT_DEFAULT,
                            string.Empty);

                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms = this.DeserializeDms(xmlData);

                        // A reply without Bereich entries leaves only the placeholder in the list.
                        if (dms.Bereich != null)
                        {
                            returnList2.AddRange(dms.Bereich.Cast<IBereich>().ToList());
                        }

                        // ToList makes a separate copy of the assembled list, so the success path
                        // returns a different list instance from the one returned after a
                        // swallowed failure.
                        IList<IBereich> retListFromWebService = returnList2.ToList();                      

                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, retListFromWebService);
                        return retListFromWebService;                        
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        // Non-system failures return returnList2, which at this point may hold the
                        // placeholder alone or the placeholder plus any entries added before the
                        // failure.
                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                        else
                        {
                            Tracer.SetMethodReturnValue(methodTrace, returnList2);
                            return returnList2;
                        }
                    }
                }
            }
        }
        #endregion

        #region Ordner

        /// <summary>
        /// Liest die Ordner aus der DMS-Datenbank.
        /// </summary>
        /// <returns>Liste der Ordner.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IList<IOrdner> ReadOrdner(string linkID)
        {
            // Returns folders for one link ID and serves them from the cache when possible. The
            // cache keeps the full, unfiltered Ordner list from the last service read, and each
            // call filters that list by linkID, so requests for different link IDs share one round
            // trip to the service.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this, linkID))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, nameof(ReadOrdner)))
                {
                    //Read from Cache
                    IList<IOrdner> cacheList = cache.TryGetList<IOrdner>(o => string.IsNullOrEmpty(o.ID) || string.IsNullOrEmpty(linkID) || o.Link_ID == linkID);
                    // A non-null result means the cache held an IOrdner list, already filtered by
                    // the predicate: entries with a null or empty ID always pass, every entry
                    // passes when linkID is null or empty, and otherwise only entries whose
                    // Link_ID equals linkID pass.
                    if (cacheList != null)
                    {
                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, cacheList);
                        return cacheList;
                    }

                    //Read From WebService
                    List<IOrdner> returnList = new List<IOrdner> { new EmptyOrdner() };

                    try
                    {
                        // Folders are always fetched unfiltered from the service; only the
                        // client-side Where below narrows them down.
                        string xmlData = this.dataObjectCollectionAccess.Read(
                            DMS_ORDNER_ELEMENT,
                            DATA_CONTRACT_DMS,
                            DATA_ENVIRONMENT_DEFAULT,
                            string.Empty);

                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms = this.DeserializeDms(xmlData);
                        // A reply without Ordner entries still refreshes the cache, then holding
                        // only the placeholder.
                        if (dms.Ordner != null)
                        {
                            returnList.AddRange(dms.Ordner.Cast<IOrdner>().ToList());
                        }
                        // The full list, placeholder included, goes into the cache before
                        // filtering, so a later call with another linkID is answered from the
                        // cache without a new read.
                        cache.RefreshCache<IOrdner>(returnList);

                        // Example with linkID "7": entries (ID "", Link_ID null), (ID "3", Link_ID
                        // "7") and (ID "4", Link_ID "9") give the first two; with an empty linkID
                        // all three pass. The == comparison is ordinal and case-sensitive, so "7 "
                        // with a trailing space matches no entry that has an ID.
                        var retVal = returnList
                            .Where(o => string.IsNullOrEmpty(o.ID) || string.IsNullOrEmpty(linkID) || o.Link_ID == linkID)
                            .ToList();

                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, retVal);
                        return retVal;
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        // RefreshCache runs only after a successful deserialize and cast, so a
                        // failed read does not overwrite what the cache held before.
                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }

                        // After a non-system failure the caller gets the unfiltered
                        // placeholder-only list, whatever linkID was passed.
                        Tracer.SetMethodReturnValue(methodTrace, returnList);
                        return returnList;
                    }
                }
            }
        }

        #endregion

        #region Register

        /// <summary>
        /// Liest die Register aus der DMS-Datenbank.
        /// </summary>
        /// <returns>Liste der Register.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IList<IRegister> ReadRegister(string bereichLinkId, string ordnerLinkId)
        {
            // Returns registers filtered by area and folder link IDs, with the same
            // cache-then-service pattern as ReadOrdner. Only ordnerLinkId is passed to the method
            // trace, so bereichLinkId does not appear in trace output.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this, ordnerLinkId))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, nameof(ReadRegister)))
                {
                    //Read from cache
                    IList<IRegister> cacheList = cache.TryGetList<IRegister>(r =>
                                                                            string.IsNullOrEmpty(r.ID) ||
                                                                            (string.IsNullOrEmpty(bereichLinkId) || r.Bereich_Link_ID == bereichLinkId) &&
                                                                            (string.IsNullOrEmpty(ordnerLinkId) || r.Ordner_Link_ID == ordnerLinkId));
                    // A cache hit returns the list already filtered by the predicate above; both
                    // link ID arguments are optional, and an empty one switches its condition off.
                    if (cacheList != null)
                    {
                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, cacheList);
                        return cacheList;
                    }

                    //Read from Webservice
                    var returnList = new List<IRegister> { new EmptyRegister() };

                    try
                    {
                        // Registers are always requested without a filter; narrowing by area and
                        // folder happens only on the client, so one cached list serves all
                        // combinations of link IDs.
                        string xmlData = this.dataObjectCollectionAccess.Read(DMS_REGISTER_ELEMENT, DATA_CONTRACT_DMS, DATA_ENVIRONMENT_DEFAULT, string.Empty);

                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        var dms = this.DeserializeDms(xmlData);

                        if (dms.Register != null)
                        {
                            // Each entry is cast to IRegister, whose Bereich_Link_ID and
                            // Ordner_Link_ID properties are used by the filter below.
                            returnList.AddRange(dms.Register.Cast<IRegister>().ToList());
                        }
                        // The full list, placeholder included, is cached before filtering, the
                        // same way ReadOrdner does it.
                        cache.RefreshCache<IRegister>(returnList);

                        // && binds tighter than ||, so an entry passes when its ID is empty, or
                        // when both the area and folder conditions hold. Example with
                        // bereichLinkId "B1" and ordnerLinkId "": (ID "5", Bereich_Link_ID "B1",
                        // Ordner_Link_ID "O2") passes, (ID "6", Bereich_Link_ID "B2") fails, and
                        // an entry with an empty ID passes whatever its links are.
                        var returnvalue =
                            returnList.Where(r =>
                                            string.IsNullOrEmpty(r.ID) ||
                                            (string.IsNullOrEmpty(bereichLinkId) || r.Bereich_Link_ID == bereichLinkId) &&
                                            (string.IsNullOrEmpty(ordnerLinkId) || r.Ordner_Link_ID == ordnerLinkId)).ToList();

                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, returnvalue);
                        return returnvalue;
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }

                        // As in ReadOrdner, a non-system failure returns the unfiltered list and
                        // leaves the cache as it was.
                        Tracer.SetMethodReturnValue(methodTrace, returnList);
                        return returnList;
                    }
                }
            }
        }
        #endregion

        #region Zugriffsliste
        /// <summary>
        /// Liest die Zugriffslisten aus der DMS-Datenbank.
        /// </summary>
        /// <returns>Liste der Zugriffslisten.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IList<IZugriffsliste> ReadZugriffsliste()
        {
            // Loads all access lists without a filter, behind an EmptyZugriffsliste placeholder.
            // The service element and the Dms property are both named ACL, while the item
            // interface is IZugriffsliste.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this, null))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "ReadZugriffsliste"))
                {
                    List<IZugriffsliste> returnList = new List<IZugriffsliste>();
                    returnList.Add(new EmptyZugriffsliste());

                    try
                    {
                        string filterExpression = string.Empty;

                        // The ACL element is read whole; no client or user condition is sent with
                        // it.
                        string xmlData = this.dataObjectCollectionAccess.Read(
                            DMS_ACL_ELEMENT,
                            DATA_CONTRACT_DMS,
                            DATA_ENVIRONMENT_DEFAULT,
                            filterExpression);

                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms = this.DeserializeDms(xmlData);

                        if (dms.ACL != null)
                        {
                            // An entry that does not implement IZugriffsliste makes the cast fail,
                            // which sends the read into the catch block and drops any entries
                            // already read.
                            returnList.AddRange(dms.ACL.Cast<IZugriffsliste>().ToList());
                        }

                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, returnList);
                        return returnList;
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                        else
                        {
                            Tracer.SetMethodReturnValue(methodTrace, returnList);
                            return returnList;
                        }
                    }
                }
            }
        }
        #endregion

        #region Worker
        /// <summary>
        /// Liest die Arbeitnehmer aus der DMS-Datenbank.
        /// </summary>
        /// <param name="mandantGuid">Die Angabe über den Mandanten als GUID.</param>
        /// <returns>Liste der Arbeitnehmer.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IList<IWorker> ReadWorker(string mandantGuid)
        {
            // Reads the workers of one client identified by a GUID string. It passes the
            // @MandantGuid filter template to the private ReadWorker overload, which does the
            // escaping, the service call and the error handling.
            using (Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this, null))
            {
                // The template is handed over unformatted; the private overload inserts the
                // escaped client value into its {0} slot.
                return this.ReadWorker(mandantGuid, FILTER_EXPRESSION_ARBEITNEHMER);
            }
        }

        /// <summary>
        /// Liest die Arbeitnehmer aus der DMS-Datenbank.
        /// </summary>
        /// <param name="mandantId">Die Angabe über den Mandanten als Id.</param>
        /// <returns>Liste der Arbeitnehmer.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IList<IWorker> ReadWorkerByMandantId(string mandantId)
        {
            // Same as ReadWorker(string), but it filters on @MandantId; in both templates the
            // value is compared as a String literal.
            using (Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this, null))
            {
                return this.ReadWorker(mandantId, FILTER_EXPRESSION_ARBEITNEHMER_BYMANDANTID);
            }
        }
        #endregion

        #region Belegstatus
        /// <summary>
        /// Liest die Belegstati aus der DMS-Datenbank.
        /// </summary>
        /// <returns>Liste der Belegstati.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IList<IBelegStatus> ReadBelegStatus()
        {
            // Loads all BelegStatus entries without a filter. The list starts with an
            // EmptyBelegStatus placeholder and falls back to that placeholder alone after a
            // non-system failure.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this, null))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "ReadBelegStatus"))
                {
                    List<IBelegStatus> returnList = new List<IBelegStatus>();
                    returnList.Add(new EmptyBelegStatus());

                    try
                    {
                        string filterExpression = string.Empty;

                        // BelegStatus is requested with an empty filter; any selection by document
                        // type is left to the caller.
                        string xmlData = this.dataObjectCollectionAccess.Read(
                            DMS_BELEGSTATUS_ELEMENT,
                            DATA_CONTRACT_DMS,
                            DATA_ENVIRONMENT_DEFAULT,
                            filterExpression);

                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms = this.DeserializeDms(xmlData);

                        if (dms.BelegStatus != null)
                        {
                            // Entries are added in reply order after the placeholder, so index 0
                            // stays the empty choice.
                            returnList.AddRange(dms.BelegStatus.Cast<IBelegStatus>().ToList());
                        }

                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, returnList);
                        return returnList;
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                        else
                        {
                            Tracer.SetMethodReturnValue(methodTrace, returnList);
                            return returnList;
                        }
                    }
                }
            }
        }
        #endregion

        #region Vertragstatus
        /// <summary>
        /// Liest die Vertragstati aus der DMS-Datenbank.
        /// </summary>
        /// <returns>Liste der Vertragstati.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IList<IVertragStatus> ReadVertragStatus()
        {
            // Loads all VertragStatus entries without a filter, behind an EmptyVertragStatus
            // placeholder, using the same path as ReadBelegStatus with a different element and
            // interface.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this, null))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "ReadVertragStatus"))
                {
                    List<IVertragStatus> returnList = new List<IVertragStatus>();
                    returnList.Add(new EmptyVertragStatus());

                    try
                    {
                        string filterExpression = string.Empty;

                        string xmlData = this.dataObjectCollectionAccess.Read(
                            DMS_VERTRAGSTATUS_ELEMENT,
                            DATA_CONTRACT_DMS,
                            DATA_ENVIRONMENT_DEFAULT,
                            filterExpression);

                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms = this.DeserializeDms(xmlData);

                        if (dms.VertragStatus != null)
                        {
                            // Only Dms.VertragStatus is read; the element constant and the Dms
                            // property share the name VertragStatus.
                            returnList.AddRange(dms.VertragStatus.Cast<IVertragStatus>().ToList());
                        }

                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, returnList);
                        return returnList;
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                        else
                        {
                            Tracer.SetMethodReturnValue(methodTrace, returnList);
                            return returnList;
                        }
                    }
                }
            }
        }
        #endregion

        #region Auftrag
        /// <summary>
        /// Liest die Aufträge aus der DMS-Datenbank.
        /// </summary>
        /// <param name="mandantNr">Die Angabe über den Mandanten.</param>
        /// <returns>Liste der Aufträge.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IList<IAuftrag> ReadAuftrag(string mandantNr)
        {
            // Reads orders and filters them by client when a client number is given. Unlike
            // ReadVorgang, ReadProjekt and the other per-client reads, a null or empty mandantNr
            // does not stop the call: the filter stays empty, and the service returns every
            // Auftrag behind the EmptyAuftrag placeholder.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this, mandantNr))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "ReadAuftrag"))
                {
                    List<IAuftrag> returnList = new List<IAuftrag>();
                    returnList.Add(new EmptyAuftrag());

                    try
                    {

                        string filterExpression = string.Empty;

                        // The filter is built only for a non-empty number; otherwise the empty
                        // string from above is sent unchanged.
                        if (!string.IsNullOrEmpty(mandantNr))
                        {
                            // This template compares the @Mandant field, not @MandantNr as the
                            // other client filters do. SecurityElement.Escape replaces XML special
                            // characters so that the value cannot break out of the attribute; for
                            // example "A&B" is inserted as "A&amp;B" and a double quote as
                            // "&quot;".
                            filterExpression = string.Format(FILTER_EXPRESSION_AUFTRAG, SecurityElement.Escape(mandantNr));
                        }

                        string xmlData = this.dataObjectCollectionAccess.Read(
                            DMS_AUFTRAG_ELEMENT,
                            DATA_CONTRACT_DMS,
                            DATA_ENVIRONMENT_DEFAULT,
                            filterExpression);

                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms = this.DeserializeDms(xmlData);

                        // With a filter set, only the chosen client's orders come back; without
                        // one, every order in the reply is added.
                        if (dms.Auftrag != null)
                        {
                            returnList.AddRange(dms.Auftrag.Cast<IAuftrag>().ToList());
                        }

                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, returnList);
                        return returnList;
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                        else
                        {
                            Tracer.SetMethodReturnValue(methodTrace, returnList);
                            return returnList;
                        }
                    }
                }
            }
        }
        #endregion

        #region Mandant
        /// <summary>
        /// Liest die Mandanten aus der DMS-Datenbank.
        /// </summary>
        /// <param name="mandantNr">Die Nummer des Mandanten.</param>
        /// <returns>Liste der Mandanten.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IList<IMandant> ReadMandant(string mandantNr)
        {
            // Reads the client or clients whose @Number equals mandantNr. There is no check for an
            // empty argument, so the filter is always built and sent, even when mandantNr is
            // empty.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this, mandantNr))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "ReadMandant"))
                {
                    var returnList = new List<IMandant>();
                    returnList.Add(new EmptyMandant());

                    try
                    {
                        // The formatted filter compares @Number with the escaped number as a
                        // String literal; the service does the matching.
                        string filterExpression = string.Format(FILTER_EXPRESSION_MANDANT, SecurityElement.Escape(mandantNr));

                        string xmlData = this.dataObjectCollectionAccess.Read(
                            DMS_MANDANT_ELEMENT,
                            DATA_CONTRACT_DMS,
                            DATA_ENVIRONMENT_DEFAULT,
                            filterExpression);

                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms = this.DeserializeDms(xmlData);

                        if (dms.Mandant != null)
                        {
                            // Every match is appended after the EmptyMandant placeholder, so a
                            // single match gives a two-entry list, and the wanted client is at
                            // index 1.
                            returnList.AddRange(dms.Mandant.Cast<IMandant>().ToList());
                        }

                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, returnList);
                        return returnList;
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                        else
                        {
                            Tracer.SetMethodReturnValue(methodTrace, returnList);
                            return returnList;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Liest alle Mandanten aus der DMS-Datenbank.
        /// </summary>
        /// <returns>Liste der Mandanten.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IList<IMandant> ReadAlleMandanten()
        {
            // Reads every Mandant without a filter. It uses the same element and placeholder as
            // ReadMandant, so both results can feed the same kind of pick list.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "ReadAlleMandanten"))
                {
                    var returnList = new List<IMandant>();
                    returnList.Add(new EmptyMandant());

                    try
                    {
                        string filterExpression = string.Empty;

                        string xmlData = this.dataObjectCollectionAccess.Read(
                            DMS_MANDANT_ELEMENT,
                            DATA_CONTRACT_DMS,
                            DATA_ENVIRONMENT_DEFAULT,
                            filterExpression);

                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms = this.DeserializeDms(xmlData);

                        if (dms.Mandant != null)
                        {
                            // All clients the service returns are added in reply order; no sorting
                            // is done here.
                            returnList.AddRange(dms.Mandant.Cast<IMandant>().ToList());
                        }

                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, returnList);
                        return returnList;                        
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                        else
                        {
                            Tracer.SetMethodReturnValue(methodTrace, returnList);
                            return returnList;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Liest den Mandantenboclient-Eintrag aus der DMS-Datenbank.
        /// </summary>
        /// <returns>der Mandantenboclient-Eintrag.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IMandantBoVorbelegung ReadMandantBoVorbelegung()
        {
            // Reads the MandantBoVorbelegung element without a filter and returns only its first
            // entry. No placeholder is used: the result is null when the reply holds no entry or
            // after a non-system failure, so callers must check for null.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "ReadBoMandantVorbelegung"))
                {
                    // Starts as null and stays null unless an entry is found, which is why the
                    // failure path can return it as it is.
                    IMandantBoVorbelegung returnValue = null;

                    try
                    {
                        string xmlData = this.dataObjectCollectionAccess.Read(
                            DMS_MANDANT_BO_VORBELEGUNG_ELEMENT,
                            DATA_CONTRACT_DMS,
                            DATA_ENVIRONMENT_DEFAULT,
                            string.Empty);

                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms = this.DeserializeDms(xmlData);

                        if (dms.MandantBoVorbelegung != null)
                        {
                            // FirstOrDefault picks the first entry in reply order; any further
                            // entries are ignored.
                            returnValue = dms.MandantBoVorbelegung.Cast<IMandantBoVorbelegung>().ToList().FirstOrDefault();
                        }

                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, returnValue);
                        return returnValue;
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        // A system exception is rethrown; any other failure returns null, the same
                        // value as an empty reply.
                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                        else
                        {
                            Tracer.SetMethodReturnValue(methodTrace, returnValue);
                            return returnValue;
                        }
                    }
                }
            }
        }
        #endregion

        #region Aktenzeichen
        /// <summary>
        /// Liest die Aktenzeichen aus der DMS-Datenbank.
        /// </summary>
        /// <returns>Liste der Aktenzeichen.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IList<IAktenzeichen> ReadReferenceNumbers()
        {
            // Reads all Aktenzeichen, completed or not, with an EmptyReferenceNumber placeholder
            // first; ReadActiveReferenceNumbers is the variant filtered on @CompletedKz.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "ReadActiveReferenceNumbers"))
                {
                    List<IAktenzeichen> returnList = new List<IAktenzeichen>();
                    returnList.Add(new EmptyReferenceNumber());

                    try
                    {
                        string filterExpression = string.Empty;

                        string xmlData = this.dataObjectCollectionAccess.Read(
                            DMS_AKTENZEICHEN_ELEMENT,
                            DATA_CONTRACT_DMS,
                            DATA_ENVIRONMENT_DEFAULT,
                            filterExpression);

                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms = this.DeserializeDms(xmlData);

                        if (dms.Aktenzeichen != null)
                        {
                            // The whole Aktenzeichen collection is appended; no client-side
                            // filtering is applied.
                            returnList.AddRange(dms.Aktenzeichen.Cast<IAktenzeichen>().ToList());
                        }

                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, returnList);
                        return returnList;
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                        else
                        {
                            Tracer.SetMethodReturnValue(methodTrace, returnList);
                            return returnList;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Liest die Aktenzeichen aus der DMS-Datenbank, die aktiv sind.
        /// </summary>
        /// <returns>Liste der Aktenzeichen.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IList<IAktenzeichen> ReadActiveReferenceNumbers()
        {
            // Reads only Aktenzeichen whose @CompletedKz equals the string "0", behind the same
            // EmptyReferenceNumber placeholder as ReadReferenceNumbers.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "ReadActiveReferenceNumbers"))
                {
                    List<IAktenzeichen> returnList = new List<IAktenzeichen>();
                    returnList.Add(new EmptyReferenceNumber());

                    try
                    {
                        // The template has no placeholder, so it is sent as it stands without
                        // string.Format or escaping.
                        string filterExpression = FILTER_EXPRESSION_AKTENZEICHEN_AKTIV;

                        string xmlData = this.dataObjectCollectionAccess.Read(
                            DMS_AKTENZEICHEN_ELEMENT,
                            DATA_CONTRACT_DMS,
                            DATA_ENVIRONMENT_DEFAULT,
                            filterExpression);

                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms = this.DeserializeDms(xmlData);

                        if (dms.Aktenzeichen != null)
                        {
                            // Only entries the service matched with the @CompletedKz condition are
                            // in the reply, so they are appended without further checks.
                            returnList.AddRange(dms.Aktenzeichen.Cast<IAktenzeichen>().ToList());
                        }

                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, returnList);
                        return returnList;
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                        else
                        {
                            Tracer.SetMethodReturnValue(methodTrace, returnList);
                            return returnList;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Liest das Aktenzeichen aus der DMS-Datenbank.
        /// </summary>
        /// <param name="referenceNumber">Das Aktenzeichen.</param>
        /// <returns>Aktenzeichen.</returns>
        /// <since>0.1.100</since>
        /// <date>29.05.2009</date>
        public IAktenzeichen ReadReferenceNumberById(string referenceNumber)
        {
            // Looks up one Aktenzeichen by its @ReferenceNumber. It returns null without calling
            // the service when the argument is null or empty, null when nothing matches, null
            // after a non-system failure, and otherwise the first match in reply order.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "ReadReferenceNumberById: " + referenceNumber))
                {
                    // Early exit: with an empty number no filter is built, so this method never
                    // queries the full reference number list.
                    if (string.IsNullOrEmpty(referenceNumber))
                    {
                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, null);
                        return null;
                    }

                    IAktenzeichen returnValue = null;
                    
                    try
                    {
                        // The number is escaped and placed into the single {0} slot of the
                        // template; for example "AZ<1>" becomes "AZ&lt;1&gt;" inside the value
                        // attribute.
                        string filterExpression = string.Format(FILTER_EXPRESSION_AKTENZEICHEN_BY_ID, SecurityElement.Escape(referenceNumber));

                        string xmlData = this.dataObjectCollectionAccess.Read(
                            DMS_AKTENZEICHEN_ELEMENT,
                            DATA_CONTRACT_DMS,
                            DATA_ENVIRONMENT_DEFAULT,
                            filterExpression);

                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms = this.DeserializeDms(xmlData);

                        if (dms.Aktenzeichen != null)
                        {
                            // Several entries with the same reference number would all be in the
                            // reply; only the first is returned.
                            returnValue = dms.Aktenzeichen.Cast<IAktenzeichen>().ToList().FirstOrDefault();                            
                        }

                        // Unlike most read methods, this one returns after the try/catch, so the
                        // success path and the swallowed-error path share the final two lines.
                        traceScope.Done();
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        // Only system exceptions leave the method; any other failure falls through
                        // with returnValue still null.
                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                    }
                    Tracer.SetMethodReturnValue(methodTrace, returnValue);
                    return returnValue;
                }
            }
        }
        #endregion

        #region Ereignis
        /// <summary>
        /// Liest die Ereignisse aus der DMS-Datenbank.
        /// </summary>
        /// <returns>Liste mit Ereignissen.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IList<IEreignis> ReadAllOccasions()
        {
            // Reads every Ereignis without a filter, behind an EmptyOccasion placeholder; the
            // English method name and the German element name refer to the same list.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "ReadAllOccasions"))
                {
                    List<IEreignis> returnList = new List<IEreignis>();
                    returnList.Add(new EmptyOccasion());

                    try
                    {
                        string filterExpression = string.Empty;

                        string xmlData = this.dataObjectCollectionAccess.Read(
                            DMS_EREIGNIS_ELEMENT,
                            DATA_CONTRACT_DMS,
                            DATA_ENVIRONMENT_DEFAULT,
                            filterExpression);

                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms = this.DeserializeDms(xmlData);

                        if (dms.Ereignis != null)
                        {
                            // An entry that does not implement IEreignis makes the whole read fall
                            // back to the placeholder alone.
                            returnList.AddRange(dms.Ereignis.Cast<IEreignis>().ToList());
                        }

                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, returnList);
                        return returnList;
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                        else
                        {
                            Tracer.SetMethodReturnValue(methodTrace, returnList);
                            return returnList;
                        }
                    }
                }
            }
        }
        #endregion

        #region Lehrgang
        /// <summary>
        /// Liest die aktiven Lehrgange aus der DMS-Datenbank.
        /// </summary>
        /// <returns>Liste mit Lehrgängen.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IList<ILehrgang> ReadAllActiveCoursesOfLecture()
        {
            // Reads the Lehrgang element with an empty filter, so every course the service returns
            // is listed after an EmptyCourseOfLecture placeholder; no condition is applied on the
            // client side.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "ReadAllActiveCoursesOfLecture"))
                {
                    List<ILehrgang> returnList = new List<ILehrgang>();
                    returnList.Add(new EmptyCourseOfLecture());

                    try
                    {
                        string filterExpression = string.Empty;

                        string xmlData = this.dataObjectCollectionAccess.Read(
                            DMS_LEHRGANG_ELEMENT,
                            DATA_CONTRACT_DMS,
                            DATA_ENVIRONMENT_DEFAULT,
                            filterExpression);

                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms = this.DeserializeDms(xmlData);

                        if (dms.Lehrgang != null)
                        {
                            // Entries are cast to ILehrgang and appended in reply order.
                            returnList.AddRange(dms.Lehrgang.Cast<ILehrgang>().ToList());
                        }

                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, returnList);
                        return returnList;
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                        else
                        {
                            Tracer.SetMethodReturnValue(methodTrace, returnList);
                            return returnList;
                        }
                    }
                }
            }
        }
        #endregion

        #region Person
        /// <summary>
        /// Liest die Personen aus der DMS-Datenbank.
        /// </summary>
        /// <returns>Liste mit Personen.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IList<IPerson> ReadAllActivePersons()
        {
            // Reads the Person element with an empty filter, so every person the service returns
            // is listed after an EmptyPerson placeholder; no condition is applied on the client
            // side.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "ReadAllActivePersons"))
                {
                    List<IPerson> returnList = new List<IPerson>();
                    returnList.Add(new EmptyPerson());

                    try
                    {
                        string filterExpression = string.Empty;

                        string xmlData = this.dataObjectCollectionAccess.Read(
                            DMS_PERSON_ELEMENT,
                            DATA_CONTRACT_DMS,
                            DATA_ENVIRONMENT_DEFAULT,
                            filterExpression);

                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms = this.DeserializeDms(xmlData);

                        if (dms.Person != null)
                        {
                            // Entries are cast to IPerson and appended in reply order after the
                            // placeholder.
                            returnList.AddRange(dms.Person.Cast<IPerson>().ToList());
                        }

                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, returnList);
                        return returnList;
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                        else
                        {
                            Tracer.SetMethodReturnValue(methodTrace, returnList);
                            return returnList;
                        }
                    }
                }
            }
        }
        #endregion

        #region Priorität
        /// <summary>
        /// Liest die Prioritäten aus der DMS-Datenbank.
        /// </summary>
        /// <returns>Liste der Prioritäten.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IList<IPrioritaet> ReadAllPriorities()
        {
            // Reads all Prioritaet entries behind an EmptyPriority placeholder; the list keeps the
            // order of the reply and is not sorted.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "ReadAllPriorities"))
                {
                    List<IPrioritaet> returnList = new List<IPrioritaet>();
                    returnList.Add(new EmptyPriority());

                    try
                    {
                        string filterExpression = string.Empty;

                        string xmlData = this.dataObjectCollectionAccess.Read(
                            DMS_PRIORITAET_ELEMENT,
                            DATA_CONTRACT_DMS,
                            DATA_ENVIRONMENT_DEFAULT,
                            filterExpression);

                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms = this.DeserializeDms(xmlData);

                        if (dms.Prioritaet != null)
                        {
                            // Each entry must implement IPrioritaet; otherwise the read falls back
                            // to the placeholder alone.
                            returnList.AddRange(dms.Prioritaet.Cast<IPrioritaet>().ToList());
                        }

                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, returnList);
                        return returnList;
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                        else
                        {
                            Tracer.SetMethodReturnValue(methodTrace, returnList);

                            return returnList;
                        }
                    }
                }
            }
        }
        #endregion

        #region Fundstelle
        /// <summary>
        /// Liest die Fundstellen aus der DMS-Datenbank.
        /// </summary>
        /// <returns>Liste der Fundstellen.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IList<IFundstelle> ReadAllPlacesOfFinding()
        {
            // Reads all Fundstelle entries behind an EmptyPlaceOfFinding placeholder. The element
            // constant DMS_ELEMENT_FUNDSTELLE puts its words in a different order from the other
            // element constants but is used the same way.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "ReadAllPlacesOfFinding"))
                {
                    List<IFundstelle> returnList = new List<IFundstelle>();
                    returnList.Add(new EmptyPlaceOfFinding());

                    try
                    {
                        string filterExpression = string.Empty;

                        string xmlData = this.dataObjectCollectionAccess.Read(
                            DMS_ELEMENT_FUNDSTELLE,
                            DATA_CONTRACT_DMS,
                            DATA_ENVIRONMENT_DEFAULT,
                            filterExpression);

                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms = this.DeserializeDms(xmlData);

                        if (dms.Fundstelle != null)
                        {
                            // Entries are cast to IFundstelle and appended after the placeholder.
                            returnList.AddRange(dms.Fundstelle.Cast<IFundstelle>().ToList());
                        }

                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, returnList);
                        return returnList;
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                        else
                        {
                            Tracer.SetMethodReturnValue(methodTrace, returnList);
                            return returnList;
                        }
                    }
                }
            }
        }
        #endregion

        #region Geschaeftspartner
        /// <summary>
        /// Liest die Geschäftspartner zum Mandant aus der DMS-Datenbank.
        /// </summary>
        /// <param name="mandantNr">Die Mandanten-Nr.</param>
        /// <param name="businessPartnerType">Der Geschäftspartnertyp.</param>
        /// <returns>Liste mit Geschäftspartnern.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IList<IDmsBaseField> ReadBusinessPartner(string mandantNr, string businessPartnerType)
        {
            // Reads the business partners of one client and can narrow them to one Satzart. The
            // result is typed as IDmsBaseField, like the other per-client lists for Sachkonto,
            // Artikel, Kost, Vorgang, Projekt and Auftragsakte, and starts with an
            // EmptyBusinessPartner placeholder.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this, mandantNr, businessPartnerType))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "ReadBusinessPartner"))
                {
                    List<IDmsBaseField> retList = new List<IDmsBaseField>() { new EmptyBusinessPartner() };

                    // Without a client number the service is not called, and only the placeholder
                    // is returned.
                    if (string.IsNullOrEmpty(mandantNr))
                    {
                        return retList;
                    }
                    
                    try
                    {
                        // A blank or whitespace-only businessPartnerType selects the
                        // single-condition template on @MandantNr; otherwise the AND template adds
                        // @Satzart in its {1} slot. Example: ("100", "K") produces value="100" and
                        // value="K", while ("100", " ") uses only value="100". Both values are
                        // XML-escaped first.
                        string filterExpression =
                            string.IsNullOrWhiteSpace(businessPartnerType) ? string.Format(FILTER_EXPRESSION_BUSINESSPARTNER_BY_NUMBER, SecurityElement.Escape(mandantNr)) : string.Format(FILTER_EXPRESSION_BUSINESSPARTNER_BY_NUMBER_AND_TYPE, SecurityElement.Escape(mandantNr), SecurityElement.Escape(businessPartnerType));

                        string xmlData = this.dataObjectCollectionAccess.Read(
                            DMS_BUSINESSPARTNER_ELEMENT,
                            DATA_CONTRACT_DMS,
                            DATA_ENVIRONMENT_DEFAULT,
                            filterExpression);

                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms = this.DeserializeDms(xmlData);

                        if (dms.BusinessPartner != null)
                        {
                            // Entries are cast to IBusinessPartner and added to an IDmsBaseField
                            // list; this compiles through IEnumerable covariance, which holds
                            // because IBusinessPartner converts to IDmsBaseField.
                            retList.AddRange(dms.BusinessPartner.Cast<IBusinessPartner>().ToList());
                        }

                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, retList);
                        return retList;
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        // Non-system failures return the placeholder-only list, the same result as
                        // an empty client number, so callers cannot tell the two apart from the
                        // list alone.
                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                        Tracer.SetMethodReturnValue(methodTrace, retList);
                        return retList;
                    }
                }
            }

        }

        /// <summary>
        /// Liest bestimmten Geschäftspartner zum Mandant aus der DMS-Datenbank.
        /// </summary>
        /// <param name="companyNumber"> Die Mandanten-Nr.</param>
        /// <param name="businessPartnerNumber">Geschaeftspartner Nummer.</param>
        /// <returns>Der Geschäftspartner.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IBusinessPartner ReadSpecifiedBusinessPartner(string companyNumber, string businessPartnerNumber) 
        {
            // Fetches one business partner by client number and partner number, using the
            // two-condition @MandantNr/@Number filter. It returns null for a blank argument, when
            // nothing matches and after a non-system failure; when several partners match, the
            // first in reply order is returned.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this, companyNumber, businessPartnerNumber))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "ReadSingleBusinessPartner"))
                {               
                    IBusinessPartner returnValue = null;

                    // Whitespace-only values count as missing here, while ReadBusinessPartner
                    // rejects only null or empty client numbers.
                    if (string.IsNullOrWhiteSpace(companyNumber) || string.IsNullOrWhiteSpace(businessPartnerNumber) )
                    {
                        return null;
                    }

                    try
                    {
                        // The company number goes into the @MandantNr slot and the partner number
                        // into the @Number slot, both XML-escaped.
                        string filterExpression = string.Format(FILTER_EXPRESSION_BUSINESSPARTNER_BY_COMPANYNUMBER_AND_BUSINESSPARTNERNUMBER, SecurityElement.Escape(companyNumber),
                                                                  SecurityElement.Escape(businessPartnerNumber));

                        string xmlData = this.dataObjectCollectionAccess.Read(
                            DMS_BUSINESSPARTNER_ELEMENT,
                            DATA_CONTRACT_DMS,
                            DATA_ENVIRONMENT_DEFAULT,
                            filterExpression);

                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms = this.DeserializeDms(xmlData);

                        // Count is checked before indexing, so an empty collection yields null
                        // instead of an out-of-range error.
                        if (dms.BusinessPartner != null && dms.BusinessPartner.Count > 0)
                        {
                            returnValue = dms.BusinessPartner[0];
                        }

                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, returnValue);
                        return returnValue;
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                        Tracer.SetMethodReturnValue(methodTrace, returnValue);
                        return returnValue;
                    }
                }
            }

        }

        /// <summary>
        /// Liest die Satzarten aus der DMS-Datenbank.
        /// </summary>
        /// <returns>Liste der Satzarten.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IList<IBusinessPartnerType> ReadBusinessPartnerTypes()
        {
            // Reads every BusinessPartnerType entry without a filter, behind an
            // EmptyBusinessPartnerType placeholder; these are the Satzart records that
            // ReadBusinessPartner's two-condition filter compares against.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "ReadBusinessPartnerTypes"))
                {
                    List<IBusinessPartnerType> returnList = new List<IBusinessPartnerType>();
                    returnList.Add(new EmptyBusinessPartnerType());

                    try
                    {
                        string xmlData = this.dataObjectCollectionAccess.Read(
                            DMS_BUSINESSPARTNERTYPE_ELEMENT,
                            DATA_CONTRACT_DMS,
                            DATA_ENVIRONMENT_DEFAULT,
                            string.Empty);

                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms = this.DeserializeDms(xmlData);
                        if (dms.BusinessPartnerType != null)
                        {
                            // Entries are cast to IBusinessPartnerType and appended in reply
                            // order.
                            returnList.AddRange(dms.BusinessPartnerType.Cast<IBusinessPartnerType>().ToList());
                        }

                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, returnList);
                        return returnList;
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                        else
                        {
                            Tracer.SetMethodReturnValue(methodTrace, returnList);
                            return returnList;
                        }
                    }
                }
            }
        }
        #endregion

        #region Sachkonto
        /// <summary>
        /// Liest die Sachkonten aus der DMS-Datenbank.
        /// </summary>
        /// <param name="mandantNr">Die Nummer des Mandanten.</param>
        /// <returns>Liste mit Sachkonten.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IList<IDmsBaseField> ReadSachkonto(string mandantNr)
        {
            // Reads the Sachkonto entries of one client number. An empty number returns only the
            // EmptySachkonto placeholder without a service call; on that path Done is recorded but
            // no return value is traced.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this, mandantNr))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "ReadSachkonto"))
                {
                    List<IDmsBaseField> returnList = new List<IDmsBaseField>();
                    returnList.Add(new EmptySachkonto());

                    // Guard for a missing client: no filter is built and nothing is requested, so
                    // an empty number never lists the accounts of every client.
                    if (string.IsNullOrEmpty(mandantNr))
                    {
                        traceScope.Done();
                        return returnList;
                    }

                    try
                    {
                        // Formats the @MandantNr template with the escaped number; for example
                        // "0815" gives value="0815" in the filter.
                        string filterExpression = !string.IsNullOrEmpty(mandantNr) ? string.Format(FILTER_EXPRESSION_SACHKONTO, SecurityElement.Escape(mandantNr)) : string.Empty;

                        string xmlData = this.dataObjectCollectionAccess.Read(
                            DMS_SACHKONTO_ELEMENT,
                            DATA_CONTRACT_DMS,
                            DATA_ENVIRONMENT_DEFAULT,
                            filterExpression);

                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms = this.DeserializeDms(xmlData);

                        if (dms.Sachkonto != null)
                        {
                            // Entries are cast to ISachkonto and added to the IDmsBaseField list
                            // through the same covariance as in ReadBusinessPartner.
                            returnList.AddRange(dms.Sachkonto.Cast<ISachkonto>().ToList());
                        }

                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, returnList);
                        return returnList;
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                        else
                        {
                            Tracer.SetMethodReturnValue(methodTrace, returnList);
                            return returnList;
                        }
                    }
                }
            }
        }
        #endregion

        #region Artikel
        /// <summary>
        /// Liest die Artikel aus der DMS-Datenbank.
        /// </summary>
        /// <param name="mandantNr">Die Nummer des Mandanten.</param>
        /// <returns>Liste mit Artikeln.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IList<IDmsBaseField> ReadArtikel(string mandantNr)
        {
            // Reads the Artikel entries of one client number, behind an EmptyArtikel placeholder.
            // An empty number returns the placeholder alone without a service call; otherwise the
            // @MandantNr filter is sent.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this, mandantNr))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "ReadArtikel"))
                {
                    List<IDmsBaseField> returnList = new List<IDmsBaseField>();
                    returnList.Add(new EmptyArtikel());

                    if (string.IsNullOrEmpty(mandantNr))
                    {
                        traceScope.Done();
                        return returnList;
                    }

                    try
                    {
                        // The client number is escaped before it is placed in the template, so
                        // characters such as & or < in the number do not break the filter XML.
                        string filterExpression = !string.IsNullOrEmpty(mandantNr) ? string.Format(FILTER_EXPRESSION_ARTIKEL, SecurityElement.Escape(mandantNr)) : string.Empty;

                        string xmlData = this.dataObjectCollectionAccess.Read(
                            DMS_ARTIKEL_ELEMENT,
                            DATA_CONTRACT_DMS,
                            DATA_ENVIRONMENT_DEFAULT,
                            filterExpression);

                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms = this.DeserializeDms(xmlData);

                        if (dms.Artikel != null)
                        {
                            // Entries are cast to IArtikel and stored as IDmsBaseField.
                            returnList.AddRange(dms.Artikel.Cast<IArtikel>().ToList());
                        }

                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, returnList);
                        return returnList;
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                        else
                        {
                            Tracer.SetMethodReturnValue(methodTrace, returnList);
                            return returnList;
                        }
                    }
                }
            }
        }
        #endregion

        #region Kost1 / Kost2
        /// <summary>
        /// Liest die Kostenstellen / Kostenträger aus der DMS-Datenbank.
        /// </summary>
        /// <param name="mandantNr">Die Nummer des Mandanten.</param>
        /// <param name="kostIdentifier">Identifier für welche Kostenrechnung.</param>
        /// <returns>Liste mit Kostenstellen / Kostenträgern.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IList<IDmsBaseField> ReadKost(string mandantNr, string kostIdentifier)
        {
            // Reads cost centres or cost objects of one client from the element chosen by
            // kostIdentifier. kostIdentifier must be exactly "Kost1" or "Kost2", matched by a
            // case-sensitive switch; any other value, including null, returns null before the list
            // is created, so callers must handle both null and the placeholder list.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this, mandantNr))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "ReadKost"))
                {
                    string serviceElementName;

                    // Maps the identifier to the service element name. The same string later
                    // selects the Dms property in the second switch, so the two switches must stay
                    // in step.
                    switch (kostIdentifier)
                    {
                        case DMS_KOST1_ELEMENT:
                        serviceElementName = DMS_KOST1_ELEMENT;
                        break;
                        case DMS_KOST2_ELEMENT:
                        serviceElementName = DMS_KOST2_ELEMENT;
                        break;
                        default:
                        // A switch on a null string also lands here, so a null identifier returns
                        // null rather than throwing.
                        return null;
                    }

                    // From here on the result is never null; it starts with an EmptyKost
                    // placeholder whichever element is read.
                    List<IDmsBaseField> returnList = new List<IDmsBaseField>() { new EmptyKost() };

                    // With a valid identifier but no client number, only the EmptyKost placeholder
                    // is returned and the service is not called.
                    if (string.IsNullOrEmpty(mandantNr))
                    {
                        traceScope.Done();
                        return returnList;
                    }

                    try
                    {
                        // Kost1 and Kost2 use the same @MandantNr template; only the element name
                        // sent with it differs.
                        string filterExpression = !string.IsNullOrEmpty(mandantNr) ? string.Format(FILTER_EXPRESSION_KOST, SecurityElement.Escape(mandantNr)) : string.Empty;

                        string xmlData = this.dataObjectCollectionAccess.Read(
                            serviceElementName,
                            DATA_CONTRACT_DMS,
                            DATA_ENVIRONMENT_DEFAULT,
                            filterExpression);

                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms = this.DeserializeDms(xmlData);

                        // Picks the collection that matches the requested element: a Kost1 request
                        // reads Dms.Kost1 and ignores Kost2, and the other way round. Both
                        // collections are cast to IKost.
                        switch (serviceElementName)
                        {
                            case DMS_KOST1_ELEMENT:
                            if (dms.Kost1 != null)
                            {
                                returnList.AddRange(dms.Kost1.Cast<IKost>().ToList());
                            }                            
                            break;
                            case DMS_KOST2_ELEMENT:
                            if (dms.Kost2 != null)
                            {
                                returnList.AddRange(dms.Kost2.Cast<IKost>().ToList());
                            }
                            break;
                        }

                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, returnList);
                        return returnList;
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                        else
                        {
                            Tracer.SetMethodReturnValue(methodTrace, returnList);
                            return returnList;
                        }
                    }
                }
            }
        }
        #endregion

        #region Vorgang
        /// <summary>
        /// Liest die Vorgänge aus der DMS-Datenbank.
        /// </summary>
        /// <param name="mandantNr">Die um Angabe über den Mandanten als Number.</param>
        /// <returns>Liste mit Vorgängen.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IList<IDmsBaseField> ReadVorgang(string mandantNr)
        {
            // Reads the Vorgang entries of one client number through the @MandantNr filter. An
            // empty number returns only EmptyVorgang without a service call.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this, mandantNr))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "ReadVorgang"))
                {
                    List<IDmsBaseField> returnList = new List<IDmsBaseField>() { new EmptyVorgang() };

                    if (string.IsNullOrEmpty(mandantNr))
                    {
                        traceScope.Done();
                        return returnList;
                    }

                    try
                    {
                        // No conditional is needed here because the guard above makes sure the
                        // number is not empty.
                        string filterExpression =
                            string.Format(FILTER_EXPRESSION_VORGANG, SecurityElement.Escape(mandantNr));
                        string xmlData = this.dataObjectCollectionAccess.Read(
                            DMS_VORGANG_ELEMENT,
                            DATA_CONTRACT_DMS,
                            DATA_ENVIRONMENT_DEFAULT,
                            filterExpression);

                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms = this.DeserializeDms(xmlData);

                        if (dms.Vorgang != null)
                        {
                            // Entries are cast to IVorgang and stored as IDmsBaseField after the
                            // placeholder.
                            returnList.AddRange(dms.Vorgang.Cast<IVorgang>().ToList());
                        }

                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, returnList);
                        return returnList;
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                        else
                        {
                            Tracer.SetMethodReturnValue(methodTrace, returnList);
                            return returnList;
                        }
                    }
                }
            }
        }
        #endregion

        #region Projekt
        /// <summary>
        /// Liest die Projekte aus der DMS-Datenbank.
        /// </summary>
        /// <param name="mandantNr">Die um Angabe über den Mandanten als Number.</param>
        /// <returns>Liste mit Projekten.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IList<IDmsBaseField> ReadProjekt(string mandantNr)
        {
            // Reads the Projekt entries of one client number with the @MandantNr filter, behind an
            // EmptyProjekt placeholder; an empty number skips the service call.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this, mandantNr))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "ReadProjekt"))
                {
                    List<IDmsBaseField> returnList = new List<IDmsBaseField>() { new EmptyProjekt() };

                    if (string.IsNullOrEmpty(mandantNr))
                    {
                        traceScope.Done();
                        return returnList;
                    }

                    try
                    {
                        // The project template has the same text as the Vorgang and Auftragsakte
                        // templates but is a separate constant, so changing one does not change
                        // the others.
                        string filterExpression = string.Format(FILTER_EXPRESSION_PROJEKT, SecurityElement.Escape(mandantNr));
                        string xmlData = this.dataObjectCollectionAccess.Read(
                            DMS_PROJEKT_ELEMENT,
                            DATA_CONTRACT_DMS,
                            DATA_ENVIRONMENT_DEFAULT,
                            filterExpression);

                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms = this.DeserializeDms(xmlData);

                        if (dms.Projekt != null)
                        {
                            // Entries are cast to IProjekt; an entry of another type makes the
                            // read fall back to the placeholder alone.
                            returnList.AddRange(dms.Projekt.Cast<IProjekt>().ToList());
                        }

                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, returnList);
                        return returnList;
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                        else
                        {
                            Tracer.SetMethodReturnValue(methodTrace, returnList);
                            return returnList;
                        }
                    }
                }
            }
        }
        #endregion

        #region Auftragsakte
        /// <summary>
        /// Liest die Auftragsakten aus der DMS-Datenbank.
        /// </summary>
        /// <param name="mandantNr">Die um Angabe über den Mandanten als Number.</param>
        /// <returns>Liste mit Aufragsakten.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IList<IDmsBaseField> ReadAuftragsakte(string mandantNr)
        {
            // Reads the Auftragsakte entries of one client number with the @MandantNr filter,
            // behind an EmptyAuftragsakte placeholder; an empty number skips the service call.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this, mandantNr))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "ReadAuftragsakte"))
                {
                    List<IDmsBaseField> returnList = new List<IDmsBaseField>() { new EmptyAuftragsakte() };

                    if (string.IsNullOrEmpty(mandantNr))
                    {
                        traceScope.Done();
                        return returnList;
                    }

                    try
                    {
                        // The escaped client number fills the single {0} slot of the Auftragsakte
                        // template.
                        string filterExpression = string.Format(FILTER_EXPRESSION_AUFTRAGSAKTE, SecurityElement.Escape(mandantNr));
                        string xmlData = this.dataObjectCollectionAccess.Read(
                            DMS_AUFTRAGSAKTE_ELEMENT,
                            DATA_CONTRACT_DMS,
                            DATA_ENVIRONMENT_DEFAULT,
                            filterExpression);

                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms = this.DeserializeDms(xmlData);

                        if (dms.Auftragsakte != null)
                        {
                            // Entries are cast to IAuftragsakte and appended after the
                            // placeholder.
                            returnList.AddRange(dms.Auftragsakte.Cast<IAuftragsakte>().ToList());
                        }
                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, returnList);
                        return returnList;
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                        else
                        {
                            Tracer.SetMethodReturnValue(methodTrace, returnList);
                            return returnList;
                        }
                    }
                }
            }
        }
        #endregion

        #region Betreff knigge nach knigge
        /// <summary>
        /// Liest die Betreffe aus der DMS-Datenbank.
        /// </summary>
        /// <returns>Liste der Betreffe.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IList<Torderel.PeldeRel.DocTrayPlugIn.Data.IBetreffKnigge> ReadBetreffKnigge()
        {
            // Reads BetreffKnigge entries without a filter, behind an EmptyBetreffKnigge
            // placeholder, into the Data.IBetreffKnigge interface. It is kept apart from
            // ReadBetreff, which reads the Betreff element into IBetreff.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "ReadBetreffKnigge"))
                {
                    List<Torderel.PeldeRel.DocTrayPlugIn.Data.IBetreffKnigge> returnList = new List<Torderel.PeldeRel.DocTrayPlugIn.Data.IBetreffKnigge>();
                    returnList.Add(new EmptyBetreffKnigge());

                    try
                    {
                        string filterExpression = string.Empty;

                        string xmlData = this.dataObjectCollectionAccess.Read(
                            DMS_BETREFFKNIGGE_ELEMENT,
                            DATA_CONTRACT_DMS,
                            DATA_ENVIRONMENT_DEFAULT,
                            filterExpression);

                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms = this.DeserializeDms(xmlData);

                        if (dms.BetreffKnigge != null)
                        {
                            // Entries are cast to the fully qualified Data.IBetreffKnigge
                            // interface, the same type the returned list is declared with.
                            returnList.AddRange(dms.BetreffKnigge.Cast<Torderel.PeldeRel.DocTrayPlugIn.Data.IBetreffKnigge>().ToList());
                        }
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                    }

                    // Reached both after success and after a swallowed non-system failure; in the
                    // failure case the scope records Error and then Done, and the list returned
                    // may hold only the placeholder.
                    traceScope.Done();
                    Tracer.SetMethodReturnValue(methodTrace, returnList);
                    return returnList;
                }
            }
        }
        #endregion

        #region Benutzer

        /// <summary>
        /// Prueft, ob ein Benutzer im DMS angelegt ist. Es wird die Personalnummer in der Benutzertabelle gesucht.
        /// </summary>
        /// <param name="pnr">Personalnummer</param>
        /// <param name="errorCode">Gibt 1 bei Erfolg zurueck, 0: kein Eintrag gefunden, sonst die Anzahl der gefundenen Eintraege.</param>
        /// <param name="userName">Gibt den Langnamen des Benutzers bei Erfolg zurueck, andernfalls 'String.Empty'.</param>
        public void CheckUserId(string pnr, out int errorCode, out string userName)
        {
            // Checks a personnel number directly against the XSUSR table of the DMS database
            // instead of the data service. errorCode is the number of rows found: 1 means exactly
            // one user, 0 means none or a closed connection, and 2 or more means several. userName
            // is the LANGNAME of the single row, or an empty string. There is no catch block, so
            // adapter and database exceptions reach the caller.
            using (Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this, pnr))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "CheckUserId"))
                {
                    // DmsDb serves as the typed data set that holds the XSUSR_Schema table FillBy
                    // fills; the data set and the adapter are both disposed when the call ends.
                    using (DmsDb dmsDb = new DmsDb())
                    {
                        using (DataAccess.XSUSR_SchemaTableAdapter xsusrTableAdapter = new DataAccess.XSUSR_SchemaTableAdapter())
                        {
                            // The adapter borrows the connection manager's connection and queries
                            // only when that connection is already open, so a closed connection is
                            // reported as errorCode 0 and is not opened here.
                            xsusrTableAdapter.Connection = this.dmsConnectionManager.DmsDbConnection.Connection;
                            if (xsusrTableAdapter.Connection.State == System.Data.ConnectionState.Open)
                            {
                                // FillBy runs the adapter's query with pnr and returns the number
                                // of rows added to XSUSR_Schema.
                                int result = xsusrTableAdapter.FillBy(dmsDb.XSUSR_Schema, pnr);

                                if (result == 1)
                                {
                                    errorCode = result;
                                    // With result 1, result - 1 is row index 0, the only row;
                                    // Convert.ToString turns a DBNull LANGNAME into an empty
                                    // string.
                                    userName = Convert.ToString(dmsDb.XSUSR_Schema.Rows[result - 1]["LANGNAME"]);
                                }
                                else
                                {
                                    // Example: two matching rows give errorCode 2 and an empty
                                    // userName; zero rows give 0 and an empty userName, the same
                                    // outcome as a closed connection.
                                    errorCode = result;
                                    userName = string.Empty;
                                }
                            }
                            else
                            {
                                // Both out parameters must be assigned on every path, so this
                                // branch gives the same values as a lookup that found nothing.
                                errorCode = 0;
                                userName = string.Empty;
                            }
                        }
                    }
                    traceScope.Done();
                }
            }
        }

        /// <summary>
        /// Liest die Benutzer aus der DMS-Datenbank.
        /// </summary>
        /// <returns>Liste der im DMS angelegten Benutzer.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IList<IBenutzer> ReadBenutzer()
        {
            // Reads the DMS users and keeps only those with a non-blank Longname and Number. The
            // EmptyBenutzer placeholder is added first and is not subject to this filter.
            // FillItemSelector builds the user picker from this list.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this, null))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "ReadBenutzer"))
                {
                    List<IBenutzer> returnValue = new List<IBenutzer>()
                    {
                        new EmptyBenutzer()
                    };
                    // The service is called on every invocation; there is no caching for users.
                    try
                    {
                        string xmlData = this.dataObjectCollectionAccess.Read(
                            DMS_BENUTZER_ELEMENT,
                            DATA_CONTRACT_DMS,
                            DATA_ENVIRONMENT_DEFAULT,
                            string.Empty);

                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms = this.DeserializeDms(xmlData);

                        if (dms.Benutzer != null)
                        {
                            // Example: users (Longname "A", Number "12"), (Longname "", Number
                            // "13") and (Longname "B", Number " ") yield only the first.
                            // IsNullOrWhiteSpace treats spaces as blank, so whitespace-only values
                            // are dropped as well.
                            returnValue.AddRange(dms.Benutzer.Where(user => 
                                !string.IsNullOrWhiteSpace(user.Longname) && 
                                !string.IsNullOrWhiteSpace(user.Number)));
                        }

                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, returnValue);
                        return returnValue;
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                        else
                        {
                            Tracer.SetMethodReturnValue(methodTrace, returnValue);
                            return returnValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Liest die BO-Benutzer aus der DMS-Datenbank.
        /// </summary>
        /// <returns>Liste der im DMS angelegten Benutzer.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IList<IBenutzer> ReadBoBenutzer()
        {
            // Same flow as ReadBenutzer, but for the BoBenutzer element; the entries share the
            // IBenutzer interface and the EmptyBenutzer placeholder.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this, null))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "ReadBoBenutzer"))
                {
                    List<IBenutzer> returnValue = new List<IBenutzer>()
                    {
                        new EmptyBenutzer()
                    }; 
                    try
                    {
                        string xmlData = this.dataObjectCollectionAccess.Read(
                            DMS_BO_BENUTZER_ELEMENT,
                            DATA_CONTRACT_DMS,
                            DATA_ENVIRONMENT_DEFAULT,
                            string.Empty);

                        xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;

                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms = this.DeserializeDms(xmlData);

                        if (dms.BoBenutzer != null)
                        {
                            // The same blank-value filter as in ReadBenutzer applies: both
                            // Longname and Number must contain more than whitespace.
                            returnValue.AddRange(dms.BoBenutzer.Where(user =>
                                !string.IsNullOrWhiteSpace(user.Longname) &&
                                !string.IsNullOrWhiteSpace(user.Number)));
                        }

                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, returnValue);
                        return returnValue;
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                        else
                        {
                            Tracer.SetMethodReturnValue(methodTrace, returnValue);
                            return returnValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Zeigt die Auswahl von Benutzern an.
        /// </summary>
        /// <param name="uiWorkItem">Das uiWorkitem.</param>
        /// <param name="currentSelection">ausgewaehlte Benutzer.</param>
        /// <returns>Liste der benutzer.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        public IList<string> BrowseMultipleUsers(UIWorkItem uiWorkItem, IList<string> currentSelection)
        {
            // Shows a window in which users are moved between an available list and a selected
            // list, and returns the selected long names. currentSelection holds long names, not
            // IDs or numbers, and must not be null because FillItemSelector and the cancel path
            // both enumerate it. Returns an empty list when the item explorer work item or the
            // window cannot be created, the chosen long names on confirm, and a copy of
            // currentSelection on cancel.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this, uiWorkItem, currentSelection))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "BrowseMultipleUsers"))
                {
                    IList<string> returnValue = new List<string>();
                    // All services for the dialog come from the caller's UI work item; only
                    // CreateItemSelectorWorkItem uses the global work item instead.
                    IWorkItemManager wiManager = uiWorkItem.Services.Get<IWorkItemManager>();
                    Torderel.Framework.PresentationModel.Workspaces.IWorkspaceManager workspaceManager = uiWorkItem.Services.Get<Torderel.Framework.PresentationModel.Workspaces.IWorkspaceManager>();
                    Torderel.Framework.PresentationModel.SmartParts.ISmartPartManager smartPartManager = uiWorkItem.Services.Get<Torderel.Framework.PresentationModel.SmartParts.ISmartPartManager>();
                    IResourceDataManager resourceDataManager = uiWorkItem.Services.Get<IResourceDataManager>();
                    // A child UI work item holds this dialog's workspace, window and selector; it
                    // is terminated on every path once it is no longer needed.
                    var newWorkItem = uiWorkItem.WorkItems.AddNew<UIWorkItem>();

                    // The item explorer work item is requested only as a check; when it is
                    // unavailable, the child work item is terminated and an empty list is
                    // returned.
                    var itemSelectorWorkItem = wiManager.GetWorkItem(newWorkItem, typeof(Torderel.Framework.MicroParts.ItemExplorer.IItemExplorerWorkItem)) as Torderel.Framework.MicroParts.ItemExplorer.IItemExplorerWorkItem;
                    if (itemSelectorWorkItem == null)
                    {
                        newWorkItem.Terminate();
                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, returnValue);
                        return returnValue;
                    }

                    var typeCatalog = uiWorkItem.Services.Get<Torderel.Framework.Collections.ITypeCatalog>();
                    // A fresh GUID names the new SDI workspace; the as-cast yields null when the
                    // result is not an IShellWorkspace, and the check further down then skips
                    // showing the window.
                    var shellWorkspace = workspaceManager.AddNewWorkspace(Guid.NewGuid().ToString(), typeof(Torderel.Framework.PresentationModel.Workspaces.ISdiWorkspace).ToString(), newWorkItem) as Torderel.Framework.PresentationModel.Workspaces.IShellWorkspace;

                    // The concrete window type is looked up in the type catalog by its interface
                    // and then created as a smart part named by another fresh GUID.
                    Type windowSmartPartType = typeCatalog.GetRegisteredType(typeof(IDmsBrowsingItemSelectorSmartPart));

                    var usrSelectionWindow = smartPartManager.AddNewSmartPart(Guid.NewGuid().ToString(), windowSmartPartType, newWorkItem) as IDmsBrowsingItemSelectorSmartPart;
                    // The window's workspace named "deckWorkspaceItemSelector" hosts the selector
                    // grid. The selector is created there and filled before the window is shown,
                    // so it opens with currentSelection already in the target list.
                    var selectionWorkspace = newWorkItem.Workspaces.Get("deckWorkspaceItemSelector");
                    var usrItemSelectorWorkItem = this.CreateItemSelectorWorkItem(selectionWorkspace);
                    this.FillItemSelector(usrItemSelectorWorkItem, currentSelection);

                    // Both the shell workspace and the window must exist; otherwise the empty
                    // result list is returned without showing anything.
                    if (shellWorkspace != null && usrSelectionWindow != null)
                    {
                        WindowSmartPartInfo usrSelectionWindowInfo =
                            ((Torderel.Framework.PresentationModel.SmartParts.ISmartPartInfoProvider)usrSelectionWindow).GetSmartPartInfo(
                                typeof(WindowSmartPartInfo)) as
                            WindowSmartPartInfo;
                        if (usrSelectionWindowInfo != null)
                        {
                            // The window title is looked up by resource key in the DocTrayPlugIn
                            // default resource set and is set only when the window provides a
                            // WindowSmartPartInfo.
                            usrSelectionWindowInfo.Title = resourceDataManager.Get<string>("IndexMask.UserBrowsing.Title_Text", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
                        }

                        // The results are read right after Show returns, from the selector's
                        // target list and the window's IsCanceled flag.
                        shellWorkspace.Show(usrSelectionWindow);
                        usrItemSelectorWorkItem.Timer.Stop();
                        if (!usrSelectionWindow.IsCanceled)
                        {
                            // Each target item's Data is an IBenutzer; items with a null Number
                            // are skipped, and the Longname of each remaining item is returned, so
                            // two different users with the same long name would both appear.
                            foreach (var document in usrItemSelectorWorkItem.DataItem.DataProvider.TargetItems.Select(hierarchicalCollectionItem => hierarchicalCollectionItem.Data).OfType<IBenutzer>().Where(e => e.Number != null))
                            {
                                returnValue.Add(document.Longname);
                            }
                        }
                        else
                        {
                            // On cancel the caller's original selection is copied into the new
                            // list, so the caller never gets its own list instance back.
                            foreach (var item in currentSelection)
                            {
                                returnValue.Add(item);
                            }
                        }
                    }

                    // The child work item is terminated after its results have been read, whether
                    // or not the window was shown, and the selector leaves the global work item.
                    newWorkItem.Terminate();
                    if (usrItemSelectorWorkItem != null)
                    {
                        this.workItem.Items.Remove(usrItemSelectorWorkItem);
                    }

                    traceScope.Done();
                    Tracer.SetMethodReturnValue(methodTrace, returnValue);
                    return returnValue;
                }
            }
        }

        /// <summary>
        /// Erstellt den Item-Selector.
        /// </summary>
        /// <param name="workspace">Der Workspace des Items.</param>
        /// <returns>Anzuzeigendes Workitem des Item-Selectors.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        private IItemSelectorWorkItem CreateItemSelectorWorkItem(Torderel.Framework.PresentationModel.Workspaces.IWorkspace workspace)
        {
            // Creates and starts the two-list selector used by BrowseMultipleUsers. Its concrete
            // type comes from the global work item's type catalog, and the instance is added to
            // the global work item's items, not to the dialog's child work item. Returns null when
            // no type is registered or the created item is not an IItemSelectorWorkItem;
            // FillItemSelector accepts that null.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this, workItem, workspace))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "CreateItemSelectorWorkItem"))
                {
                    IResourceDataManager resourceDataManager = workItem.Services.Get<IResourceDataManager>();

                    Type type = workItem.Services.Get<Torderel.Framework.Collections.ITypeCatalog>().GetRegisteredType(
                        typeof(IItemSelectorWorkItem));
                    // Without a registered implementation no selector can be created, so null is
                    // returned before anything is added to the work item.
                    if (type == null)
                    {
                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, null);
                        return null;
                    }

                    // The as-cast returns null when the registered type does not implement
                    // IItemSelectorWorkItem.
                    IItemSelectorWorkItem itemSelectorWorkItem =
                        this.workItem.Items.AddNew(type) as
                        IItemSelectorWorkItem;
                    if (itemSelectorWorkItem == null)
                    {
                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, null);
                        return null;
                    }

                    // The options are a flag set built up from zero: headers for both lists,
                    // search and a filter field, select and unselect commands, and multi-select
                    // that keeps the selection.
                    ItemSelectorOptions itemSelectorOptions = 0;
                    itemSelectorOptions |= ItemSelectorOptions.ShowSourceHeader;
                    itemSelectorOptions |= ItemSelectorOptions.EnabledSearch;
                    itemSelectorOptions |= ItemSelectorOptions.ShowTargetHeader;
                    itemSelectorOptions |= ItemSelectorOptions.AllowSearch;
                    itemSelectorOptions |= ItemSelectorOptions.ShowFilterField;
                    itemSelectorOptions |= ItemSelectorOptions.ShowItemSelect;
                    itemSelectorOptions |= ItemSelectorOptions.ShowItemUnselect;
                    itemSelectorOptions |= ItemSelectorOptions.AlwaysEnableMultiselect;
                    itemSelectorOptions |= ItemSelectorOptions.AlwaysKeepSelection;

                    IItemSelectorData itemData = itemSelectorWorkItem.DataItem;

                    // Every selector created here uses this one fixed settings key.
                    itemSelectorWorkItem.SettingsKey = "PeldeRel.Settings.FilterFieldItemSelector";
                    // Both header texts are looked up by resource key in the DocTrayPlugIn default
                    // resource set; the status texts under the lists are cleared.
                    itemData.SourceHeader = resourceDataManager.Get<string>("IndexMask.UserBrowsing.AvailableUsers_Text", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
                    itemData.TargetHeader = resourceDataManager.Get<string>("IndexMask.UserBrowsing.SelectedUsers_Text", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
                    itemData.SourceStatus = string.Empty;
                    itemData.TargetStatus = string.Empty;

                    var provider = itemData.DataProvider;

                    var iwtyp = typeof(IBenutzer);
                    // Walks the IBenutzer properties and adds a column only for Longname, bound
                    // through the path "Data.Longname" because each row is a
                    // HierarchicalCollectionItem whose Data is the user. The same column is added
                    // to the source, search and target lists, so all three show the same field.
                    foreach (PropertyInfo propertyInfo in typeof(IBenutzer).GetProperties())
                    {
                        if (propertyInfo.Name == "Longname")
                        {
                            string headerText = (propertyInfo.Name == "Number" ? "Nummer" : DMS_BENUTZER_ELEMENT);
                            provider.SourceItems.AddColumn(
                                iwtyp,
                                string.Format("Data.{0}", propertyInfo.Name),
                                headerText, false);
                            provider.SearchItems.AddColumn(
                                iwtyp,
                                string.Format("Data.{0}", propertyInfo.Name),
                                headerText, false);
                            provider.TargetItems.AddColumn(
                                iwtyp,
                                string.Format("Data.{0}", propertyInfo.Name),
                                headerText, false);
                        }
                    }

                    // Run shows the selector in the given workspace using the horizontal grid
                    // smart part named by its full type name; all options must be set before this
                    // call.
                    itemSelectorWorkItem.Run(
                        workspace,
                        itemSelectorOptions,
                        "Torderel.Framework.MicroParts.ItemSelector.ItemSelectorHorizontalGridSmartPart");

                    traceScope.Done();
                    Tracer.SetMethodReturnValue(methodTrace, itemSelectorWorkItem);
                    return itemSelectorWorkItem;
                }
            }
        }

        /// <summary>
        /// Fuellt den Item-Selector mit Benutzern.
        /// </summary>
        /// <param name="itemSelectorWorkItem">Das workitem.</param>
        /// <param name="currentSelection">Die ausgewaehlten Benutzer.</param>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        private void FillItemSelector(IItemSelectorWorkItem itemSelectorWorkItem, IList<string> currentSelection)
        {
            // Loads all users from ReadBenutzer, sorted by Longname, into the selector's source
            // list and copies those already chosen into the target list. Both lists are cleared
            // first, so calling it again replaces their contents rather than adding to them.
            using (Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this, workItem, itemSelectorWorkItem, currentSelection))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "FillItemSelector"))
                {
                    // A null selector, which CreateItemSelectorWorkItem can return, makes this a
                    // no-op.
                    if (itemSelectorWorkItem == null)
                    {
                        traceScope.Done();
                        return;
                    }

                    IItemSelectorData itemData = itemSelectorWorkItem.DataItem;
                    itemData.DataProvider.TargetItems.Clear();
                    itemData.DataProvider.SourceItems.Clear();

                    // List change events are switched off during the bulk load and switched back
                    // on for each list before its EndUpdate, so adding the items one by one does
                    // not raise a change event per item.
                    itemData.DataProvider.SourceItems.BeginUpdate();
                    itemData.DataProvider.SourceItems.RaiseListChangedEvents = false;
                    itemData.DataProvider.TargetItems.BeginUpdate();
                    itemData.DataProvider.TargetItems.RaiseListChangedEvents = false;

                    // Items are collected in local collections first and then added to the
                    // provider lists in one AddItemRange call each.
                    Collection<Torderel.Framework.Collections.HierarchicalCollectionItem> sourceItems = new Collection<Torderel.Framework.Collections.HierarchicalCollectionItem>();
                    Collection<Torderel.Framework.Collections.HierarchicalCollectionItem> targetItems = new Collection<Torderel.Framework.Collections.HierarchicalCollectionItem>();

                    // ReadBenutzer calls the data service every time, so each opening of the
                    // dialog reads the users again; the EmptyBenutzer placeholder is sorted in
                    // with the other users.
                    foreach (var item in this.ReadBenutzer().OrderBy(i=>i.Longname))
                    {
                        Torderel.Framework.Collections.HierarchicalCollectionItem collectionItem = new Torderel.Framework.Collections.HierarchicalCollectionItem(null)
                        {
                            Data = item,
                            Presentation = new Torderel.PeldeRel.DocTrayPlugIn.Data.Employee.GenericPresentation()
                            {
                                Text = item.Longname
                            }
                        };
                        sourceItems.Add(collectionItem);

                        // A user is preselected when it has a non-blank ID and its Longname is in
                        // currentSelection; Contains compares whole strings exactly. Example:
                        // currentSelection ["A"] with users A (ID "1") and B (ID "2") puts a clone
                        // of A in the target list and hides A in the source list.
                        if (!string.IsNullOrWhiteSpace(item.ID) && currentSelection.Contains(item.Longname))
                        {
                            // The target list gets a clone while the source list keeps the hidden
                            // original, so the two lists never share one item instance.
                            targetItems.Add(collectionItem.Clone() as Torderel.Framework.Collections.HierarchicalCollectionItem);
                            collectionItem.Presentation.Visible = false;
                        }
                    }

                    // The source list is loaded and its events are switched back on before the
                    // target list, the same order in which updating began.
                    itemData.DataProvider.SourceItems.AddItemRange(sourceItems);
                    itemData.DataProvider.SourceItems.RaiseListChangedEvents = true;
                    itemData.DataProvider.SourceItems.EndUpdate();

                    itemData.DataProvider.TargetItems.AddItemRange(targetItems);
                    itemData.DataProvider.TargetItems.RaiseListChangedEvents = true;
                    itemData.DataProvider.TargetItems.EndUpdate();

                    traceScope.Done();
                }
            }
        }
        #endregion
        #endregion

        #region Private Methods
        /// <summary>
        /// Erstellt ein Dms mit Hilfe des Serializers mit dem angegebenen String.
        /// </summary>
        /// <param name="data">Die angegebenen Daten fuer die Deserializierung.</param>
        /// <returns>Der Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        private Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms DeserializeDms(string data)
        {
            // Turns service XML into a Dms object with the shared serializer. An empty string
            // yields a new empty Dms without parsing, which is the path the private ReadWorker
            // takes when no client is given; a null string throws NullReferenceException at the
            // Length check. Serializer errors propagate to the caller's catch block.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this, data))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.DeserializeDms, "DeserializeDms"))
                {
                    Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms;
                    // Only an exactly empty string takes this shortcut; a string holding just the
                    // XML declaration is parsed and fails on the missing root element.
                    if (data.Length == 0)
                    {
                        dms = new Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms();
                    }
                    else
                    {
                        // StringReader passes the text to the serializer as characters, so the
                        // encoding named in the prepended declaration does not affect decoding.
                        using (StringReader stringReader = new StringReader(data))
                        {
                            dms = (Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms)this.dmsSerializer.Deserialize(stringReader);
                        }
                    }
                    traceScope.Done();
                    Tracer.SetMethodReturnValue(methodTrace, dms);
                    return dms;
                }
            }
        }

        /// <summary>
        /// Liest die Arbeitnehmer aus der DMS-Datenbank zu einem bestimmten Mandanten.
        /// </summary>
        /// <param name="mandant">Die Angabe über den Mandanten.</param>
        /// <param name="filterExpression">die Filter Expression.</param>
        /// <returns>Liste der Arbeitnehmer.</returns>
        /// <since>0.1.100</since>
        /// <date>07.04.2008</date>
        private IList<IWorker> ReadWorker(string mandant, string filterExpression)
        {
            // Shared worker read: formats the given filter template with the escaped client value
            // and reads the Personal element. With a null or empty client value nothing is
            // requested, xmlData stays empty and DeserializeDms returns an empty Dms, so only the
            // EmptyWorker placeholder comes back.
            using (var methodTrace = Tracer.TraceMethod(Level.Verbose, INamespace.TraceCategory, this, null))
            {
                using (TraceScope traceScope = new TraceScope(Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadDms, "ReadWorker"))
                {
                    List<IWorker> returnList = new List<IWorker>();
                    returnList.Add(new EmptyWorker());

                    try
                    {
                        string xmlData = string.Empty;

                        Torderel.PeldeRel.DocTrayPlugIn.Data.Dms.Dms dms;

                        // An empty client value skips the service call completely instead of
                        // sending an unformatted template.
                        if (!string.IsNullOrEmpty(mandant))
                        {

                            // filterExpression must contain a {0} slot and no other braces, since
                            // string.Format would otherwise throw FormatException; both templates
                            // passed in by the public overloads meet this.
                            var filterExpressionForMandant = string.Format(filterExpression, SecurityElement.Escape(mandant));

                            xmlData = this.dataObjectCollectionAccess.Read(
                                DMS_WORKER_ELEMENT,
                                DATA_CONTRACT_DMS,
                                DATA_ENVIRONMENT_DEFAULT,
                                filterExpressionForMandant);

                            // The declaration is prepended only inside this branch, so the
                            // no-client case still reaches DeserializeDms as an empty string and
                            // takes its shortcut.
                            xmlData = @"<?xml version=""1.0"" encoding=""utf-8""?>" + xmlData;
                        }
                        dms = this.DeserializeDms(xmlData);

                        // Dms.Personal is read because DMS_WORKER_ELEMENT is "Personal"; in every
                        // read, the element constant sent to the service and the Dms property read
                        // afterwards must match.
                        if (dms.Personal != null)
                        {
                            returnList.AddRange(dms.Personal.Cast<IWorker>().ToList());
                        }

                        traceScope.Done();
                        Tracer.SetMethodReturnValue(methodTrace, returnList);
                        return returnList;
                    }
                    catch (Exception ex)
                    {
                        traceScope.Error(ex);
                        Tracer.Error(INamespace.TraceCategory, ex);

                        // As in the public reads, only system exceptions propagate; any other
                        // failure returns the list holding just EmptyWorker.
                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                        else
                        {
                            Tracer.SetMethodReturnValue(methodTrace, returnList);
                            return returnList;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
