/*
 * Answers whether a mask field has a fixed default preset and what that preset is. The mask's
 * definition comes from the mask serializer service as a model whose field list is searched by
 * exact name; a non-empty DefaultPreset is the answer, anything else means no preset.
 * FieldHasFixedPreset is a yes/no wrapper over GetFixedPresetFromField, and exceptions from the
 * lookup are recorded and rethrown instead of being read as "no preset".
 */
using System;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;


namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    /// <summary>
    /// Class <see cref="MaskMetaInformationService"/>
    /// </summary>
    [DmsService(typeof(IMaskMetaInformationService))]
    public class MaskMetaInformationService : IMaskMetaInformationService
    {
        /// <summary>
        /// Method <see cref="FieldHasFixedPreset"/>
        /// </summary>
        /// <param name="nativeMask"></param>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public bool FieldHasFixedPreset(IMask nativeMask, string fieldName)
        {
            // A null mask counts as having no preset and is not traced.
            if (null == nativeMask)
            {
                return false;
            }

            bool hasPreset = false;

            using (var scope = DmsRecorder.RecordScope(
                    Reasons.FunctionTrace,
                    OpCodes.SaperionMaskSerialization.GetFixedPresetFromField,
                    "{0} | {1}",
                    nativeMask.Name, fieldName)
                    )
            {
                scope.RecordInformation("Calling 'GetFixedPreset'-Method");
                // True exactly when the preset string is neither null nor empty; an exception from
                // GetFixedPresetFromField leaves this method after the scope is disposed.
                hasPreset = !String.IsNullOrEmpty(GetFixedPresetFromField(nativeMask, fieldName));
                scope.RecordInformation("Field {0} has a preset: {1}", fieldName, hasPreset);
                scope.SetScopeReturnValue(hasPreset);
            }

            return hasPreset;
        }

        /// <summary>
        /// Method <see cref="GetFixedPresetFromField"/>
        /// </summary>
        /// <param name="nativeMask"></param>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public string GetFixedPresetFromField(IMask nativeMask, string fieldName)
        {
            var preset = String.Empty;
            if (nativeMask == null)
            {
                return string.Empty;
            }
            
            var maskName = nativeMask.Name;

            using (var scope =
                DmsRecorder.RecordScope(
                    Reasons.FunctionTrace,
                    OpCodes.SaperionMaskSerialization.GetFixedPresetFromField,
                    "{0} | {1}", maskName, fieldName))
            {
                try
                {
                    scope.RecordInformation("Trying to read cache for mask {0}", maskName);
                    // The serializer service is asked on every call; it decides whether the cached
                    // model or the mask file is read.
                    var model = ReadFromCache(nativeMask);

                    if (model != null)
                    {
                        scope.RecordInformation("Trying to read get field {0} from serialized object", fieldName);
                        // String == compares ordinally and case-sensitively, so "Name" and "NAME"
                        // are different fields; if several fields share a name, Find returns the
                        // first.
                        var field = model.FieldCollection.Fields.Find(f => f.FieldName == fieldName);

                        // A field with an empty DefaultPreset is treated like a missing field and
                        // the result stays empty.
                        if (field != null && false == String.IsNullOrEmpty(field.DefaultPreset))
                        {
                            preset = field.DefaultPreset;
                            scope.RecordInformation("Preset for field {0} is {1}", fieldName, preset);
                        }
                        else
                        {
                            scope.RecordInformation("No information found for field {0}", fieldName);
                        }
                    }
                    else
                    {
                        scope.RecordInformation("No information found for mask {0}", maskName);
                    }
                }
                catch (Exception ex)
                {
                    // Failures from ReadFromCache are recorded there and again here before being
                    // rethrown to the caller.
                    DmsRecorder.RecordError(OpCodes.SaperionMaskSerialization.GetFixedPresetFromField, ex);

                    throw;
                }

                scope.SetScopeReturnValue(preset);
            }

            return preset;
        }

        /// <summary>
        /// Reads serialized Mask from cache with given mask name.
        /// </summary>
        /// <param name="maskName">Mask name.</param>
        /// <returns>The serialized mask as <see cref="PeldeRelMaskModel"/>.</returns>
        /// <exception cref="Exception">If deserialization failed.</exception>
        private PeldeRelMaskModel ReadFromCache(IMask maskName)
        {
            try
            {
                // Errors raised here are recorded and rethrown; the serializer records and
                // swallows most of its own failures and returns a model.
                return SerializerService.SerializeMaskInformation(maskName);
            }
            catch (Exception ex)
            {
                DmsRecorder.RecordError(OpCodes.SaperionMaskSerialization.ReadFromCache, ex);
                throw;
            }
        }

        /// <summary>
        /// Resolved on first access; a null result from the provider is asked for again on the next
        /// access.
        /// </summary>
        private IDmsMaskSerializerService SerializerService
        {
            get
            {
                return _serializerService ?? (_serializerService = DmsServiceProvider.GetService<IDmsMaskSerializerService>());
            }
        }

        private IDmsMaskSerializerService _serializerService;
    }
}
