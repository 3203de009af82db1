/*
 * Fills the mask's temporary subject field when it is blank or holds only a TRUE/FALSE text,
 * building the subject from the format rule of the extended topic named on the mask.
 * InitializeTemporaryTopic decides whether to write, CreateTopicByMaskValues finds the topic
 * record and falls back to a configured or built-in rule, and EvaluateFormatRule turns the rule
 * into text. A rule is a '+'-joined list of mask field names and double-quoted literals. Before
 * the rule is split, its year/month segment is reduced to whichever of the two fields has a value.
 * As the format-rule semantic (FormatRule_MaskSemantic), Execute writes the built subject into BETREFF
 * and TMP_BETREFF_SAVED. Service and data access objects are resolved on first use and cached in fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Saperion.Data;
using Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants;
using Torderel.PeldeRel.Shared.Saperion.Presentation.UtilityHelper;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation.MaskSemantics
{
    [Torderel.PeldeRel.Shared.Interfaces.DmsService(typeof(IMaskSemanticInitialValuesCorrection))]
    [Torderel.PeldeRel.Shared.Interfaces.DmsService(typeof(IMaskSemanticBase), Argument = InterfaceTypeArguments.MaskSemantics.FormatRule)]
    public class MaskSemanticInitialValuesCorrection : MaskBaseService, IMaskSemanticInitialValuesCorrection, IMaskSemanticBase
    {
        private Torderel.PeldeRel.Shared.Interfaces.Services.Data.IDmsDataModelAccessService _dataModelAccessService;

        private Torderel.PeldeRel.Shared.Saperion.Data.IDmsConfigurationHandler _dmsConfigurationHandler;

        private Torderel.PeldeRel.Shared.Interfaces.Services.Data.IDmsDataModelAccess<Torderel.PeldeRel.Shared.Interfaces.DomainModel.IExtendedTopic> _extendedTopicDataModelAccess;

        /// <summary>
        /// Built-in default when the topic has no rule of its own, no AlternativeFormattingRule is
        /// configured and the old ordering is not switched on; year/month comes before WI_BEZ.
        /// </summary>
        private const string FallbackRuleNew = "BETREFF_EXT+\" \"+VJ+\"/\"+VM+\" \"+WI_BEZ";
        /// <summary>
        /// Same parts as FallbackRuleNew, but with WI_BEZ placed before the year/month pair.
        /// </summary>
        private const string FallbackRuleOld = "BETREFF_EXT+\" \"+WI_BEZ+\" \"+VJ+\"/\"+VM";
        /// <summary>
        /// Matches the whole VJ+"/"+VM segment, tolerating whitespace around the plus signs, so
        /// ClearStandardFormatRule can replace it in one step.
        /// </summary>
        private const string Regex = "(VJ[\\s]*[\\+][\\s]*[\\\"][\\s]*[/][\\\"][\\s]*[\\+][\\s]*VM)";

        public IDmsDataModelAccess<IExtendedTopic> ExtendedTopicDataAccess
        {
            get
            {
                // Built from DataModelAccessService on first access and reused afterwards;
                // DataModelAccessService and DmsConfigurationHandler are cached the same way.
                return _extendedTopicDataModelAccess
                       ?? (_extendedTopicDataModelAccess = DataModelAccessService.AsDataModelAccess<IExtendedTopic>());
            }
        }

        private IDmsDataModelAccessService DataModelAccessService
        {
            get
            {
                return _dataModelAccessService ?? (_dataModelAccessService = DmsServiceProvider.GetService<IDmsDataModelAccessService>());
            }
        }

        private IDmsConfigurationHandler DmsConfigurationHandler
        {
            get
            {
                return _dmsConfigurationHandler
                       ?? (_dmsConfigurationHandler = Torderel.PeldeRel.Shared.Interfaces.DmsServiceProvider.GetService<IDmsConfigurationHandler>());
            }
        }

        public void InitializeTemporaryTopic(Torderel.PeldeRel.Shared.Saperion.IMask nativeMask)
        {
            if (nativeMask != null)
            {
                string temporarySubject = ((NullOrEmptyUnawareString)GetSafeFieldValue(Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants.MaskConstants.TemporaryFieldNames.ExtendedTopic, nativeMask)).Value;
                temporarySubject = temporarySubject.Trim();
                // Only a blank value or a bare TRUE/FALSE text in any casing counts as unset; any
                // other saved subject is left untouched.
                if (string.IsNullOrEmpty(temporarySubject) || temporarySubject.ToUpper().Equals(Boolean.TrueString.ToUpper()) || temporarySubject.ToUpper().Equals(Boolean.FalseString.ToUpper()))
                {
                    // Without an extended topic name on the mask there is no rule to look up, so
                    // nothing is written.
                    if (!string.IsNullOrEmpty(((NullOrEmptyUnawareString)GetSafeFieldValue(Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants.MaskConstants.FieldNames.ExtendedTopic.Name, nativeMask)).Value))
                    {
                        string newTemporarySubject = CreateTopicByMaskValues(nativeMask);
                        // An empty result, for example when no topic record matches, leaves the
                        // temporary field as it was.
                        if (!string.IsNullOrEmpty(newTemporarySubject))
                        {
                            SetFieldByName(Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants.MaskConstants.TemporaryFieldNames.ExtendedTopic, nativeMask, newTemporarySubject);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The format-rule semantic: builds the subject BETREFF from the topic's format rule and keeps it in
        /// TMP_BETREFF_SAVED, which MaskControl compares with BETREFF before it builds the subject again.
        /// </summary>
        public void Execute(string sourceField, Torderel.PeldeRel.Shared.Saperion.IMask nativeMask)
        {
            string subject = nativeMask != null ? CreateTopicByMaskValues(nativeMask) : string.Empty;
            if (!string.IsNullOrEmpty(subject))
            {
                SetFieldByName(Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants.MaskConstants.FieldNames.ExtendedTopic.Topic, nativeMask, subject);
                SetFieldByName(Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants.MaskConstants.TemporaryFieldNames.ExtendedTopic, nativeMask, subject);
            }
        }

        private string CreateTopicByMaskValues(Torderel.PeldeRel.Shared.Saperion.IMask nativeMask)
        {
            // get extended topic of current mask
            string currentExtendedTopic = GetSafeFieldValue(Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants.MaskConstants.FieldNames.ExtendedTopic.Name, nativeMask);
            string topicText = string.Empty;
            if (!string.IsNullOrEmpty(currentExtendedTopic))
            {
                // Takes the first record whose name equals the mask value and whose SysIndexState
                // is below 65000; if there is none, the method returns an empty string.
                IExtendedTopic myExtendedTopic =
                    ExtendedTopicDataAccess.Read(
                        e => e.Name == currentExtendedTopic && e.SysIndexState < 65000).FirstOrDefault();
                if (myExtendedTopic != null)
                {
                    // read format rule
                    string formatRule = myExtendedTopic.FormatRule;

                    // use fallback rule if no format rule is given
                    // to find out which format rule is given
                    // we need some kind of configuration of how the format rule should look
                    if (string.IsNullOrEmpty(formatRule))
                    {
                        // switch between new and old format rule
                        formatRule = GetStandardFormatRule();
                    }

                    // create topic out of format rule
                    topicText = EvaluateFormatRule(formatRule, nativeMask);
                }
            }

            return topicText;
        }

        private string GetStandardFormatRule()
        {
            // check string because we can't use Boolean.Parse
            // because this would result in an exception if value is null or empty
            // and we assume that a null or empty value depends on the configuration as new formatting rule
            // in this case the order of vj/vm and file extent shouldn't change.
            if (DmsConfigurationHandler.GetConfigurationValue("TORDEREL MaskControlSetting", "UseOldFormattingRule", Boolean.FalseString.ToUpper()).ToUpper() == Boolean.TrueString.ToUpper())
            {
                // Reached only when UseOldFormattingRule upper-cases to TRUE, e.g. "true"; a
                // configured AlternativeFormattingRule still wins over FallbackRuleOld.
                return DmsConfigurationHandler.GetConfigurationValue("TORDEREL MaskControlSetting", "AlternativeFormattingRule", FallbackRuleOld);
            }

            // Any other or missing switch value lands here, so the switch only decides which
            // built-in rule is the default for AlternativeFormattingRule.
            return DmsConfigurationHandler.GetConfigurationValue("TORDEREL MaskControlSetting", "AlternativeFormattingRule", FallbackRuleNew);
        }

        private string EvaluateFormatRule(string formatRule, Torderel.PeldeRel.Shared.Saperion.IMask nativeMask)
        {
            string result = string.Empty;
            // Runs first so that a missing year or month leaves no lone slash in the subject.
            formatRule = ClearStandardFormatRule(formatRule, nativeMask);

            var ext = new System.Text.StringBuilder();
            ext.Append(result);
            if (!string.IsNullOrEmpty(formatRule))
            {
                // Every '+' acts as a separator, so a literal cannot contain one.
                string[] values = formatRule.Split('+');

                // need list because it is not necessary to join empty string values.
                var topicParts = new List<string>();
                foreach (string field in values)
                {
                    // The test uses the trimmed part, so it counts as a literal when its first and
                    // last characters after trimming are quotes.
                    if (field.Trim().StartsWith("\"") && field.Trim().EndsWith("\""))
                    {
                        // string (is a fixed separator)
                        string value = GetFixedValue(field.Trim(), "\"");
                        if (!string.IsNullOrEmpty(value))
                        {
                            // For literals this never changes the value, because the part still
                            // carries its quotes and so never equals VJ or VM.
                            value = ClearValues(field.Trim(), value);
                            topicParts.Add(value);
                        }
                    }
                    else
                    {
                        // not string (is a place holder for a value)
                        string value = GetSafeFieldValue(field.Trim(), nativeMask);
                        // Empty field values are skipped while the separators around them stay,
                        // which is why duplicate spaces are merged below.
                        if (!string.IsNullOrEmpty(value))
                        {
                            value = ClearValues(field.Trim(), value);
                            topicParts.Add(value);
                        }
                    }
                }

                foreach (string topicPart in topicParts)
                {
                    // Example: with VJ and VM empty, the new fallback rule becomes BETREFF_EXT+"
                    // "+VM+" "+WI_BEZ. The parts are topic, " ", " " and extension, and one space
                    // is dropped, so topic and extension end up separated by a single space.
                    if (ext.ToString().EndsWith(" ") && topicPart.StartsWith(" "))
                    {
                        // remove duplicate spaces
                        ext.Remove(ext.Length - 1, 1);
                    }

                    ext.Append(topicPart);
                }
            }

            // Removes a separator left at either end, such as the trailing space when WI_BEZ is
            // empty.
            return ext.ToString().Trim();
        }

        /// <summary>
        /// Strips trailing semicolons only from VJ and VM values; every other value passes through
        /// unchanged.
        /// </summary>
        private string ClearValues(string field, string value)
        {
            string result = value;
            if (field == "VJ" || field == "VM")
            {
                result = result.TrimEnd(';');
            }

            return result;
        }

        private string GetFixedValue(string value, string searchString)
        {
            string fixedValue = string.Empty;
            if (!string.IsNullOrEmpty(value) && !string.IsNullOrEmpty(searchString))
            {
                // For a part that starts with the quote, from is 1 and count is the last quote
                // index minus 1, which is the length between the quotes. "/" gives from 1 and
                // count 1, so the result is "/". An empty literal "" gives count 0 and so an empty
                // string.
                int from = value.IndexOf(searchString, StringComparison.Ordinal) + searchString.Length;
                int count = (value.LastIndexOf(searchString, StringComparison.Ordinal) - searchString.Length);
                if (count > 0)
                {
                    fixedValue = value.Substring(from, count);
                }
            }

            return fixedValue;
        }

        private string ClearStandardFormatRule(string formatRule, Torderel.PeldeRel.Shared.Saperion.IMask nativeMask)
        {
            string result = formatRule;
            string vj = GetSafeFieldValue(Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants.MaskConstants.FieldNames.Order.YearOfAssessment, nativeMask);
            string vm = GetSafeFieldValue(Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants.MaskConstants.FieldNames.Order.MonthOfAssessment, nativeMask);

            var regex = new System.Text.RegularExpressions.Regex(Regex);

            // If the rule lacks the segment, or both VJ and VM have values, the rule is returned
            // unchanged.
            if (regex.Matches(formatRule).Count > 0)
            {
                // With VJ empty the segment becomes VM alone, and if VM is empty too it is skipped
                // later; with only VM empty the segment becomes VJ.
                if (string.IsNullOrEmpty(vj))
                {
                    result = regex.Replace(formatRule, "VM");
                }
                else if (string.IsNullOrEmpty(vm))
                {
                    result = regex.Replace(formatRule, "VJ");
                }
            }

            return result;
        }
    }
}
