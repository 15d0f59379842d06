// Stand-in for the GC-MS instrument vendor's data-file reader (QGFLOBJ), which no package
// registry serves. It reads a plain-text stand-in of a .qgd data file, one key=value a line:
// SampleID= and the sample information entries 1= to 5=.
using System.Collections.Generic;
using System.IO;

namespace QGFLOBJ
{
    public class MSSampleInformation
    {
        private Dictionary<string, string> values = new Dictionary<string, string>();

        internal MSSampleInformation(Dictionary<string, string> values)
        {
            this.values = values;
        }

        /// <summary>
        /// The sample information entry of that number, "" when the file has none.
        /// </summary>
        public string this[short index]
        {
            get { return get(index.ToString()); }
        }

        public string SampleID
        {
            get { return get("SampleID"); }
        }

        private string get(string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : "";
        }
    }

    public class GCMSDataFile
    {
        public MSSampleInformation SampleInformation { get; private set; }

        /// <summary>
        /// Returns 1 when the file is read, 0 when it is missing or cannot be read.
        /// </summary>
        public int LoadFile(string path, int mode)
        {
            try
            {
                Dictionary<string, string> values = new Dictionary<string, string>();
                foreach (string line in File.ReadAllLines(path))
                {
                    int eq = line.IndexOf('=');
                    if (0 < eq)
                    {
                        values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                    }
                }
                SampleInformation = new MSSampleInformation(values);
                return 1;
            }
            catch (IOException)
            {
                return 0;
            }
        }
    }
}
