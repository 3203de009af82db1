/*
 * Looks up booking and business partner data for OCR documents by building XML filter expressions
 * from tax number, VAT ID and client or company number, sending them as collection read requests
 * and reading the first matching record from the XML response. Every value put into a filter
 * passes through SecurityElement.Escape, so quotes, ampersands and angle brackets cannot break the
 * filter XML. IRequestHelper builds each request and IRequestHandler executes it; both are
 * injected once and shared by all three public methods. Each method logs any exception, rethrows
 * only those DocTrayExceptionHelper classifies as system exceptions, and otherwise returns its
 * result variable as it stood.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.ServiceModel;
using Torderel.Sdd.Data.ClientInterfaces;
using System;
using System.Linq;
using System.Security;
using System.Xml;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    [Torderel.Framework.PlugInModel.Service(typeof(IDmsBaDataAccess))]
    public class DmsBaDataAccess : IDmsBaDataAccess
    {

        /// <summary>
        /// Executes the requests built through requestHelper; each response is disposed once its
        /// first matching record has been read.
        /// </summary>
        private readonly IRequestHandler requestHandler;
        private readonly IRequestHelper requestHelper;

        /// <summary>
        /// Filter for SteuerZuKonto: {0} and {1} are the optional StNr and UstId comparisons joined
        /// by OR, and {2} is the client number matched against DMS_MANDANT_NR. Top 1 with
        /// Buchungsdatum descending returns only the most recently booked match. An empty
        /// placeholder simply leaves that comparison out of the OR group.
        /// </summary>
        private const string FILTER_TAXREGISTRATION_CLIENT =
@"
            <FilterExpression>
              <BooleanExpression operator=""AND"" >
                  <BooleanExpression operator=""OR"" >
                     {0}
                     {1}
                  </BooleanExpression>
                  <ComparisonExpression operator=""Equals"">
                    <LeftOperand>
                        <Field name=""DMS_MANDANT_NR""/>
                    </LeftOperand>
                    <RightOperand>
                        <Literal type=""String"" value=""{2}""/>
                    </RightOperand>
                 </ComparisonExpression>
              </BooleanExpression>
             <Top count=""1"" />
             <Order>
    	        <OrderField name=""Buchungsdatum"" direction=""DESC""/>
             </Order>
            </FilterExpression>";

        /// <summary>
        /// Fills slot {0} of FILTER_TAXREGISTRATION_CLIENT; its own {0} takes the escaped tax
        /// number after slashes are removed.
        /// </summary>
        private const string EXPRESSION_STRNR =
@"
            <ComparisonExpression operator=""Equals"">
                <LeftOperand>
                    <Field name=""StNr""/>
                </LeftOperand>
                <RightOperand>
                    <Literal type=""String"" value=""{0}""/>
                </RightOperand>
            </ComparisonExpression>
        ";
        /// <summary>
        /// Fills slot {1} of FILTER_TAXREGISTRATION_CLIENT, matching UstId against the escaped tax
        /// id exactly as passed in, without trimming or prefix removal.
        /// </summary>
        private const string EXPRESSION_USTID =
@"
            <ComparisonExpression operator=""Equals"">
                <LeftOperand>
                    <Field name=""UstId""/>
                </LeftOperand>
                <RightOperand>
                    <Literal type=""String"" value=""{0}""/>
                </RightOperand>
            </ComparisonExpression>
        ";

        /// <summary>
        /// Complete filter for UStIdzuGP: all four conditions must hold, so a row matches only if
        /// DEBKRED_EGUSTID equals {0}, DEBKRED_MANDANTNR equals {1}, DEBKRED_SATZART is K and
        /// SYSINDEXSTATE is below 65001. It sets no Top or Order, so the reader takes whichever
        /// match the response lists first.
        /// </summary>
        private const string EXPRESSION_VATID =
@"
          <FilterExpression>           
            <BooleanExpression operator=""AND"" > 
                <ComparisonExpression operator=""Equals"">
                    <LeftOperand>
                        <Field name=""DEBKRED_EGUSTID""/>
                    </LeftOperand>
                    <RightOperand>
                        <Literal type=""String"" value=""{0}""/>
                    </RightOperand>
                </ComparisonExpression>
                <ComparisonExpression operator=""Equals"">
                    <LeftOperand>
                        <Field name=""DEBKRED_MANDANTNR""/>
                    </LeftOperand>
                    <RightOperand>
                        <Literal type=""String"" value=""{1}""/>
                    </RightOperand>
                </ComparisonExpression>
                <ComparisonExpression operator=""Equals"">
                    <LeftOperand>
                        <Field name=""DEBKRED_SATZART""/>
                    </LeftOperand>
                    <RightOperand>
                        <Literal type=""String"" value=""K""/>
                    </RightOperand>
                </ComparisonExpression>
                <ComparisonExpression operator=""Less"">
                    <LeftOperand>
                        <Field name=""SYSINDEXSTATE""/>
                    </LeftOperand>
                    <RightOperand>
                        <Literal type=""Int32"" value=""65001""/>
                    </RightOperand>
                </ComparisonExpression>
            </BooleanExpression>
          </FilterExpression>
        ";

        /// <summary>
        /// Filter for SteuerInfoszuGP: DEBKRED_ID must start with the zero-padded company number
        /// {0} followed by K, SYSINDEXSTATE must be below 65001, and the inner group joins the
        /// optional TAX_ID ({2}) and TAX_NR ({3}) comparisons with operator {1}. Example: company
        /// number 1234 gives the pattern 000001234K%.
        /// </summary>
        private const string EXPRESSION_VATID_OR_TAXID =
              @"
              <FilterExpression>
                 <BooleanExpression operator=""AND"" >
                    <ComparisonExpression operator=""Like"">
                        <LeftOperand>
                            <Field name=""DEBKRED_ID""/>
                        </LeftOperand>
                        <RightOperand>
                            <Literal type=""String"" value=""{0}K%""/>
                        </RightOperand>
                    </ComparisonExpression>   
                    <ComparisonExpression operator=""Less"">
                        <LeftOperand>
                            <Field name=""SYSINDEXSTATE""/>
                        </LeftOperand>
                        <RightOperand>
                            <Literal type=""Int32"" value=""65001""/>
                        </RightOperand>
                    </ComparisonExpression>                   
                    <BooleanExpression operator=""{1}"" >                                       
                       {2}
                       {3}
                    </BooleanExpression>
                 </BooleanExpression>
             </FilterExpression>
        ";

        /// <summary>
        /// Fills slot {3} of EXPRESSION_VATID_OR_TAXID; the tax number is escaped but otherwise
        /// used as given.
        /// </summary>
        private const string COMPARE_EXPRESSION_TAXNR =
        @"
            <ComparisonExpression operator=""Equals"">
                    <LeftOperand>
                        <Field name=""TAX_NR""/>
                    </LeftOperand>
                    <RightOperand>
                        <Literal type=""String"" value=""{0}""/>
                    </RightOperand>
                 </ComparisonExpression>                 
        ";

        /// <summary>
        /// Fills slot {2} of EXPRESSION_VATID_OR_TAXID with the VAT ID after GetValidVatId has run.
        /// </summary>
        private const string COMPARE_EXPRESSION_VATID =
        @"
            <ComparisonExpression operator=""Equals"">
                    <LeftOperand>   
                        <Field name=""TAX_ID""/>
                    </LeftOperand>
                    <RightOperand>
                        <Literal type=""String"" value=""{0}""/>
                    </RightOperand>
            </ComparisonExpression>     
        ";

        /// <summary>
        /// Both dependencies are injected through ServiceDependency and kept for the life of the
        /// instance; the constructor does no other work.
        /// </summary>
        public DmsBaDataAccess(
            [ServiceDependency] IRequestHandler requestHandler,
            [ServiceDependency] IRequestHelper requestHelper)
        {
            using (Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this))
            {
                this.requestHelper = requestHelper;
                this.requestHandler = requestHandler;
            }
        }
        /// <summary>
        /// Reads the account information with the given tax number or tax id of the business partner
        /// to support automatic assignment of account information to OCR documents.
        /// </summary>
        /// <param name="taxNumber">The tax number.</param>
        /// <param name="taxId">The tax id.</param>
        /// <param name="clientNr">The client nr.</param>
        /// <returns></returns>
        public IOcrAccountingInfo ReadAccountForTaxInformation(string taxNumber, string taxId, string clientNr)
        {
            using (IMethodTrace trace = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this))
            {
                using (TraceScope monitor = new TraceScope(DataModule.ReadDms, "ReadAccountForTaxInformation"))
                {
                    IOcrAccountingInfo kontoZuSteuerinformationInfo = null;
                    try
                    {
                        // The client number and at least one of the two tax values are required;
                        // without them no request is sent and the caller gets null, not an empty
                        // info object.
                        if (string.IsNullOrWhiteSpace(clientNr) || (string.IsNullOrWhiteSpace(taxNumber) && string.IsNullOrWhiteSpace(taxId)))
                        {
                            return null;
                        }
                        if (!string.IsNullOrWhiteSpace(taxNumber))
                        {
                            // Slashes are removed before matching, e.g. "12/345/67890 " becomes
                            // "1234567890".
                            taxNumber = taxNumber.Replace("/", "").Trim();
                        }
                        // A blank value yields an empty string, so that comparison drops out of
                        // the OR group and only the other one decides the match.
                        var taxNumberExpression = !string.IsNullOrWhiteSpace(taxNumber) ? string.Format(EXPRESSION_STRNR, SecurityElement.Escape(taxNumber)) : string.Empty;
                        var taxIdExpression = !string.IsNullOrWhiteSpace(taxId) ? string.Format(EXPRESSION_USTID, SecurityElement.Escape(taxId)) : string.Empty;

                        // clientNr is escaped too, since all three values end up inside XML
                        // attribute values of the filter.
                        var expression = string.Format(FILTER_TAXREGISTRATION_CLIENT, taxNumberExpression, taxIdExpression, SecurityElement.Escape(clientNr));
                        var request = requestHelper.CreateDataObjectCollectionAccessReadRequest(DMS_STEUERZUKONTO_ELEMENT, DATA_CONTRACT_DMS, DATA_ENVIRONMENT_DEFAULT, expression);
                        using (var response = requestHandler.Execute(request))
                        {
                            XmlReader reader = response.CreateReader();
                            // The break stops after the first SteuerZuKonto element; if the
                            // response holds none, the result stays null.
                            while (reader.ReadToFollowing(DMS_STEUERZUKONTO_ELEMENT))
                            {
                                IOcrAccountingInfo accountingInfo = new OcrAccountingInfo();
                                // ReadElementString reads strictly in sequence: Konto, Name,
                                // Buchungsdatum, Sachkonto, KOST1 and KOST2 must follow one
                                // another in the response, and any other order raises an
                                // XmlException that lands in the catch below.
                                reader.ReadToFollowing("Konto");
                                accountingInfo.Account = reader.ReadElementString("Konto");
                                accountingInfo.Name = reader.ReadElementString("Name");
                                // Buchungsdatum is read only to move the reader on to Sachkonto;
                                // its value is discarded.
                                reader.ReadElementString("Buchungsdatum");
                                accountingInfo.ImpersonalAccount = reader.ReadElementString("Sachkonto");
                                accountingInfo.CostCenter = reader.ReadElementString("KOST1");
                                accountingInfo.CostUnit = reader.ReadElementString("KOST2");
                                kontoZuSteuerinformationInfo = accountingInfo;
                                break;
                            }
                        }
                        // Marks the trace scope as successful before returning; on failure the
                        // catch reports the exception on the same scope instead.
                        monitor.Done();
                        Tracer.SetMethodReturnValue(trace, kontoZuSteuerinformationInfo);
                        return kontoZuSteuerinformationInfo;
                    }
                    catch (Exception e)
                    {
                        monitor.Error(e);
                        Tracer.Error(Namespace.TraceCategory, e);
                        // Only system exceptions are rethrown; any other failure, such as a
                        // malformed response, is logged and the method returns null, as the result
                        // is set only once a record has been read whole.
                        if (DocTrayExceptionHelper.IsSystemException(e))
                        {
                            throw;
                        }
                        Tracer.SetMethodReturnValue(trace, kontoZuSteuerinformationInfo);
                        return kontoZuSteuerinformationInfo;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the business partner of the DMS master data.
        /// </summary>
        /// <param name="companyNumber">The company number.</param>
        /// <param name="vatId">The vat id.</param>
        /// <returns>
        /// If a business partner number has been found, from the DMS master data, the method will returns it, otherwise null.
        /// </returns>
        public string ReadBusinessPartnerFromDmsMasterData(string companyNumber, string vatId)
        {
            using (IMethodTrace trace = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this))
            {
                using (TraceScope monitor = new TraceScope(DataModule.ReadDms, "ReadBusinessPartnerFromDmsMasterData"))
                {
                    string businessPartnerNumber = null;
                    try
                    {
                        // The VAT ID is normalized before the blank check, so a value that was
                        // only the prefix, e.g. "DE", becomes empty and the method returns null
                        // without a request.
                        vatId = GetValidVatId(vatId);
                        if (string.IsNullOrWhiteSpace(vatId))
                        {
                            return null;
                        }
                        // companyNumber is used as given here, without the zero padding applied in
                        // ReadBusinessPartnerFromOcrArchiveData.
                        var expression = string.Format(EXPRESSION_VATID, SecurityElement.Escape(vatId), SecurityElement.Escape(companyNumber));
                        var request = requestHelper.CreateDataObjectCollectionAccessReadRequest(DMS_USTIDZUGP, DATA_CONTRACT_DMS, DATA_ENVIRONMENT_DEFAULT, expression);
                        using (var response = requestHandler.Execute(request))
                        {
                            XmlReader reader = response.CreateReader();
                            // Only the first UStIdzuGP record is used; its Geschaeftspartnernummer
                            // is returned, or null when the response holds no record.
                            while (reader.ReadToFollowing(DMS_USTIDZUGP))
                            {
                                reader.ReadToFollowing("Geschaeftspartnernummer");
                                businessPartnerNumber = reader.ReadElementString("Geschaeftspartnernummer");
                                break;
                            }
                        }
                        monitor.Done();
                        Tracer.SetMethodReturnValue(trace, businessPartnerNumber);
                        return businessPartnerNumber;
                    }
                    catch (Exception e)
                    {
                        monitor.Error(e);
                        Tracer.Error(Namespace.TraceCategory, e);
                        if (DocTrayExceptionHelper.IsSystemException(e))
                        {
                            throw;
                        }
                        Tracer.SetMethodReturnValue(trace, businessPartnerNumber);
                        return businessPartnerNumber;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the business partner number of the OcrArchiveData master data.
        /// </summary>
        /// <param name="companyNumber">The company number.</param>
        /// <param name="vatId">The vat identifier.</param>
        /// <param name="taxNr">The tax nr.</param>
        /// <returns>
        /// If a business partner number has been found, from the OcrArchiveData master data, the method will returns it, otherwise null.
        /// </returns>
        public string ReadBusinessPartnerFromOcrArchiveData(string companyNumber, string vatId, string taxNr)
        {
            using (IMethodTrace trace = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this))
            {
                using (TraceScope monitor = new TraceScope(DataModule.ReadDms, "ReadBusinessPartnerFromOcrArchiveData"))
                {
                    string businessPartnerNumber = null;
                    try
                    {
                        // Applies the same DE removal as ReadBusinessPartnerFromDmsMasterData,
                        // while taxNr is neither trimmed nor stripped of slashes.
                        vatId = GetValidVatId(vatId);
                        var vatIdExpression = !string.IsNullOrWhiteSpace(vatId) ? string.Format(COMPARE_EXPRESSION_VATID, SecurityElement.Escape(vatId)) : string.Empty;
                        var taxNrExpression = !string.IsNullOrWhiteSpace(taxNr) ? string.Format(COMPARE_EXPRESSION_TAXNR, SecurityElement.Escape(taxNr)) : string.Empty;
                        // companyNumber must not be null, since its Length is read without a
                        // check. Values shorter than nine characters get leading zeros, e.g.
                        // "4711" becomes "000004711"; longer ones are used unchanged.
                        if (companyNumber.Length < 9)
                        {
                            companyNumber = companyNumber.PadLeft(9, '0');
                        }
                        // The two tax comparisons are joined by OR, so a match on either the VAT
                        // ID or the tax number is enough.
                        var logicalOperator = "OR";
                        var expression = string.Format(EXPRESSION_VATID_OR_TAXID, SecurityElement.Escape(companyNumber), logicalOperator, vatIdExpression, taxNrExpression);
                        var request = requestHelper.CreateDataObjectCollectionAccessReadRequest(DMS_STEUERINFOSZUGP, DATA_CONTRACT_DMS, DATA_ENVIRONMENT_DEFAULT, expression);
                        using (var response = requestHandler.Execute(request))
                        {
                            XmlReader reader = response.CreateReader();
                            // Reads only the first SteuerInfoszuGP record; with no Order in the
                            // filter, that is the first one the response lists.
                            while (reader.ReadToFollowing(DMS_STEUERINFOSZUGP))
                            {
                                reader.ReadToFollowing("Geschaeftspartnernummer");
                                businessPartnerNumber = reader.ReadElementString("Geschaeftspartnernummer");
                                break;
                            }
                        }
                        monitor.Done();
                        Tracer.SetMethodReturnValue(trace, businessPartnerNumber);
                        return businessPartnerNumber;
                    }
                    catch (Exception e)
                    {
                        monitor.Error(e);
                        Tracer.Error(Namespace.TraceCategory, e);
                        if (DocTrayExceptionHelper.IsSystemException(e))
                        {
                            throw;
                        }
                        Tracer.SetMethodReturnValue(trace, businessPartnerNumber);
                        return businessPartnerNumber;
                    }
                }
            }
        }

        /// <summary>
        /// Removes the leading "DE" literal from given value.
        /// </summary>
        /// <param name="vatId">vat identifier.</param>
        /// <returns>vat id.</returns>
        private string GetValidVatId(string vatId)
        {
            // If the trimmed, uppercased value starts with DE, the result is uppercased, trimmed
            // and has every occurrence of DE removed, e.g. " de123456789" gives "123456789" and
            // "DE12DE3" gives "123"; any other value, including null, is returned unchanged and
            // untrimmed.
            return vatId != null && vatId.Trim().ToUpper().StartsWith("DE") ? vatId.ToUpper().Trim().Replace("DE", string.Empty) : vatId;
        }

        /// <summary>
        /// Contract and data environment names passed with every read request.
        /// </summary>
        private const string DATA_CONTRACT_DMS = "PeldeRel.Contract.1.0";
        /// <summary>
        /// Each of these names serves both as the data object requested and as the XML element name
        /// the reader scans for in the response.
        /// </summary>
        private const string DMS_STEUERZUKONTO_ELEMENT = "SteuerZuKonto";
        private const string DMS_USTIDZUGP = "UStIdzuGP";
        private const string DMS_STEUERINFOSZUGP = "SteuerInfoszuGP";
        private const string DATA_ENVIRONMENT_DEFAULT = "Torderel.DataEnvironment.Default";
    }
}
