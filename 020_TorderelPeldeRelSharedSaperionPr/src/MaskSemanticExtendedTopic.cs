/*
 * Fills a form from a chosen extended topic. When BETREFF_EXT names a stored topic, its area,
 * folder, register, inbound and outbound document data and reference-file flag are copied onto the
 * mask, and the folder subject WI_BEZ is built from the topic text. A state object tied to the
 * control's window handle keeps an IsTopicSaved flag. That flag decides whether the subject in
 * BETREFF is added to WI_BEZ, and it stops the subject from being added more than once.
 * EnableTopic locks or unlocks the BETREFF control according to configuration. The two
 * configuration helpers supply default inbound and outbound type names.
 */
using System;
using System.Linq;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Presentation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Saperion.Data;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    [DmsService(typeof(IMaskSemanticBase), Argument = "ExtendedTopic_MaskSemantic")]
    public class MaskSemanticExtendedTopic : MaskBaseService, IMaskSemanticBase
    {
        /// <summary>
        /// Section and key read by EnableTopic. If the key is missing, "TRUE" is used, which locks
        /// the subject control.
        /// </summary>
        private const string ConfigurationSectionTopic = "TORDEREL MaskControlSetting";
        private const string ConfigutationKeyTopicDisabled = "DisableBETREFF";

        /// <summary>
        /// Section that holds both the pointer keys below and the entries they point to.
        /// </summary>
        private const string WorkflowConfigurationSection = "TORDEREL MACRO DEFAULTS";

        /// <summary>
        /// Pointer key whose value names another key in the same section. The standard key is the
        /// fallback when the pointer key is missing.
        /// </summary>
        private const string WorkflowOutboundDefinitionKey = "USED_PA_ARTBEZ_BY_PA_CHECK";
        private const string WorkflowOutboundStandardKey = "PA_ARTBEZ_BRIEF";

        /// <summary>
        /// Inbound counterparts of the outbound pointer key and fallback key above.
        /// </summary>
        private const string WorkflowInboundDefinitionKey = "USED_PE_ARTBEZ_BY_PE_CHECK";
        private const string WorkflowInboundStandardKey = "PE_ARTBEZ_BRIEF";

        private IDmsDataModelAccess<IExtendedTopic> _extendedTopicDataModelAccess;
        private IDmsDataModelAccessService _dataModelAccessService;
        private IDmsConfigurationHandler _dmsConfigurationHandler;

        /// <summary>
        /// Created on first read from the data model service and then cached.
        /// </summary>
        public IDmsDataModelAccess<IExtendedTopic> ExtendedTopicDataAccess
        {
            get
            {
                return _extendedTopicDataModelAccess ??
                    (_extendedTopicDataModelAccess = DataModelAccessService.AsDataModelAccess<IExtendedTopic>());
            }
        }

        private IDmsDataModelAccessService DataModelAccessService
        {
            get { return (_dataModelAccessService = _dataModelAccessService ?? DmsServiceProvider.GetService<IDmsDataModelAccessService>(null)); }
        }

        private IDmsConfigurationHandler DmsConfigurationHandler
        {
            get { return (_dmsConfigurationHandler = _dmsConfigurationHandler ?? DmsServiceProvider.GetService<IDmsConfigurationHandler>(null)); }
        }

        /// <summary>
        /// Execution of a MaskSemantic for a specfic mask and the specified control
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
            var result = false;

            var subjectFieldValue = GetSafeFieldValue("WI_BEZ", nativeMask);
            
            if (sourceField == "BETREFF_EXT")
            {
                // save the current value before everything is overwritten by extended topics ...
                string sourceValue = GetSafeFieldValue(sourceField, nativeMask);
                
                // The per-control state object is found through the window handle of the
                // BETREFF_EXT control, so the IsTopicSaved flag stays with that control across
                // calls.
                var parentWindowHandle = FindControlByName(nativeMask, sourceField).HWnd;
                var statefulObject = GetStateObjectViaControl(parentWindowHandle);
                // This text comes from the state object, not from sourceValue. It is used only to
                // test whether a valid topic was already present.
                var extendedFieldValueFromControl = statefulObject["BETREFF_EXT"];

                var isTopicValid = false;
                // A topic is validated only while nothing is marked as saved yet. If the stored
                // text names an existing topic, the flag is set now, and the subject in BETREFF is
                // then not added to WI_BEZ.
                if (!statefulObject.IsTopicSaved)
                {
                    isTopicValid = CheckTopicValid(extendedFieldValueFromControl);
                }

                if (isTopicValid)
                    statefulObject.IsTopicSaved = true;

                if (!string.IsNullOrEmpty(sourceValue))
                {
                    // Only topics whose SysIndexState is below 65000 are read. If no topic has
                    // this name, the subject control is unlocked instead of any fields being
                    // filled.
                    var topic = ExtendedTopicDataAccess.ReadSingle(t => t.Name == sourceValue && t.SysIndexState < 65000);

                    if (topic != null)
                    {
                        // Passing false locks BETREFF while a topic is active, but only if the
                        // DisableBETREFF setting is TRUE.
                        EnableTopic(nativeMask, false);
                        // Each later write is combined with &=, so the result is true only if
                        // every field was written.
                        result = SetFieldByName("ARP_BEREICH_ID", nativeMask, Convert.ToString(topic.Area.Identifier));
                        result &= SetFieldByName("ARP_ORDNER_ID", nativeMask, Convert.ToString(topic.Folder.Identifier));
                        result &= SetFieldByName("ARP_REGISTER_ID", nativeMask, Convert.ToString(topic.Register.Identifier));

                        result &= SetFieldByName("ARP_BEREICH_BEZ", nativeMask, Convert.ToString(topic.Area.Description));
                        result &= SetFieldByName("ARP_ORDNER_BEZ", nativeMask, Convert.ToString(topic.Folder.Name));
                        result &= SetFieldByName("ARP_REGISTER_BEZ", nativeMask, Convert.ToString(topic.Register.Name));

                        result &= SetFieldByName("PE_DOKUART_NR", nativeMask, Convert.ToString(topic.InboundDocumentType.Number));
                        result &= SetFieldByName("PE_DOKUART_BEZ", nativeMask, Convert.ToString(topic.InboundDocumentType.Name));
                        result &= SetFieldByName("PE_ABSENDER_BEZ", nativeMask, Convert.ToString(topic.InboundAddressorRecipient));
                        result &= SetFieldByName("PE_CHECK", nativeMask, topic.InboundStatus ? "1" : "0");
                        // When inbound is active, the type name and the date are filled only if
                        // they are still empty, so values the user entered are kept. The date uses
                        // the current culture's short date format.
                        if (topic.InboundStatus)
                        {
                            result &= SetFieldByName("PE_CHECK", nativeMask, "1");

                            // GetInboundTypeConfigurationValue returns an empty string if the
                            // pointed-to entry is missing.
                            if (string.IsNullOrEmpty(GetSafeFieldValue("PE_ART_BEZ", nativeMask)))
                            {
                                result &= SetFieldByName("PE_ART_BEZ", nativeMask, GetInboundTypeConfigurationValue());
                            }

                            if (string.IsNullOrEmpty(GetSafeFieldValue("PE_DATUM", nativeMask)))
                            {
                                result &= SetFieldByName("PE_DATUM", nativeMask, DateTime.Now.ToShortDateString());
                            }
                        }
                        else
                        {
                            result &= SetFieldByName("PE_CHECK", nativeMask, "0");
                        }

                        result &= SetFieldByName("PA_DOKUART_NR", nativeMask, Convert.ToString(topic.OutboundDocumentType.Number));
                        result &= SetFieldByName("PA_DOKUART_BEZ", nativeMask, Convert.ToString(topic.OutboundDocumentType.Name));
                        result &= SetFieldByName("PA_EMPFAENGER_BEZ", nativeMask, Convert.ToString(topic.OutboundAddressorRecipient));
                        // The outbound block follows the same rules as the inbound block: PA_CHECK
                        // mirrors OutboundStatus, and the type name and date are filled only when
                        // they are empty.
                        if (topic.OutboundStatus)
                        {
                            result &= SetFieldByName("PA_CHECK", nativeMask, "1");

                            if (string.IsNullOrEmpty(GetSafeFieldValue("PA_ART_BEZ", nativeMask)))
                            {
                                result &= SetFieldByName("PA_ART_BEZ", nativeMask, GetOutboundTypeConfigurationValue());
                            }

                            if (string.IsNullOrEmpty(GetSafeFieldValue("PA_DATUM", nativeMask)))
                            {
                                result &= SetFieldByName("PA_DATUM", nativeMask, DateTime.Now.ToShortDateString());
                            }
                        }
                        else
                        {
                            result &= SetFieldByName("PA_CHECK", nativeMask, "0");
                        }

                        result &= SetFieldByName("HANDAKTE_CHECK", nativeMask, topic.IsReferenceFile ? "1" : "0");

                        // Topic text and current folder subject are joined by a single space and
                        // trimmed. For example, "Tax" and "Returns" give "Tax Returns". An empty
                        // subject gives just "Tax". The text of the topic this control held before
                        // (the state's BETREFF_EXT) is first taken off the front of the subject, so
                        // running again or switching topics does not add topic text once more.
                        var previousTopic = ExtendedTopicDataAccess.Read(t => t.Name == extendedFieldValueFromControl).FirstOrDefault();
                        var previousText = previousTopic != null ? (previousTopic.TopicExtension ?? string.Empty).Trim() : string.Empty;
                        if (previousText.Length > 0 && (subjectFieldValue.Trim() + " ").StartsWith(previousText + " ", StringComparison.Ordinal))
                            subjectFieldValue = subjectFieldValue.Trim().Substring(previousText.Length);
                        var foldertopic = (topic.TopicExtension.Trim() + " " + subjectFieldValue.Trim()).Trim();
                        // The BETREFF subject is appended only on the first fill and only when
                        // SaveTopic is set. For example, "Tax Returns" with subject "Notice"
                        // becomes "Tax Returns Notice".
                        if (!statefulObject.IsTopicSaved && DmsConfigurationHandler.SaveTopic)
                        {
                            var subjectValueStateFul = GetSafeFieldValue("BETREFF", nativeMask).Trim();
                            foldertopic += " ";
                            foldertopic = (foldertopic + subjectValueStateFul).Trim();
                        }
                        result &= SetFieldByName("WI_BEZ", nativeMask, foldertopic);

                        // The assignment evaluates to true, so this marks the topic as saved
                        // without changing the result. Later topic changes on this control then
                        // skip the BETREFF append.
                        result &= (statefulObject.IsTopicSaved = true);
                    }
                    else
                    {
                        // No stored topic matches, so the subject control is unlocked regardless
                        // of configuration.
                        EnableTopic(nativeMask, true);
                    }
                }
                else
                {
                    // An empty topic field also unlocks the subject control.
                    EnableTopic(nativeMask, true);
                }
            }

            // Source fields other than BETREFF_EXT change nothing and return false.
            return result;
        }

        /// <summary>
        /// Returns if the passt text is a valid extended topic
        /// </summary>
        /// <param name="extendedTopic"></param>
        /// <returns></returns>
        private bool CheckTopicValid(string extendedTopic)
        {
            // Null or empty text is never a valid topic.
            if (string.IsNullOrEmpty(extendedTopic))
                return false;

            // Unlike the lookup in ExecuteSemanticForMask, this query does not filter on
            // SysIndexState, so any topic with this name counts.
            var readTopics = ExtendedTopicDataAccess.Read(t => t.Name == extendedTopic);
            if (readTopics.FirstOrDefault() != null)
                return true;

            return false;
        }

        /// <summary>
        /// Enables or disables the subject field based on the config setting
        /// </summary>
        /// <param name="nativeMask"></param>
        /// <param name="tryEnable">force at least try to enable</param>
        private void EnableTopic(Saperion.IMask nativeMask, bool tryEnable)
        {
            if (nativeMask != null)
            {
                var subjectControl = FindControlByName(nativeMask, "BETREFF");

                if (subjectControl != null)
                {
                    // The setting is compared case-insensitively through ToUpper. The control is
                    // locked only when the setting is TRUE and tryEnable is false, and every other
                    // combination enables it.
                    if (DmsConfigurationHandler.GetConfigurationValue(ConfigurationSectionTopic, ConfigutationKeyTopicDisabled, "TRUE").ToUpper().Equals("TRUE") && !tryEnable)
                        subjectControl.Enabled = false;
                    else
                        subjectControl.Enabled = true;
                }
            }
        }

        private string GetOutboundTypeConfigurationValue()
        {
            var value = string.Empty;

            // The lookup works in two steps. First the pointer key is read, defaulting to
            // PA_ARTBEZ_BRIEF. Then the entry named by that value is read from the same section,
            // defaulting to an empty string.
            var valueRetrieved =
                DmsConfigurationHandler.GetConfigurationValue(WorkflowConfigurationSection, WorkflowOutboundDefinitionKey,
                                                              WorkflowOutboundStandardKey);

            if (!string.IsNullOrEmpty(valueRetrieved))
            {
                value = DmsConfigurationHandler.GetConfigurationValue(WorkflowConfigurationSection, valueRetrieved,
                                                                      string.Empty);
            }

            return value;
        }

        private string GetInboundTypeConfigurationValue()
        {
            var value = string.Empty;

            // Inbound version of the same two-step lookup, defaulting to PE_ARTBEZ_BRIEF in the
            // first step.
            var valueRetrieved = DmsConfigurationHandler.GetConfigurationValue(WorkflowConfigurationSection, WorkflowInboundDefinitionKey, WorkflowInboundStandardKey);

            if (!string.IsNullOrEmpty(valueRetrieved))
            {
                value = DmsConfigurationHandler.GetConfigurationValue(WorkflowConfigurationSection, valueRetrieved, string.Empty);
            }

            return value;
        }
    }
}
