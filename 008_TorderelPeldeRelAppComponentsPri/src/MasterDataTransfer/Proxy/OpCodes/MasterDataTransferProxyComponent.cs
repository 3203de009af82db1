namespace Torderel.PeldeRel.AppComponents.PrivateInterface.MasterDataTransfer.Proxy.OpCodes
{
    /// <summary>
    /// Defines the component of the DMS proxy.
    /// </summary>
    public class MasterDataTransferProxyComponent : Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes.DmsApplication
    {
        /// <summary>
        /// Defines the component.
        /// </summary>
        protected const Component COMPONENT = Component.MasterDataTransferProxy;

        /// <summary>
        /// Defines all modules of the MasterDataTransfer proxy.
        /// </summary>
        protected enum Module
        {
            /// <summary>
            /// No module
            /// </summary>
            None,
            /// <summary>
            /// Modul für program.
            /// </summary>
            Program,
        }
    }
}
