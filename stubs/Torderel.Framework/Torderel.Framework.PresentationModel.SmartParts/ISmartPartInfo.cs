// Stand-in for Torderel.Framework (smart parts): how a smart part wants to be shown.
namespace Torderel.Framework.PresentationModel.SmartParts
{
    public interface ISmartPartInfo
    {
        string Title { get; set; }
    }
}
