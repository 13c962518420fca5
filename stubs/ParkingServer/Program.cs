// ParkingServer: a plain stand-in for the car-park platform, for development and tests.
// It is not the platform: it lets the booth program (CyriNex) run against a WebSocket server that
// answers each funcId the program sends the way its handler in AllWebSocketFunctions.cs expects,
// computing the answers from the data file beside it (ParkingData.json) and from what it keeps in
// memory (cars on site, exits, charges, duties). "regedit" (licence activation) is always refused.
//
// Usage: mono ParkingServer.exe PORT [DATAFILE]
//   listens on ws://127.0.0.1:PORT/ (service path "/" only; WebSocketSharp serves exact paths).
//   Each message in is printed as "<< json", each message out as ">> json" (long Base64 strings
//   shortened in the print), state changes as "== text".
//   A line "push <funcId> <json-data>" on standard input is sent to every connected client as a
//   server-initiated message. The server keeps running when standard input ends.
//   A line "backdate <plate> <minutes>" moves the entry time of that car on site back, so an exit
//   can be charged for a time parked without waiting for it (tests and tries only).
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace ParkingServer
{
    /// <summary>One connected booth client.</summary>
    public class BoothSession : WebSocketBehavior
    {
        protected override void OnOpen()
        {
            Program.Note("client connected " + ID);
            // 每个客户端连接后推送岗亭设置
            foreach (JObject msg in Program.m_Platform.SettingsPushes())
                Reply(msg);
        }

        protected override void OnMessage(MessageEventArgs e)
        {
            if (!e.IsText) return;
            Program.Print("<< ", e.Data);
            JObject req;
            try { req = JObject.Parse(e.Data); }
            catch (Exception ex) { Program.Note("not JSON: " + ex.Message); return; }
            foreach (Out o in Program.m_Platform.Handle(req))
            {
                if (o.ToAll) Program.Broadcast(o.Msg);
                else Reply(o.Msg);
            }
        }

        protected override void OnClose(CloseEventArgs e)
        {
            Program.Note("client closed " + ID);
        }

        private void Reply(JObject msg)
        {
            string text = msg.ToString(Formatting.None);
            Program.Print(">> ", text);
            Send(text);
        }
    }

    public static class Program
    {
        public static Platform m_Platform;
        private static WebSocketServer m_Server;
        private static readonly object m_PrintLock = new object();
        private static readonly Regex m_LongBase64 = new Regex("\"([A-Za-z0-9+/=]{60})[A-Za-z0-9+/=]{40,}\"");

        public static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: mono ParkingServer.exe PORT [DATAFILE]");
                return 2;
            }
            Console.OutputEncoding = new System.Text.UTF8Encoding(false);
            string dataFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ParkingData.json");
            m_Platform = new Platform(JObject.Parse(File.ReadAllText(dataFile)));

            m_Server = new WebSocketServer(IPAddress.Loopback, port);
            m_Server.Log.Level = LogLevel.Fatal;
            m_Server.Log.Output = (d, s) => { };
            m_Server.AddWebSocketService<BoothSession>("/");
            m_Server.Start();
            Note("ParkingServer listening on ws://127.0.0.1:" + port + "/ with data " + dataFile);

            // 标准输入：push <funcId> <json-data>
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0) continue;
                string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                if (parts[0] == "backdate" && parts.Length == 3 && int.TryParse(parts[2], out int minutes))
                {
                    m_Platform.Backdate(parts[1], minutes);
                    continue;
                }
                if (parts[0] != "push" || parts.Length < 2)
                {
                    Note("unknown command; use: push <funcId> <json-data>");
                    continue;
                }
                JToken data = null;
                if (parts.Length == 3)
                {
                    try { data = JToken.Parse(parts[2]); }
                    catch { data = new JValue(parts[2]); }
                }
                Broadcast(m_Platform.Push(parts[1], data));
            }
            // stdin ended (or was redirected from nothing): keep serving
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        /// <summary>Sends a server message to every connected client.</summary>
        public static void Broadcast(JObject msg)
        {
            string text = msg.ToString(Formatting.None);
            Print(">> ", text);
            m_Server.WebSocketServices["/"].Sessions.Broadcast(text);
        }

        public static void Print(string prefix, string text)
        {
            text = m_LongBase64.Replace(text.Replace("\r", "").Replace("\n", ""), m => "\"" + m.Groups[1].Value + "...(" + (m.Length - 2) + " chars)\"");
            lock (m_PrintLock)
            {
                Console.Out.WriteLine(prefix + text);
                Console.Out.Flush();
            }
        }

        public static void Note(string text)
        {
            Print("== ", text);
        }
    }
}
