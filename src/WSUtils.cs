/*
 * A WSBase service that Program registers at "/Utils"; it overrides only Name.
 */
using ServerPlugins;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace Deputy
{
    class WSUtils : WSBase
    {
        public override string Name
        {
            get
            {
                return "/Utils";
            }
        }
    }
}
