/*
 * A WSBase service that Program registers at "/Encryptor"; it overrides only Name.
 */
using ServerPlugins;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace Deputy
{
    class WSEncryptor : WSBase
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
