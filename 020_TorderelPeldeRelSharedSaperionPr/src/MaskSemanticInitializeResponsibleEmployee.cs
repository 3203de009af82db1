/*
 * Starts a follow-up semantic for the responsible employee when a form is initialized. It resolves
 * the context container for the given mask and continues only when the application context is
 * known. It then converts the mask to its native form, maps the child control's window handle to a
 * control id, and hands both to the IMaskSemanticErlediger service. Every step is logged inside
 * one recorder scope, and a null mask is only logged as a warning.
 */
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Presentation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;
using IMask = Torderel.PeldeRel.Shared.Saperion.IMask;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    [DmsService(typeof(IDmsMaskInitializationStrategy), Argument = "ResponsibleEmployee")]
    public class MaskSemanticInitializeResponsibleEmployee : MaskBaseService, IDmsMaskInitializationStrategy
    {
        public void Execute(object saperionMask, int hwndChildControl)
        {
            // The scope wraps the whole method, so all information entries share it and it is
            // disposed on every exit path.
            using (var scope = DmsRecorder.RecordScope(Reasons.ProcessingForeignSoftware, OpCodes.MaskSemanticsModule.Execute, "{0} | {1}", (saperionMask != null) ? saperionMask.ToString() : "<null>", hwndChildControl))
            {
                if (saperionMask != null)
                {
                    var contextContainer = GetContextContainer(saperionMask);
                    // Without a container, or with an unknown application context, the method only
                    // logs and returns.
                    if (contextContainer != null && contextContainer.Application != ApplicationContext.UnknownContext)
                    {
                        scope.RecordInformation("ContextContainer found, ApplicationContext is {0}", contextContainer.Application);
                        var maskSemantics = DmsServiceProvider.GetService<IMaskSemanticErlediger>();
                        var mask = ToNative<IMask>(typeof(Mask), saperionMask);
                        // If the service or the native mask is missing, the method ends silently
                        // without a log entry.
                        if (maskSemantics != null && mask != null)
                        {
                            var controlId = GetControlIdByWindowHandleChildControl(mask, hwndChildControl);
                            scope.RecordInformation("Setting ContextContainer for MaskSemantics");
                            // The context container must be set before PerformErledigerSemantic
                            // runs, because that call receives only the mask and the control id.
                            maskSemantics.SetContextContainer(contextContainer);
                            maskSemantics.PerformErledigerSemantic(saperionMask, controlId);
                        }
                    }
                    else
                    {
                        scope.RecordInformation("No ContextContainer found - Exiting");
                    }
                }
                else
                {
                    DmsRecorder.RecordWarning(Reasons.ProcessingForeignSoftware, OpCodes.MaskSemanticsModule.Execute, null, "Warning - No Mask object - Exiting");
                }
            }
        }
    }
}
