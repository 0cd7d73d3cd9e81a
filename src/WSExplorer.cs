/*
 * A WSBase service that Program registers at "/Explorer"; it overrides only Name.
 */
using ServerPlugins;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace Deputy
{
    class WSExplorer : WSBase
    {
        public override string Name
        {
            get
            {
                return "/Explorer";
            }
        }
    }
}
