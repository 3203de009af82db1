namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    /// <summary>
    /// Allows setting the value for the identifier.
    /// </summary>
    public interface IIdentifier
    {
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        string ID { get; set; }
    }
}
