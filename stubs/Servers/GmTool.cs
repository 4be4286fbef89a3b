// Stands in for the GM tool (the developers' PC program) that GMManager connects to: a TCP listener on
// 127.0.0.1 (port 6060). The wire carries plain UTF-8 text with no framing: the game sends
// "DeviceInfo:..." on connecting, "propinfo..." in answer to GetProp and "Exit" when it stops; the tool
// sends commands "Key:value" (Coin:500, Gold:10, Stronghold:0, Mask:1, AddProp:id_n, AddAllProp:n,
// GotoTask:id, Code:Class:Method[:Type@value...], GetProp:, Exit). Started and stopped by the host.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace StandIn
{
    public static class GmTool
    {
        const int MaxClients = 4;

        /// <summary>Every message the game sent, in order (lock it to read while the game is connected).</summary>
        public static readonly List<string> Received = new List<string>();

        static readonly object gate = new object();
        static TcpListener listener;
        static Socket game;
        static readonly List<Socket> clients = new List<Socket>();
        static readonly List<Thread> threads = new List<Thread>();

        public static void Start(int port = 6060)
        {
            lock (gate)
            {
                if (listener != null) return;
                listener = new TcpListener(IPAddress.Loopback, port);
                listener.Start();
                TcpListener l = listener;
                Spawn(() => Accept(l));
            }
        }

        /// <summary>Sends a command typed on the host; a bare key gets the ':' that GMManager splits on.</summary>
        public static void Send(string command)
        {
            Socket s;
            lock (gate) s = game;
            if (s == null) { Console.WriteLine("GM tool: no game is connected"); return; }
            try { s.Send(Encoding.UTF8.GetBytes(command.Contains(':') ? command : command + ":")); Thread.Sleep(100); }   // the game's reader takes it before the next frames
            catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException) { Console.WriteLine("GM tool: send failed: " + ex.Message); }
        }

        /// <summary>Tells a connected game to let go (Exit), then closes everything.</summary>
        public static void Stop()
        {
            Thread[] running;
            lock (gate)
            {
                if (listener == null) return;
                listener.Stop();
                listener = null;
                if (game != null)
                {
                    try { game.Send(Encoding.UTF8.GetBytes("Exit")); }   // the game closes first, so port 6060 is left free at once (no TIME_WAIT here)
                    catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException) { }
                }
                running = threads.ToArray();
                threads.Clear();
            }
            foreach (Thread t in running) t.Join(1000);   // the game closes on Exit; its reader ends
            lock (gate)
            {
                foreach (Socket c in clients) c.Close();
                clients.Clear();
                game = null;
            }
            foreach (Thread t in running) t.Join(1000);
        }

        static void Spawn(Action run)
        {
            threads.RemoveAll(x => !x.IsAlive);
            var t = new Thread(() => run()) { IsBackground = true, Name = "GmTool" };
            threads.Add(t);
            t.Start();
        }

        static void Accept(TcpListener l)
        {
            while (true)
            {
                Socket c;
                try { c = l.AcceptSocket(); }
                catch (Exception) { return; }
                lock (gate)
                {
                    if (listener != l || clients.Count >= MaxClients) { c.Close(); continue; }
                    clients.Add(c);
                    game = c;
                    Spawn(() => Read(c));
                }
            }
        }

        static void Read(Socket c)
        {
            var buffer = new byte[64 * 1024];
            try
            {
                int n;
                while ((n = c.Receive(buffer)) > 0)
                {
                    string text = Encoding.UTF8.GetString(buffer, 0, n);
                    lock (Received) Received.Add(text);
                    Console.WriteLine("GM tool received: " + text);
                }
            }
            catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException) { }
            lock (gate)
            {
                clients.Remove(c);
                if (game == c) game = null;
            }
            c.Close();
        }
    }
}
