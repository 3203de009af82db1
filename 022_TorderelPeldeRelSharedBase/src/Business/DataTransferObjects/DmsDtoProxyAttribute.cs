/*
 * Declares a ProxyAttribute that applies only to classes and may appear once per class. Its
 * CreateInstance override hands the requested type straight to the base implementation, so
 * instance creation behaves as with a plain ProxyAttribute.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Proxies;

namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    /// <summary>
    /// Attribute class which primarly will be utilized within TESTs which
    /// have to deal with DTO-instantines which should serve as mockups.
    /// </summary>
    /// <remarks>
    /// Annotating DTO-types with this attribute forces them to be
    /// encoded as such which are ALWAYS remote means and therefore
    /// will by this reason be transferred as a reference to then server-side
    /// object instance instead of being transferred as a by-value-parameter.
    /// 
    /// It's role would be to break the inherit character of this type which
    /// normally forces object types to be transferred by value otherwise.
    /// </remarks>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class DmsDtoProxyAttribute : ProxyAttribute
    {
        /// <summary>
        /// Creates the remote instance and returns a reference to
        /// its' remote counterpart for then serving as a reference
        /// in transfer-operations.
        /// </summary>
        /// <param name="serverType">Type of the server.</param>
        /// <returns></returns>
        public override MarshalByRefObject CreateInstance(Type serverType)
        {
            // The base call returns the MarshalByRefObject created for serverType; any change to
            // how annotated types are instantiated belongs here.
            return base.CreateInstance(serverType);
        }
    }
}
