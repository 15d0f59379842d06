using Newtonsoft.Json.Linq;
using System;
using System.IO.Pipes;

namespace Zalridex.CApplication
{
    /// <summary>
    /// Receives one piece of received text as a string for parsing.
    /// </summary>
    public delegate void ParseDatahandler(String data);
}
