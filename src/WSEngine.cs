/*
 * A WSBase service that Program registers at "/Engine"; it overrides only Name.
 */
using ServerPlugins;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace Deputy
{
    class WSEngine : WSBase
    {
        public override string Name
        {
            get
            {
                return "/Engine";
            }
        }
    }
}
