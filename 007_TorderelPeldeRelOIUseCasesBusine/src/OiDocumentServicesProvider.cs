#region File- and Class-Description

/// <summary>
/// File <c>OiDocumentServicesProvider.cs</c>.
/// <para>A provider of document-services with integration into the DMS (i) document environment.</para>
/// <remarks>This file provides the creation of new empty DMS (i) documents.</remarks>
/// </summary>

#endregion

using System;
using System.Collections.Generic;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;


namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
    /// <summary>
    /// <para>A service for <see cref="OiDocument"/></para>
    /// </summary>
    [DmsService(typeof(IOiDocumentServicesProvider))]
    public sealed class OiDocumentServicesProvider : IOiDocumentServicesProvider
    {
        #region IOiDocumentServicesProvider public members

        /// <inheritdoc />
        /// <exception cref="ArgumentNullException">if <paramref name="ddcName"/> is <c>null</c> or empty.</exception>
        public IDmsDocument CreateNewEmptyDmsDocument(string ddcName)
        {
            // A DDC name is required because it becomes the CtxtDocument context value of the new
            // document.
            if (string.IsNullOrEmpty(ddcName))
            {
                throw new ArgumentNullException(nameof(ddcName), "NO DDC-name given!");
            }
            // The DTO is requested with the DDC name as its document context and marked as
            // modifiable, which allows the composer to fill it.
            var dmsDocument = DmsServiceProvider.GetDto<IDmsDocument>(new Dictionary<string, string> { { "CtxtDocument", ddcName }, { "CtxtDocumentModifiable", "true" } });
            // A native document is created only when the provider returned a DTO. Otherwise null
            // is passed back to the caller unchanged.
            if (dmsDocument != null)
            {
                DmsServiceProvider.GetService<IDmsNativeDocumentComposer>().CreateNewNativeDocument(dmsDocument);
            }
            return dmsDocument;
        }

        #endregion

    }    // class OiDocumentServicesProvider
}
