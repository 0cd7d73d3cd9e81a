/*
 * Makes the process DPI-aware, reads an optional listening port and an optional widget spec from
 * the command line, and hosts a WebSocket server with five services. A widget spec such as
 * "wizard:x" starts a window on its own STA thread, which runs alongside the server. The server
 * listens on loopback unless a debug file exists, and the scheduler is started only after the
 * server has started.
 */
using ServerPlugins;
using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using UiBot.Widget;
using WebSocketSharp.Server;

namespace Deputy
{
    class Program
    {
        [DllImport("user32.dll")]
        static extern bool SetProcessDPIAware();

        [STAThread]
        static void Main(string[] args)
        {
            SetProcessDPIAware();
            // This port is used unless "--port" overrides it.
            int listenPort = 42222;
            string widgetCommandLine = "";
            for (int argi = 0; argi < args.Length; argi++)
            {
                if (args[argi] == "--port")
                {
                    // The flag consumes the next argument: if it comes last, indexing past args
                    // throws, and a non-numeric value makes int.Parse throw.
                    argi++;
                    listenPort = int.Parse(args[argi]);
                }
                else if (args[argi] == "--widget")
                {
                    argi++;
                    widgetCommandLine = args[argi];
                }
            }

            if (!string.IsNullOrEmpty(widgetCommandLine))
            {
                // "turntable:abc" splits into two parts, so it is accepted; a value with no colon
                // or with extra colons is ignored.
                string[] widgetParams = widgetCommandLine.Split(':');
                if (widgetParams.Length == 2)
                {
                    Thread t = new Thread(() =>
                    {
                        // The match ignores case, and an unknown kind lets the thread end at once.
                        switch (widgetParams[0].ToLower())
                        {
                            case "turntable":
                                new TurnTableLauncher(widgetParams[1]);
                                // Once the launcher's constructor returns, the whole process ends,
                                // including the server.
                                Environment.Exit(0);
                                break;
                            case "wizard":
                                System.Windows.Forms.Application.EnableVisualStyles();
                                System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
                                // Run blocks this thread until the form closes, while the server
                                // keeps serving.
                                System.Windows.Forms.Application.Run(new WizardAnimationForm(widgetParams[1]));
                                break;
                            default:
                                break;
                        }
                    });
                    // Windows Forms needs a single-threaded apartment.
                    t.SetApartmentState(ApartmentState.STA);
                    t.Start();
                }
            }
            DeputyServer dServer = new DeputyServer();
            // The file is looked up relative to the working directory.
            var ip = File.Exists("bind_ip_debug.txt") ? IPAddress.Any : IPAddress.Loopback;
            var server = new WebSocketServer(ip, listenPort);
            server.AddWebSocketService<WSRecorder>("/Recorder");
            server.AddWebSocketService<WSExplorer>("/Explorer");
            server.AddWebSocketService<WSEngine>("/Engine");
            server.AddWebSocketService<WSUtils>("/Utils");
            server.AddWebSocketService<WSEncryptor>("/Encryptor");
            // Inactive sessions are not removed periodically.
            server.KeepClean = false;
            server.ReuseAddress = true;
            server.Start();
            Console.WriteLine($"Deputy, server start @{listenPort} ok.");
            dServer.StartScheduler();
        }
    }
}
