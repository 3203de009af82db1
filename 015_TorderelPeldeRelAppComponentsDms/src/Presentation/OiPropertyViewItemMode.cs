namespace  Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Presentation
{
    /// <summary>
    /// Enumeration of ProDiagConfiguration WorkItem left side table presentation modes
    /// </summary>
    public enum OiPropertyViewItemMode
    {
        /// <summary>
        /// Boolean
        /// </summary>
        Boolean,

        /// <summary>
        /// Text
        /// </summary>
        Text,

        /// <summary>
        /// DropDown
        /// </summary>
        Combo
    }
}
