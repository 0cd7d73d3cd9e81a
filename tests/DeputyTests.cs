/*
 * Runs the server as a separate process and checks relaying with real WebSocket clients. Each
 * widget is then run on its own STA thread, and the screen is sampled to see which colours its
 * window shows.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using UiBot.Widget;
using WebSocketSharp;
using Xunit;

public class DeputyTests
{
    /// <summary>
    /// Connects on the given path and adds every received text to inbox. The connection is left
    /// open.
    /// </summary>
    static void Client(string path, BlockingCollection<string> inbox, string send = null)
    {
        var client = new WebSocket("ws://127.0.0.1:42301" + path);
        client.OnMessage += (s, e) => inbox.Add(e.Data);
        client.Connect();
        if (send != null) client.Send(send);
    }

    [Fact]
    public void ServerDeliversToTheOtherClientsOfTheSameName()
    {
        // Standard output is redirected so that the server's first line can serve as its ready
        // signal.
        var server = Process.Start(new ProcessStartInfo("mono", "Deputy.exe --port 42301 --widget wizard") { UseShellExecute = false, RedirectStandardOutput = true });
        try
        {
            Assert.Equal("Deputy, server start @42301 ok.", server.StandardOutput.ReadLine());
            var engine = new BlockingCollection<string>();
            var silent = new BlockingCollection<string>();
            Client("/Engine", engine);
            Client("/Recorder", silent);
            // This second Engine client sends. Only the first Engine client may receive the
            // message, while the Recorder client and the sender share silent, which must stay
            // empty.
            Client("/Engine", silent, "hello");
            Assert.Equal("hello", engine.Take(new CancellationTokenSource(5000).Token));
            // This pause gives any wrong delivery time to arrive before silent is checked.
            Thread.Sleep(500);
            Assert.Empty(silent);
        }
        finally
        {
            server.Kill();
        }
    }

    // opens the widget, reads the screen at a point of its window, closes it, waits for its end
    static void Widget(ThreadStart widget, Func<Form, Point> at, params Color[] colours)
    {
        var thread = new Thread(widget);
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        while (Application.OpenForms.Count == 0) Thread.Sleep(50);
        var form = Application.OpenForms[0];
        var shot = new Bitmap(1, 1);
        var seen = new ConcurrentBag<int>();
        // Takes 50 samples 50 ms apart, about 2.5 seconds, and drops the first 10 so the window
        // has time to paint.
        for (int i = 0; i < 50; i++, Thread.Sleep(50))
        {
            Graphics.FromImage(shot).CopyFromScreen(form.PointToScreen(at(form)), Point.Empty, shot.Size);
            if (i >= 10) seen.Add(shot.GetPixel(0, 0).ToArgb());
        }
        // Close must run on the widget's own UI thread. Once the form closes, Application.Run
        // returns and the thread can end.
        form.Invoke((Action)form.Close);
        Assert.True(thread.Join(5000));
        foreach (Color colour in colours) Assert.Contains(colour.ToArgb(), seen);
    }

    [Fact]
    public void TurnTableTurnsThePictureAndReturnsWhenClosed()
    {
        // Samples 10 pixels right of the centre, a point the turning picture covers only at some
        // angles, so both red and the control background are expected there.
        Widget(() => new TurnTableLauncher("../../../t.png"), form => new Point(form.ClientSize.Width / 2 + 10, form.ClientSize.Height / 2), Color.Red, SystemColors.Control);
    }

    [Fact]
    public void WizardPlaysTheFramesOfTheAnimation()
    {
        Widget(() => Application.Run(new WizardAnimationForm("../../../w.gif")), form => new Point(8, 8), Color.Red, Color.Blue);
    }
}
