/*
 * What the topic rules (Betreff-Knigge) read from an index mask: the mask hands itself to
 * IBetreffKniggeManager, which reads the topic rules and the chosen rule and writes the topic
 * through the mask's own properties.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.DocTrayPlugIn.Data;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IBetreffKniggeInformation
    {
        IList<IBetreffKnigge> TopicRules { get; }

        string SelectedTopicRule { get; }

        string TopicExtension { get; }

        string Topic { get; set; }
    }
}
