/*
 * A stored invoice control process with its steps and the field values that select it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    using Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Dms;

    public class InvoiceProcess : IInvoiceProcess
    {
        public string Name { get; set; }

        public string StateBeforeCheck { get; set; }

        public string StateAfterCheck { get; set; }

        /// <summary>
        /// -1 (the default): no additional check.
        /// </summary>
        public float AmountAdditionalCheck { get; set; } = -1;

        public bool IsDefault { get; set; }

        public List<InvoiceStepDefinition> Steps { get; set; } = new List<InvoiceStepDefinition>();

        public List<CompanySetting> Selection { get; set; } = new List<CompanySetting>();

        /// <summary>
        /// The regular steps; a step definition after them is the additional check of an amount
        /// from AmountAdditionalCheck on.
        /// </summary>
        public int InvoiceStepCount { get; set; }

        [XmlIgnore]
        public IList<IInvoiceStepDefinition> StepDefinitions
        {
            get { return Steps.Cast<IInvoiceStepDefinition>().ToList(); }
        }

        [XmlIgnore]
        public IDictionary<string, string> Conditions
        {
            get { return Selection.ToDictionary(condition => condition.Key, condition => condition.Value); }
        }
    }

    public class InvoiceStepDefinition : IInvoiceStepDefinition
    {
        public string AllowedGroup { get; set; }

        public string Title { get; set; }

        public int DependendStep { get; set; }

        public List<string> Fields { get; set; } = new List<string>();

        [XmlIgnore]
        public IList<string> MandatoryFields
        {
            get { return Fields; }
        }
    }
}
