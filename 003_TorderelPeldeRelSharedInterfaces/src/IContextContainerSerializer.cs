namespace Torderel.PeldeRel.Shared.Interfaces
{
    /// <summary>
    /// Interface for a dms context container serializer
    /// </summary>
    public interface IContextContainerSerializer
    {
        #region Methods

        /// <summary>
        /// Serializes a given IContextContainer object into string representation in order to be stored in a folder index entry.
        /// </summary>
        /// <typeparam name="TContainer">The type of the container</typeparam>
        /// <param name="container">the container object instance to be converted (serialized) into it's string representation</param>
        /// <returns>
        /// thestring representation of the given IContextContainer object.
        /// </returns>
        string Serialize<TContainer>(TContainer container) where TContainer : class;

        /// <summary>
        /// Deserializes the given string representation into an object of the specified container type.
        /// </summary>
        /// <typeparam name="TContainer">The type of the container - Note that the type param can be a base class or an interface and will be checked as such.</typeparam>
        /// <param name="xmlRepresentation">the string representation of a context container</param>
        /// <returns>
        /// an object of the container type with the required data being filled - That means, if the type passed in does NOT accurately match the serialized object's type anobject is returned that is safe to cast into the base type or interface that was passed in. Properties of said interface/base class will be filled, all other data will be dismissed.
        /// </returns>
        TContainer Deserialize<TContainer>(string xmlRepresentation) where TContainer : class;

        #endregion
    }
}
