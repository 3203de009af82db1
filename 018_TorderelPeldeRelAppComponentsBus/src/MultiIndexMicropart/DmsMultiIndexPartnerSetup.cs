/*
 * Wraps one partner's multi-index configuration for use through IDmsMultiIndexPartnerSetup. The
 * ConfigurationSerializable attribute names DmsMultiIndexPartnerSetupData as the configuration
 * type this class is built from.
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.Framework.ConfigurationModel;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart
{
  /// <summary>
  /// Concrete implementation of <see cref="IDmsMultiIndexPartnerSetupData"/>
  /// interface <see cref="IDmsMultiIndexPartnerSetup"/>.
  /// </summary>
  [ConfigurationSerializable(typeof(DmsMultiIndexPartnerSetupData))]
  public sealed class DmsMultiIndexPartnerSetup : IDmsMultiIndexPartnerSetup
  {
    private readonly DmsMultiIndexPartnerSetupData _partnerSetupData;

    /// <summary> 
    /// Initializes a new instance of the <see cref="DmsMultiIndexPartnerSetup"/> class. 
    /// </summary> 
    /// <param name="configuration">The configuration.</param>
    public DmsMultiIndexPartnerSetup(
      DmsMultiIndexPartnerSetupData configuration
    )
    {
      // The data object is kept as given, without a null check or copy, so Configuration always
      // returns this same object, or null.
      _partnerSetupData = configuration;
    }

    /// <summary>
    /// Property for accessing the actual micropart-configuration
    /// </summary>
    /// <value>
    /// The configuration holding the partner-setup-data of type <see cref="IDmsMultiIndexPartnerSetupData" />.
    /// </value>
    public IDmsMultiIndexPartnerSetupData Configuration
    {
      get
      {
        return _partnerSetupData;
      }
    }
  }
}
