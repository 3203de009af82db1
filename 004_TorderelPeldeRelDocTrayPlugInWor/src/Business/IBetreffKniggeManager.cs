/*
 * Applies the topic rules (Betreff-Knigge) to an index mask: fills its topic fields, the fields of
 * its extenders and its rule list, and tells whether the topic may be edited.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IBetreffKniggeManager
    {
        void SetFields(IBetreffKniggeInformation information);

        void SetExtenderFields(IBetreffKniggeInformation information);

        void UpdateRules(IBetreffKniggeInformation information);

        bool CheckKzDisableBetreff();
    }
}
