/*
 * Mask control kinds reported by IControl.Type; None is zero and the rest count upward.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public enum ControlFieldTypes
    {
        None = 0,
        InputField,
        StaticField,
        Picture,
        Frame,
        Button,
        ResultList,
        Object,
        Outliner,
        ActiveX,
        SqlQuery,
        Field,
        SearchField,
        Input = InputField,
        OLine = Outliner
    };
}
