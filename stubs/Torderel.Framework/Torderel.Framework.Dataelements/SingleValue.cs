// Stand-in for Torderel.Framework (data elements): one value of an enumeration: stored and shown form.
namespace Torderel.Framework.Dataelements
{
    public class SingleValue
    {
        public string InternalValue { get; set; }

        public string MeaningValue { get; set; }
    }
}
