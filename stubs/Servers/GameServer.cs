// Stands in for the game server that NetworkManager talks to: a TCP listener on 127.0.0.1 that reads
// the game's framed messages [int32 length][int32 ActionCode][UTF-8 text] (BitConverter byte order,
// length = 4 + text bytes) and answers each with a frame of the same ActionCode echoing the text.
// Started and stopped by the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace StandIn
{
    public static class GameServer
    {
        const int MaxClients = 8;
        const int MaxLength = 1 << 20;

        static readonly object gate = new object();
        static TcpListener listener;
        static readonly List<TcpClient> clients = new List<TcpClient>();
        static readonly List<Thread> threads = new List<Thread>();

        public static void Start(int port)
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

        public static void Stop()
        {
            Thread[] running;
            lock (gate)
            {
                if (listener == null) return;
                listener.Stop();
                listener = null;
                foreach (TcpClient c in clients) { c.LingerState = new LingerOption(true, 0); c.Close(); }   // a reset: no TIME_WAIT holds the port after the run
                clients.Clear();
                running = threads.ToArray();
                threads.Clear();
            }
            foreach (Thread t in running) t.Join(2000);
        }

        static void Spawn(Action run)
        {
            threads.RemoveAll(x => !x.IsAlive);
            var t = new Thread(() => run()) { IsBackground = true, Name = "GameServer" };
            threads.Add(t);
            t.Start();
        }

        static void Accept(TcpListener l)
        {
            while (true)
            {
                TcpClient c;
                try { c = l.AcceptTcpClient(); }
                catch (Exception) { return; }
                lock (gate)
                {
                    if (listener != l || clients.Count >= MaxClients) { c.Close(); continue; }
                    clients.Add(c);
                    Spawn(() => Serve(c));
                }
            }
        }

        static void Serve(TcpClient c)
        {
            try
            {
                NetworkStream s = c.GetStream();
                var head = new byte[8];
                while (true)
                {
                    s.ReadExactly(head, 0, 8);
                    int length = BitConverter.ToInt32(head, 0);
                    if (length < 4 || length > MaxLength) break;
                    var frame = new byte[4 + length];
                    Array.Copy(head, frame, 8);
                    s.ReadExactly(frame, 8, length - 4);
                    s.Write(frame, 0, frame.Length);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException || ex is SocketException) { }
            finally
            {
                lock (gate) clients.Remove(c);
                c.Close();
            }
        }
    }
}
