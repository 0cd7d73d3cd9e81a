/*
 * Relays each text message a client sends to every other open client whose Name matches. The
 * sending runs on the DeputyServer queue, not on the socket's receive thread.
 */
using System;
using System.Collections.Generic;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace ServerPlugins
{
    public abstract class WSBase : WebSocketBehavior
    {
        /// <summary>
        /// This list is shared by every subclass. Each access is locked, because opening, closing
        /// and the relay run on different threads.
        /// </summary>
        static readonly List<WSBase> openClients = new List<WSBase>();

        public abstract string Name { get; }

        protected override void OnOpen()
        {
            lock (openClients) openClients.Add(this);
        }

        protected override void OnClose(CloseEventArgs e)
        {
            lock (openClients) openClients.Remove(this);
        }

        protected override void OnMessage(MessageEventArgs e)
        {
            if (e.IsText) DeputyServer.Schedule(() =>
            {
                WSBase[] clients;
                // The list is copied under the lock so sends run without holding it, and clients
                // may open or close during the loop.
                lock (openClients) clients = openClients.ToArray();
                foreach (WSBase client in clients)
                {
                    try
                    {
                        if (client != this && client.Name == Name) client.Send(e.Data);
                    }
                    catch (InvalidOperationException)
                    {
                        // closed after the copy was taken
                    }
                }
            });
        }
    }
}
