// Stand-in for the Zalridex core, the host program that the gadgets talk to, which these machines
// lack. It serves the core's named pipe to one gadget at a time, answers its requests with the
// gadgets of gadgets.txt beside it, prints every message, and sends the gadget the requests typed
// on standard input:
//   load PATH | loadstream PATH | loadgadget | notify CODE | close
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Text;
using System.Threading;

namespace ZalridexCore
{
    class Program
    {
        const string PIPE_NAME = "ZalridexCore";
        const string CORE_NAME = "ZalridexCore";
        const string CORE_ID = "00000000-0000-0000-0000-000000000001";

        static readonly object sync = new object();
        static NamedPipeServerStream pipe;
        static StreamWriter writer;

        static void Main()
        {
            List<string[]> gadgets = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "gadgets.txt"))
                .Where(l => 0 < l.Length && !l.StartsWith("#"))
                .Select(l => l.Split(','))
                .ToList();
            Thread th = new Thread(() => serve(gadgets));
            th.IsBackground = true;
            th.Start();
            for (string line = Console.ReadLine(); null != line; line = Console.ReadLine())
            {
                command(line.Trim());
            }
        }

        static void serve(List<string[]> gadgets)
        {
            while (true)
            {
                NamedPipeServerStream p = new NamedPipeServerStream(PIPE_NAME, PipeDirection.InOut, 1,
                    PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                Console.WriteLine("waiting for a gadget on pipe " + PIPE_NAME);
                p.WaitForConnection();
                lock (sync)
                {
                    pipe = p;
                    writer = new StreamWriter(p, new UTF8Encoding(false));
                    writer.AutoFlush = true;
                }
                Console.WriteLine("connected");
                StreamReader reader = new StreamReader(p, Encoding.UTF8);
                try
                {
                    for (string line = reader.ReadLine(); null != line; line = reader.ReadLine())
                    {
                        Console.WriteLine("received " + line);
                        answer(line, gadgets);
                    }
                }
                catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
                {
                }
                lock (sync)
                {
                    pipe = null;
                    writer = null;
                }
                p.Dispose();
                Console.WriteLine("disconnected");
            }
        }

        static void answer(string line, List<string[]> gadgets)
        {
            JObject m;
            try
            {
                m = JObject.Parse(line);
            }
            catch (JsonException ex)
            {
                Console.WriteLine("not a message: " + ex.Message);
                return;
            }
            string type = (string)m["type"] ?? "";
            if (!type.EndsWith("_REQUEST"))
            {
                return;
            }
            JObject r = message(type.Replace("_REQUEST", "_RESPONSE"));
            r["result"] = "200";
            if ("GET_COMPATIBLE_GADGET_LIST_REQUEST" == type)
            {
                JArray list = new JArray();
                foreach (string[] g in gadgets.Where(g => (string)m["ext"] == g[2] && (string)m["format"] == g[3]))
                {
                    list.Add(new JObject { ["gadgetName"] = g[0], ["gadgetID"] = g[1] });
                }
                r["gadgets"] = list;
            }
            else if ("SEND_DATA_GADGET_REQUEST" == type)
            {
                Console.WriteLine("data for " + m["gadgetName"] + " (" + m["gadgetID"] + "): " + m["path"]);
            }
            send(r);
        }

        static void command(string line)
        {
            string[] words = line.Split(new[] { ' ' }, 2);
            string arg = (2 == words.Length) ? words[1].Trim() : "";
            JObject m;
            switch (words[0])
            {
                case "load":
                case "loadstream":
                    m = message("LOAD_DATA_REQUEST");
                    m["path"] = arg;
                    m["stream"] = "loadstream" == words[0];
                    break;
                case "loadgadget":
                    m = message("LOAD_GADGET_REQUEST");
                    break;
                case "notify":
                    m = message("SEND_NOTIFICATION_TO_GADGET_REQUEST");
                    m["code"] = arg;
                    break;
                case "close":
                    lock (sync)
                    {
                        if (null != pipe)
                        {
                            pipe.Dispose();
                        }
                    }
                    return;
                default:
                    Console.WriteLine("commands: load PATH | loadstream PATH | loadgadget | notify CODE | close");
                    return;
            }
            send(m);
        }

        static JObject message(string type)
        {
            return new JObject { ["type"] = type, ["gadgetName"] = CORE_NAME, ["gadgetID"] = CORE_ID };
        }

        static void send(JObject m)
        {
            string line = m.ToString(Formatting.None);
            lock (sync)
            {
                if (null == writer)
                {
                    Console.WriteLine("no gadget connected");
                    return;
                }
                try
                {
                    writer.WriteLine(line);
                }
                catch (IOException ex)
                {
                    Console.WriteLine("not sent: " + ex.Message);
                    return;
                }
            }
            Console.WriteLine("sent " + line);
        }
    }
}
