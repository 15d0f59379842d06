using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;

namespace Zalridex.CApplication
{
    /// <summary>
    /// Receives one piece of received text as a string for parsing.
    /// </summary>
    public delegate void ParseDatahandler(String data);

    /// <summary>
    /// The named-pipe connection to the core, one JSON message a line each way. A reader thread
    /// hands every received line to the ParseDatahandler; disconnected runs when the core closes
    /// the connection, not when close() did.
    /// </summary>
    public class CConnection
    {
        private NamedPipeClientStream pipe;
        private StreamWriter writer;
        private volatile bool closing = false;

        /// <summary>
        /// Returns false when no core answers within timeout milliseconds.
        /// </summary>
        public bool connect(string pipeName, int timeout, ParseDatahandler handler, Action disconnected)
        {
            pipe = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
            try
            {
                pipe.Connect(timeout);
            }
            catch (Exception ex) when (ex is TimeoutException || ex is IOException)
            {
                pipe.Dispose();
                return false;
            }
            writer = new StreamWriter(pipe, new UTF8Encoding(false));
            writer.AutoFlush = true;
            StreamReader reader = new StreamReader(pipe, Encoding.UTF8);
            Thread th = new Thread(() =>
            {
                try
                {
                    for (string line = reader.ReadLine(); null != line; line = reader.ReadLine())
                    {
                        handler(line);
                    }
                }
                catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
                {
                }
                if (!closing)
                {
                    disconnected();
                }
            });
            th.IsBackground = true;
            th.Start();
            return true;
        }

        public void send(JObject message)
        {
            lock (writer)
            {
                writer.WriteLine(message.ToString(Newtonsoft.Json.Formatting.None));
            }
        }

        public void close()
        {
            closing = true;
            pipe?.Dispose();
        }
    }
}
