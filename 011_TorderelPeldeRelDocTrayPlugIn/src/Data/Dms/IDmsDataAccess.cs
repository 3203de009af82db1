#region

using System.Collections.Generic;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;
using Torderel.Framework.PresentationModel;

#endregion

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    /// <summary>
    /// Provides members for accessing the DMS database.
    /// </summary>
    public interface IDmsDataAccess
    {
        /// <summary>
        /// Reads the document status.
        /// </summary>
        IList<IDocumentStatus> ReadDocumentStatus();

        /// <summary>
        /// Reads the document status for business orders (BO).
        /// </summary>
        IList<IDocumentStatus> ReadBoDocumentStatus();

        /// <summary>
        /// Reads the belegstatus.
        /// </summary>
        IList<IBelegStatus> ReadBelegStatus();

        /// <summary>
        /// Reads the vertragstatus.
        /// </summary>
        IList<IVertragStatus> ReadVertragStatus();

        /// <summary>
        /// Reads the betreff-knigge.
        /// </summary>
        IList<IBetreffKnigge> ReadBetreffKnigge();

        /// <summary>
        /// Reads the betreff.
        /// </summary>
        IList<IBetreff> ReadBetreff();

        /// <summary>
        /// Reads the bereich.
        /// </summary>
        IList<IBereich> ReadBereich();

        /// <summary>
        /// Reads the ordner.
        /// </summary>
        /// <param name="bereich">The bereich.</param>
        IList<IOrdner> ReadOrdner(string bereich);

        /// <summary>
        /// Reads the register.
        /// </summary>
        /// <param name="bereich">The bereich.</param>
        /// <param name="ordner">The ordner.</param>
        IList<IRegister> ReadRegister(string bereich, string ordner);

        /// <summary>
        /// Reads the zugriffsliste.
        /// </summary>
        IList<IZugriffsliste> ReadZugriffsliste();

        /// <summary>
        /// Reads the worker.
        /// </summary>
        /// <param name="mandantGuid">The mandant id.</param>
        IList<IWorker> ReadWorker(string mandantGuid);

        /// <summary>
        /// Reads the worker by mandant id.
        /// </summary>
        /// <param name="mandantId">The mandant id.</param>
        IList<IWorker> ReadWorkerByMandantId(string mandantId);

        /// <summary>
        /// Reads the auftrag.
        /// </summary>
        /// <param name="mandantNr">The mandant nr.</param>
        IList<IAuftrag> ReadAuftrag(string mandantNr);

        /// <summary>
        /// Reads the vorgang.
        /// </summary>
        /// <param name="mandantNr">The mandant nr.</param>
        IList<IDmsBaseField> ReadVorgang(string mandantNr);

        /// <summary>
        /// Reads the projekt.
        /// </summary>
        /// <param name="mandantNr">The mandant nr.</param>
        IList<IDmsBaseField> ReadProjekt(string mandantNr);

        /// <summary>
        /// Reads the auftragsakte.
        /// </summary>
        /// <param name="mandantNr">The mandant nr.</param>
        IList<IDmsBaseField> ReadAuftragsakte(string mandantNr);

        /// <summary>
        /// Reads the mandant.
        /// </summary>
        /// <param name="mandantNr">The mandant nr.</param>
        IList<IMandant> ReadMandant(string mandantNr);

        /// <summary>
        /// Reads all mandanten.
        /// </summary>
        IList<IMandant> ReadAlleMandanten();

        /// <summary>
        /// Reads the mandant bo vorbelegung.
        /// </summary>
        IMandantBoVorbelegung ReadMandantBoVorbelegung();

        /// <summary>
        /// Reads the business partners for a client and a type of business partner.
        /// </summary>
        /// <param name="mandantNr">The client number.</param>
        /// <param name="businessPartnerType">Type of the business partner.</param>
        /// <returns>All business partners.</returns>
        IList<IDmsBaseField> ReadBusinessPartner(string mandantNr, string businessPartnerType);

        /// <summary>
        /// Reads the specified business partner.
        /// </summary>
        /// <param name="companyNumber">The company number.</param>
        /// <param name="businessPartnerNumber">The business partner number.</param>
        IBusinessPartner ReadSpecifiedBusinessPartner(string companyNumber, string businessPartnerNumber);

        /// <summary>
        /// Reads the business partner types.
        /// </summary>
        IList<IBusinessPartnerType> ReadBusinessPartnerTypes();

        /// <summary>
        /// Reads the sachkonten.
        /// </summary>
        /// <param name="mandantNr">The mandant nr.</param>
        IList<IDmsBaseField> ReadSachkonto(string mandantNr);

        /// <summary>
        /// Reads the articles.
        /// </summary>
        /// <param name="mandantNr">The mandant nr.</param>
        IList<IDmsBaseField> ReadArtikel(string mandantNr);

        /// <summary>
        /// Reads the costs.
        /// </summary>
        /// <param name="mandantNr">The mandant nr.</param>
        /// <param name="kostIdentifier">The kost identifier.</param>
        IList<IDmsBaseField> ReadKost(string mandantNr, string kostIdentifier);

        /// <summary>
        /// Checks the user id.
        /// </summary>
        /// <param name="pnr">The pnr.</param>
        /// <param name="errorCode">The error code.</param>
        /// <param name="userName">Name of the user.</param>
        void CheckUserId(string pnr, out int errorCode, out string userName);

        /// <summary>
        /// Reads the benutzer.
        /// </summary>
        IList<IBenutzer> ReadBenutzer();

        /// <summary>
        /// Reads the BO benutzer.
        /// </summary>
        IList<IBenutzer> ReadBoBenutzer();

        ///<summary>
        /// Browse multiple selection of users.
        ///</summary>
        ///<param name="uiWorkItem">Temporary workitem of opening dialog.</param>
        ///<param name="currentSelection">Users that are currently selected in the input control.</param>
        ///<returns>Selected users pnr list.</returns>
        IList<string> BrowseMultipleUsers(UIWorkItem uiWorkItem, IList<string> currentSelection);

        /// <summary>
        /// Reads the reference numbers.
        /// </summary>
        IList<IAktenzeichen> ReadReferenceNumbers();

        /// <summary>
        /// Reads only active reference numbers (not completed ones).
        /// </summary>
        IList<IAktenzeichen> ReadActiveReferenceNumbers();

        /// <summary>
        /// Reads the reference number for the specified reference number.
        /// </summary>
        /// <param name="referenceNumber">The reference number.</param>
        /// <returns>The reference number</returns>
        IAktenzeichen ReadReferenceNumberById(string referenceNumber);

        /// <summary>
        /// Gets the list of all occasions.
        /// </summary>
        IList<IEreignis> ReadAllOccasions();

        /// <summary>
        /// Gets the list of all active courses of lectures.
        /// </summary>
        IList<ILehrgang> ReadAllActiveCoursesOfLecture();

        /// <summary>
        /// Gets the list of all active persons.
        /// </summary>
        IList<IPerson> ReadAllActivePersons();

        /// <summary>
        /// Gets the list of all priorities.
        /// </summary>
        IList<IPrioritaet> ReadAllPriorities();

        /// <summary>
        /// Gets the list off all places of finding.
        /// </summary>
        IList<IFundstelle> ReadAllPlacesOfFinding();
    }
}
