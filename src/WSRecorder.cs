/*
 * A WSBase service that Program registers at "/Recorder"; it overrides only Name.
 */
using ServerPlugins;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace Deputy
{
    class WSRecorder : WSBase
    {
        public override string Name
        {
            get
            {
                return "/Recorder";
            }
        }
    }
}
