/*
 * Converts container objects to XML strings and back with XmlSerializer, recording each call in a
 * recorder scope. Serialize uses the object's runtime type. Deserialize uses the requested class
 * directly or, when asked for an interface, picks the concrete type by looking for a root element
 * marker in the XML text. Both return null for null or empty input instead of throwing.
 */
namespace Torderel.PeldeRel.Shared.Base
{
  using System.Globalization;
  using System.IO;
  using System.Xml.Serialization;
  using Torderel.PeldeRel.Shared.Interfaces;
  using Torderel.PeldeRel.Shared.Interfaces.Recorder;
  using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

  /// <summary>
  /// Serialisierung von ContextContainer-Objekten (incl. Deserialize-Support).
  /// </summary>
  [DmsService(typeof(IContextContainerSerializer))]
  public sealed class ContextContainerSerializer : IContextContainerSerializer
  {
    /// <summary>
    /// Serialisierung von ContextContainer-Objekten.
    /// </summary>
    /// <typeparam name="TContainer">container-type [ContextContainer].</typeparam>
    /// <param name="container">container-object.</param>
    /// <returns>xml-representation of container-object (or <null> in case of error).</returns>
    public string Serialize<TContainer>(TContainer container) where TContainer : class
    {
      // Stays null when the container is null.
      string xmlRepresentation = null;

      using (var scope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.ContextContainerModule.ServiceSerialize, container != null ? "OK" : "<null>"))
      {
        if (container != null)
        {
          // build a serializer for the concrete container-type
          var serializer = new XmlSerializer(container.GetType());

          scope.RecordInformation("container-type = {0}", container.GetType().Name);

          // serialize to xml-string
          using (var writer = new StringWriter(CultureInfo.CurrentCulture))
          {
            serializer.Serialize(writer, container);

            xmlRepresentation = writer.ToString();
          }
        }
        else
        {
          scope.RecordInformation("container is <null>");
        }

        scope.SetScopeReturnValue(xmlRepresentation);
      }

      // return value - serialized container (xml-string) - or <null> in case of error
      return xmlRepresentation;
    }

    /// <summary>
    /// Deserialisierung von ContextContainer-Objekten.
    /// </summary>
    /// <typeparam name="TContainer">container-type [ContextContainer].</typeparam>
    /// <param name="xmlRepresentation">serialized container as xml-string.</param>
    /// <returns>container-instance, which was deserialized from xml-string.</returns>
    public TContainer Deserialize<TContainer>(string xmlRepresentation) where TContainer : class
    {
      // The class constraint makes this null; it is returned for empty XML or when no concrete
      // type is found.
      TContainer container = default(TContainer);

      using (var scope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.ContextContainerModule.ServiceDeserialize, xmlRepresentation))
      {
        if (!string.IsNullOrEmpty(xmlRepresentation))
        {
          // check what is to be deserialized (is this an explicit container or is this the com-support-variant), compare the xml-node-string
          System.Type type = null;

          // check if this is the interface [service] => com- or dotnet-variant?
          if (typeof(TContainer).IsInterface)
          {
            // define service-lookup type
            object service = null;

            // check for xml-node [ComContextContainer] => COM-version!
            if (xmlRepresentation.Contains("<ComContextContainer "))
            {
              // The markers include the opening bracket and a trailing space, so they match only a
              // root element that carries attributes, such as the namespace declarations
              // XmlSerializer writes. For the COM marker the concrete type is whatever the service
              // provider returns for the interface.
              service = DmsServiceProvider.GetServiceComponent(typeof(TContainer));
            }
            else if (xmlRepresentation.Contains("<ContextContainer "))
            {
              // Instantiated only to obtain its type.
              service = new ContextContainer();
            }

            // found an implementation?
            if (service != null)
            {
              type = service.GetType();
            }
            else
            {
              // With neither marker, type stays null and nothing is deserialized, so null is
              // returned.
              scope.RecordInformation("ERROR: NO implementation for service", typeof(TContainer).Name);
            }
          }
          else
          {
            // explicit object
            type = typeof(TContainer);
          }

          // check deserialization of explicit object
          if (type != null)
          {
            // build a serializer for the concrete container-type
            var serializer = new XmlSerializer(type);

            scope.RecordInformation("container-type = {0}", typeof(TContainer).Name);

            using (var reader = new StringReader(xmlRepresentation))
            {
              // The as cast gives null when the result is not a TContainer. Malformed XML makes
              // XmlSerializer throw, and the exception is not caught here.
              container = serializer.Deserialize(reader) as TContainer;
            }
          }
        }
        else
        {
          scope.RecordInformation("NO XML given!");
        }

        scope.SetScopeReturnValue(container != null ? container.ToString() : "<null>");
      }

      return container;
    }
  }
}
