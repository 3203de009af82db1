/*
 * Applies the topic rules (Betreff-Knigge) to an index mask: the topic is the chosen rule's
 * description, followed by the topic extension when there is one; whether the topic may be edited
 * comes from the global settings.
 */
using System.Linq;
using PeldeRel.Dokumentekorb.Common;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.SettingsModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    [Service(typeof(IBetreffKniggeManager))]
    public class BetreffKniggeManager : IBetreffKniggeManager
    {
        private readonly WorkItem _workItem;

        public BetreffKniggeManager([ServiceDependency] WorkItem workItem)
        {
            _workItem = workItem;
        }

        public void SetFields(IBetreffKniggeInformation information)
        {
            UpdateRules(information);
        }

        public void SetExtenderFields(IBetreffKniggeInformation information)
        {
            UpdateRules(information);
        }

        public void UpdateRules(IBetreffKniggeInformation information)
        {
            var rule = information.TopicRules == null ? null : information.TopicRules.FirstOrDefault(r => r.ID == information.SelectedTopicRule);
            if (rule == null)
                return;
            information.Topic = string.IsNullOrWhiteSpace(information.TopicExtension) ? rule.Description : rule.Description + " " + information.TopicExtension;
        }

        /// <summary>
        /// True when the global settings do not allow editing the topic of a rule.
        /// </summary>
        public bool CheckKzDisableBetreff()
        {
            var settingsManager = _workItem.Services.Get<ISettingsManager>();
            var settings = settingsManager == null ? null : settingsManager.ReadSettings<GlobalSettings>("PeldeRel.Dokumentekorb.SettingsContext.Enterprise", "PeldeRel.Settings.GlobalSettings");
            return settings != null && !settings.EnableEditBetreff;
        }
    }
}
