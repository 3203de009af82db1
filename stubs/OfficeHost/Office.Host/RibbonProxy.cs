// Stand-in for the Office host: the control object (IRibbonControl) and the ribbon object
// (IRibbonUI) the host hands to ribbon callbacks. The add-in declares both interfaces itself as
// embedded interop types, which another assembly cannot name, so the host finds them in the add-in's
// assembly and answers their calls through a proxy: Id gives the control's id, Invalidate and
// InvalidateControl count the refreshes the add-in asks for.
using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Office.Host
{
    public sealed class RibbonProxy : RealProxy
    {
        private readonly string _id;

        private RibbonProxy(Type interfaceType, string id) : base(interfaceType) { _id = id; }

        public int Invalidated { get; private set; }

        public static object Create(object addIn, string interfaceName, string id)
        {
            Type interfaceType = addIn.GetType().Assembly.GetType("Microsoft.Office.Core." + interfaceName, true);
            return new RibbonProxy(interfaceType, id).GetTransparentProxy();
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            object result = null;
            switch (call.MethodName)
            {
                case "get_Id":
                    result = _id;
                    break;
                case "Invalidate":
                case "InvalidateControl":
                    Invalidated++;
                    break;
                case "GetType":
                    result = GetProxiedType();
                    break;
            }
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }
}
