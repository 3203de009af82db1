// Stand-in for Torderel.Framework (validation): a rule of the validation configuration that an
// application ships as an embedded "*.Validation.xml" resource
// (<Validation><Type name="..."><Ruleset name="..." property="..." messageId="..."/></Type></Validation>):
// the named property of the validated object must hold a value, else a finding with the message id.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Torderel.Framework.Validation
{
    public class RequiredValueRule : IValidationRule
    {
        private readonly string _property;
        private readonly string _messageId;

        public RequiredValueRule(string property, string messageId)
        {
            _property = property;
            _messageId = messageId;
        }

        public IEnumerable<IValidationResult> Validate(object target)
        {
            var property = target == null ? null : target.GetType().GetProperty(_property);
            var value = property == null ? null : property.GetValue(target, null);
            if (value == null || string.IsNullOrWhiteSpace(value.ToString()))
                yield return new ValidationResult(_messageId, target, _property) { ValidationItem = value };
        }

        /// <summary>
        /// Adds to the group the rule sets that the loaded assemblies' validation configurations
        /// hold for the named type.
        /// </summary>
        internal static void AddConfiguredRules(string typeName, ValidationInformation group)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                foreach (var name in assembly.GetManifestResourceNames().Where(n => n.EndsWith("Validation.xml", StringComparison.Ordinal)))
                {
                    using (var stream = assembly.GetManifestResourceStream(name))
                    {
                        foreach (var ruleset in XDocument.Load(stream).Root.Elements("Type").Where(t => (string)t.Attribute("name") == typeName).Elements("Ruleset"))
                            group.Rulesets[(string)ruleset.Attribute("name")] = new RequiredValueRule((string)ruleset.Attribute("property"), (string)ruleset.Attribute("messageId"));
                    }
                }
            }
        }
    }
}
