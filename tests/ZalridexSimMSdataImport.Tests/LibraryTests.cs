/*
 * Checks ZalridexClientBackend against a named pipe server that the test opens itself under the
 * backend's PIPE_NAME. Backend builds a client whose events, except log output, go into a blocking
 * queue. Next takes them one at a time with a five-second limit, so each test reads events in the
 * order the backend raised them. The server must exist before initialize is called, and
 * WaitForConnection then pairs the two.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using Xunit;

namespace Zalridex.Tests
{
    /// <summary>
    /// The client library's rules, against a pipe server of the test's own.
    /// </summary>
    public class LibraryTests
    {
        /// <summary>
        /// Each test's backends share this queue. xunit makes a new instance per test, so the
        /// queues of different tests never mix.
        /// </summary>
        readonly BlockingCollection<Tuple<messageID, object>> events = new BlockingCollection<Tuple<messageID, object>>();

        ZalridexClientBackend Backend()
        {
            // Events on the reader thread, in order: xunit's context may post each on its own thread.
            SynchronizationContext.SetSynchronizationContext(null);
            ZalridexClientBackend backend = new ZalridexClientBackend("test", "1");
            backend.propertyChangeEvent += (id, typecode, param) =>
            {
                // Log output is left out so the asserts see only the events under test.
                if (messageID.ID_OUT_PUT_LOG != id)
                {
                    events.Add(Tuple.Create(id, typecode));
                }
            };
            return backend;
        }

        static NamedPipeServerStream Server()
        {
            // Allows a single instance, so a second server with the same name cannot open while
            // one is alive. Each test disposes its server in a using block.
            return new NamedPipeServerStream(ZalridexClientBackend.PIPE_NAME, PipeDirection.InOut, 1,
                PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
        }

        Tuple<messageID, object> Next()
        {
            Tuple<messageID, object> e;
            // Fails the test after five seconds without an event instead of hanging.
            Assert.True(events.TryTake(out e, 5000), "no event");
            return e;
        }

        [Fact]
        public void LinesThatDoNotParseAreReportedAndSkipped()
        {
            using (NamedPipeServerStream server = Server())
            {
                ZalridexClientBackend backend = Backend();
                backend.initialize();
                server.WaitForConnection();
                StreamWriter writer = new StreamWriter(server);
                writer.AutoFlush = true;
                // Two bad lines, one not JSON and one of an unknown type, each raise a parse
                // error, and reading goes on to the valid gadget request.
                writer.WriteLine("not json");
                writer.WriteLine("{\"type\":\"NO_SUCH_MESSAGE\"}");
                writer.WriteLine("{\"type\":\"LOAD_GADGET_REQUEST\",\"gadgetName\":\"core\",\"gadgetID\":\"9\"}");
                Assert.Equal(messageID.ID_JSON_PARSE_ERROR, Next().Item1);
                Assert.Equal(messageID.ID_JSON_PARSE_ERROR, Next().Item1);
                Tuple<messageID, object> load = Next();
                Assert.Equal(messageID.ID_LOAD_GADGET_REQUEST, load.Item1);
                // The event's payload is a Gadget built from that line.
                Assert.Equal("core", ((Gadget)load.Item2).GadgetName);
                backend.closeSocket();
            }
        }

        [Fact]
        public void OnlyTheCoreClosingTheConnectionIsReported()
        {
            ZalridexClientBackend backend = Backend();
            using (NamedPipeServerStream server = Server())
            {
                backend.initialize();
                server.WaitForConnection();
            }
            // Disposing the server after the connection closes the pipe from the core's side. The
            // backend reports this as terminated with RemoteHostClosedError and is left
            // uninitialized.
            Tuple<messageID, object> closed = Next();
            Assert.Equal(messageID.ID_CONNECTION_TERMINATED, closed.Item1);
            Assert.Equal("RemoteHostClosedError", closed.Item2);
            Assert.False(backend.isInitialized());

            using (NamedPipeServerStream server = Server())
            {
                backend = Backend();
                backend.initialize();
                server.WaitForConnection();
                StreamReader reader = new StreamReader(server);
                // Reads the first line the backend sends after connecting.
                reader.ReadLine();
                backend.closeSocket();
                // A null read shows the client closed the pipe. No terminated event follows,
                // because the close came from the client.
                Assert.Null(reader.ReadLine());
            }
            Assert.False(events.TryTake(out closed, 500));
        }

        [Fact]
        public void WithoutACoreInitializeGivesUpAndCallsReportIt()
        {
            ZalridexClientBackend backend = Backend();
            Stopwatch watch = Stopwatch.StartNew();
            backend.initialize();
            // initialize returns within five seconds when no server is listening.
            Assert.True(watch.ElapsedMilliseconds < 5000);
            Assert.False(backend.isInitialized());
            // Giving up raises no event.
            Assert.False(events.TryTake(out _, 100));

            backend.requestCompatibleGadgetList("szf", "tsv");
            // A call that needs the connection raises the not-initialized event instead.
            Assert.Equal(messageID.ID_CONNECTION_NOT_INITIALIZED, Next().Item1);
        }
    }
}
