/*
 * Holds the processing options of the multi-indexing service, with a built-in fallback when none
 * are configured. DmsMultiIndexProcessingSetupData is the XML-mapped data, an element
 * "MultiIndexProcessing" whose "Background" child sets RunInBackground.
 * DmsMultiIndexProcessingSetup wraps that data, and its Setup property never returns null.
 */
using System.Xml.Serialization;

using Torderel.Framework.ConfigurationModel;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart
{
  /// <summary>
  /// Represents '<see cref="DmsMultiIndexProcessingSetup"/>' for detailed configuration of <see cref="DmsMultiIndexProcessingService"/>-setup.
  /// </summary>
  [ConfigurationSerializable(typeof(DmsMultiIndexProcessingSetupData))]
  public sealed class DmsMultiIndexProcessingSetup
  {
    /// <summary>
    /// The '<see cref="DefaultSetup"/>' is the internal setup in case to no being configured.
    /// </summary>
    private static readonly DmsMultiIndexProcessingSetupData DefaultSetup = new()
    {
      RunInBackground = true
    };

    /// <summary>
    /// The configuration of processing-setup that can be changed in configuration.
    /// </summary>
    private DmsMultiIndexProcessingSetupData _processingSetupData;

    /// <summary>
    /// Initializes a new instance of the '<see cref="DmsMultiIndexProcessingSetup"/>' class.
    /// </summary>
    /// <param name="configuration">The setup-configurationn of <see cref="DmsMultiIndexProcessingService"/>.</param>
    public DmsMultiIndexProcessingSetup(DmsMultiIndexProcessingSetupData configuration)
    {
      // A null configuration is accepted here, and Setup then stores and returns the shared
      // DefaultSetup on first read, so RunInBackground is true. By contrast, a data object whose
      // RunInBackground was never set holds the bool default false, and the service then runs
      // synchronously.
      _processingSetupData = configuration;
    }

    /// <summary>
    /// Gets the setup-configuration of '<see cref="DmsMultiIndexProcessingSetup"/>'.
    /// </summary>
    /// <value>The '<see cref="Setup"/>' is the configuration of '<see cref="DmsMultiIndexProcessingService"/>' from configuration.</value>
    public DmsMultiIndexProcessingSetupData Setup => _processingSetupData ??= DefaultSetup;
  }

  /// <summary>
  /// Represents'<see cref="DmsMultiIndexProcessingSetupData"/>' for detailed configuration of <see cref="DmsMultiIndexProcessingSetup"/>-setup.
  /// </summary>
  [System.Serializable()]
  // 'MultiIndexProcessing'
  [XmlRoot("MultiIndexProcessing")]
  public sealed class DmsMultiIndexProcessingSetupData
  {
    /// <summary>
    /// Gets or sets the indicator for processing in background or not.
    /// </summary>
    /// <value>
    /// The '<see cref="RunInBackground"/>' value determines whether this instanz is running in background or not.
    /// A value of <c>true</c> if <see cref="DmsMultiIndexProcessingService"/>'s setup should be run in background; 
    /// otherwise, <c>false</c>.
    /// </value>
    [XmlElement("Background")]
    public bool RunInBackground { get; set; }
  }
}
