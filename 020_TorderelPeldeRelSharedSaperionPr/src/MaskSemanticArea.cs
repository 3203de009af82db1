/*
 * Fills an area name on an index form from the area number the user entered. Execute passes a
 * non-null mask to ExecuteSemanticForMask. That method reads the number from ARP_BEREICH_ID, looks
 * up the area record through a data access object that is created on first use, and writes its
 * description into ARP_BEREICH_BEZ. An empty or non-numeric number clears both fields. Execute
 * drops the boolean result.
 */
using System.Linq;
using Torderel.PeldeRel.Shared.Saperion.Data;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Presentation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;
using Torderel.PeldeRel.Shared.Saperion.Presentation.UtilityHelper;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    [DmsService(typeof(IMaskSemanticBase), Argument = "Area_MaskSemantic")]
    public class MaskSemanticArea : MaskBaseService, IMaskSemanticBase
    {
        private IDmsDataModelAccess<IArea> _areaDataModelAccess;
        private IDmsDataModelAccessService _dataModelAccessService;

        /// <summary>
        /// Created on first read from the data model service and cached, so every later lookup
        /// reuses the same access object.
        /// </summary>
        public IDmsDataModelAccess<IArea> AreaDataAccess
        {
            get
            {
                return _areaDataModelAccess ??
                   (_areaDataModelAccess = DataModelAccessService.AsDataModelAccess<IArea>());
            }
        }

        private IDmsDataModelAccessService DataModelAccessService
        {
            get
            {
                // Asks the service provider only while the cached field is still null, then keeps
                // the result for all later calls.
                return (_dataModelAccessService = _dataModelAccessService ??
                        DmsServiceProvider.GetService<IDmsDataModelAccessService>(null));
            }
        }

        /// <summary>
        /// Execution of a MaskSemantic for a specific mask and the specified control
        /// </summary>
        /// <param name="sourceField"></param>
        /// <param name="nativeMask"></param>
        public void Execute(string sourceField, Saperion.IMask nativeMask)
        {
            var result = false;
            if (nativeMask != null)
            {
                result = ExecuteSemanticForMask(sourceField, nativeMask);
            }
        }

        private bool ExecuteSemanticForMask(string sourceField, Saperion.IMask nativeMask)
        {
            // With a named source field, both area fields must exist on the mask or nothing is
            // changed. With an empty source field the check is skipped, idFieldValue stays empty,
            // and both fields are cleared further down.
            if (!string.IsNullOrEmpty(sourceField) && (!FieldExists(nativeMask, "ARP_BEREICH_ID") ||
                !FieldExists(nativeMask, "ARP_BEREICH_BEZ")))
                return false;

            var result = false;
            var idFieldValue = string.Empty;
            var areaNamefieldvalue = GetSafeFieldValue("ARP_BEREICH_BEZ", nativeMask);

            if (sourceField == "ARP_BEREICH_ID")
            {
                idFieldValue = GetSafeFieldValue("ARP_BEREICH_ID", nativeMask);
            }

            // Editing the name field re-reads the number only when the name is not empty. An
            // emptied name leaves idFieldValue empty, so both fields are cleared below.
            if (sourceField == "ARP_BEREICH_BEZ" &&
                !string.IsNullOrEmpty(areaNamefieldvalue))
            {
                idFieldValue = GetSafeFieldValue("ARP_BEREICH_ID", nativeMask);
            }
             
            // read Area from Database and set the name ...

            if (!string.IsNullOrEmpty(idFieldValue))
            {
                int areaId;
                // For example, "12" parses to 12 and the area with that identifier is looked up,
                // while "1a" fails to parse and both fields are cleared.
                if (int.TryParse(idFieldValue, out areaId))
                {
                    // Only records whose SysIndexState is below 65000 are considered. When no
                    // record matches, the mask is left unchanged and the result stays false.
                    var area = AreaDataAccess.ReadSingle(a => a.Identifier == areaId && a.SysIndexState < 65000);
                    if (area != null)
                    {
                        result = SetFieldByName("ARP_BEREICH_BEZ", nativeMask, area.Description);
                    }
                }
                else
                {
                    // Strings in der ID loeschen
                    result = SetFieldByName("ARP_BEREICH_ID", nativeMask, string.Empty);
                    // The result is true only if both fields were written.
                    result &= SetFieldByName("ARP_BEREICH_BEZ", nativeMask, string.Empty);
                }
            }
            else
            {
                //Feld leeren
                result = SetFieldByName("ARP_BEREICH_ID", nativeMask, string.Empty);
                // The result is true only if both fields were written.
                result &= SetFieldByName("ARP_BEREICH_BEZ", nativeMask, string.Empty);
            }

            return result;
        }
    }
}
