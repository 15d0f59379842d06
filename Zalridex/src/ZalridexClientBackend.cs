/*
 * Connects to the core under PIPE_NAME, then turns every string the connection hands to parse into
 * a messageID event on propertyChangeEvent. initialize must run first: it captures the caller's
 * SynchronizationContext, connects and sends the activation request, and until it succeeds send
 * drops every message and raises ID_CONNECTION_NOT_INITIALIZED instead. Outgoing requests and
 * responses are all built by message and response as JSON objects with type, gadgetName and
 * gadgetID. The initialized flag is shared by the caller and the connection's termination
 * callback. compatibleGadgets is replaced by each list response and read afterwards through
 * getCompatibleGadgetList.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Threading;
using Zalridex.CApplication;

namespace Zalridex
{
    /// <summary>
    /// typecode and param depend on mesgID: a response carries its result code ("200") as
    /// typecode; a load-data request the origin Gadget and the file path; a load-gadget request
    /// the Gadget; a notification its code and the Gadget.
    /// </summary>
    public delegate void CEventhandler(messageID mesgID, Object typecode, Object param);

    /// <summary>
    /// The gadget's side of the core connection. Each message type is the messageID member
    /// without "ID_"; requests of the gadget end in _REQUEST, its answers in _RESPONSE.
    /// </summary>
    public class ZalridexClientBackend
    {
        public const string PIPE_NAME = "ZalridexCore";
        public const int CONNECT_TIMEOUT = 2000;

        /// <summary>
        /// typecode and param for each messageID follow the table on CEventhandler; parse failures
        /// and connection state changes also arrive here.
        /// </summary>
        public event CEventhandler propertyChangeEvent;

        /// <summary>
        /// The sender identity of activation, registration and list requests; sendDatatoGadget and
        /// the response methods take the target's name and ID instead.
        /// </summary>
        private Gadget self = new Gadget();
        private CConnection connection = new CConnection();
        /// <summary>
        /// Null when initialize runs on a thread without a context, and then raise calls handlers
        /// directly on whatever thread raises the event.
        /// </summary>
        private SynchronizationContext context;
        /// <summary>
        /// Written by initialize, closeSocket and the termination callback, and read by send, so it
        /// is volatile.
        /// </summary>
        private volatile bool initialized = false;
        /// <summary>
        /// Empty until the first list response arrives.
        /// </summary>
        private List<Gadget> compatibleGadgets = new List<Gadget>();

        public ZalridexClientBackend(string gadgetName, string gadgetID)
        {
            self.GadgetName = gadgetName;
            self.GadgetID = gadgetID;
        }

        /// <summary>
        /// Connects to the core and activates the gadget. Events are raised through the
        /// SynchronizationContext of the calling thread.
        /// </summary>
        public void initialize()
        {
            context = SynchronizationContext.Current;
            // connect's result becomes the flag; the callback clears it, so sends after the core
            // hangs up report ID_CONNECTION_NOT_INITIALIZED.
            initialized = connection.connect(PIPE_NAME, CONNECT_TIMEOUT, parse, () =>
            {
                initialized = false;
                raise(messageID.ID_CONNECTION_TERMINATED, "RemoteHostClosedError", null);
            });
            if (initialized)
            {
                // Sent only after the flag is set, because send refuses every message while it is
                // false.
                send(message("ACTIVATE_GADGET_REQUEST", self.GadgetName, self.GadgetID));
            }
        }

        public bool isInitialized()
        {
            return initialized;
        }

        public void registerGadget()
        {
            send(message("REGISTER_GADGET_REQUEST", self.GadgetName, self.GadgetID));
        }

        public void requestCompatibleGadgetList(string ext, string type)
        {
            // ext and format travel as extra fields after the identity, in that order; the answer
            // arrives later through parse.
            JObject m = message("GET_COMPATIBLE_GADGET_LIST_REQUEST", self.GadgetName, self.GadgetID);
            m["ext"] = ext;
            m["format"] = type;
            send(m);
        }

        /// <summary>
        /// The gadgets of the last list response, in the core's order.
        /// </summary>
        public List<Gadget> getCompatibleGadgetList()
        {
            // Returns the stored list itself; a later response replaces the field, so a list
            // obtained earlier keeps the old gadgets.
            return compatibleGadgets;
        }

        public void sendDatatoGadget(string path, string name, string id)
        {
            // name and id here name the receiving gadget, not this one.
            JObject m = message("SEND_DATA_GADGET_REQUEST", name, id);
            m["path"] = path;
            send(m);
        }

        public void responseLoadData(string name, string id, string code)
        {
            send(response("LOAD_DATA_RESPONSE", name, id, code));
        }

        public void responseLoadGadget(string name, string id, string code)
        {
            send(response("LOAD_GADGET_RESPONSE", name, id, code));
        }

        public void responseSendNotificationToGadget(string name, string id, string code)
        {
            send(response("SEND_NOTIFICATION_TO_GADGET_RESPONSE", name, id, code));
        }

        public void closeSocket()
        {
            // Cleared before closing so that any send from now on is dropped with an event instead
            // of reaching the connection.
            initialized = false;
            connection.close();
        }

        private static JObject message(string type, string name, string id)
        {
            JObject m = new JObject();
            m["type"] = type;
            m["gadgetName"] = name;
            m["gadgetID"] = id;
            return m;
        }

        private static JObject response(string type, string name, string id, string code)
        {
            JObject m = message(type, name, id);
            // code is sent as a string, for example "200".
            m["result"] = code;
            return m;
        }

        private void send(JObject m)
        {
            // Nothing is thrown; the caller learns of the dropped message only through the event.
            if (!initialized)
            {
                raise(messageID.ID_CONNECTION_NOT_INITIALIZED, null, null);
                return;
            }
            connection.send(m);
        }

        private void parse(string line)
        {
            // Every received line is logged before parsing, including ones that fail to parse.
            raise(messageID.ID_OUT_PUT_LOG, "received", line);
            JObject m;
            messageID id;
            try
            {
                m = JObject.Parse(line);
                // "LOAD_DATA_REQUEST" becomes ID_LOAD_DATA_REQUEST; a missing or unknown type
                // gives a name that Enum.Parse rejects with ArgumentException.
                id = (messageID)Enum.Parse(typeof(messageID), "ID_" + (string)m["type"]);
            }
            catch (Exception ex) when (ex is JsonException || ex is ArgumentException)
            {
                raise(messageID.ID_JSON_PARSE_ERROR, ex.Message, line);
                return;
            }

            // Null when the message has no gadgetName.
            Gadget gadget = toGadget(m);
            // result for responses, code for notifications, otherwise null.
            object typecode = (string)m["result"] ?? (string)m["code"];
            // The path when there is one, otherwise the sender, which may be null; the casts to
            // object let ?? choose between a string and a Gadget.
            object param = (object)(string)m["path"] ?? gadget;

            if (messageID.ID_GET_COMPATIBLE_GADGET_LIST_RESPONSE == id)
            {
                List<Gadget> list = new List<Gadget>();
                // A missing gadgets field gives an empty list.
                foreach (JObject g in m["gadgets"] ?? new JArray())
                {
                    list.Add(toGadget(g));
                }
                compatibleGadgets = list;
            }
            else if (messageID.ID_LOAD_DATA_REQUEST == id || messageID.ID_LOAD_GADGET_REQUEST == id)
            {
                // Load requests carry the sender as typecode; param stays the path, or the sender
                // again when there is no path.
                typecode = gadget;
                // Only a JSON true selects the stream variant, and it does so for load-gadget
                // requests too; false, null or a missing field keep the id.
                if (true == (bool?)m["stream"])
                {
                    id = messageID.ID_LOAD_DATA_STREAM_REQUEST;
                }
            }
            raise(id, typecode, param);
        }

        private static Gadget toGadget(JObject m)
        {
            // Only gadgetName is checked; a message with a name but no ID gives a Gadget whose
            // GadgetID is null.
            if (null == m["gadgetName"])
            {
                return null;
            }
            Gadget g = new Gadget();
            g.GadgetName = (string)m["gadgetName"];
            g.GadgetID = (string)m["gadgetID"];
            return g;
        }

        private void raise(messageID id, object typecode, object param)
        {
            // The local copy cannot become null through an unsubscribe between the check and the
            // call.
            CEventhandler handler = propertyChangeEvent;
            if (null == handler)
            {
                return;
            }
            if (null == context)
            {
                handler(id, typecode, param);
            }
            else
            {
                // Post returns at once, so handlers run later on the context's thread, and their
                // exceptions surface there rather than in parse.
                context.Post(state => handler(id, typecode, param), null);
            }
        }
    }
}
