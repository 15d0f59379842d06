// Stand-in for the LC instrument vendor's data-file reader (Shimadzu.LabSolutions.IO), which no
// package registry serves. It reads a plain-text stand-in of a .lcd data file, one key=value a
// line: SampleID=, OptionTitle1= to OptionTitle10= and Option1= to Option10=.
using System.IO;
using Shimadzu.LabSolutions.IO.FileProperty;
using Shimadzu.LabSolutions.IO.Generic;

namespace Shimadzu.LabSolutions.IO.Generic
{
    public enum IoModuleResult
    {
        Success = 0,
        Failure = 1,
    }
}

namespace Shimadzu.LabSolutions.IO.FileProperty
{
    public class SampleInfoObject
    {
        public string SampleID { get; set; } = "";
    }

    public class SampleInfoOptionObject
    {
        public string OptionTitle1 { get; set; } = "";
        public string OptionTitle2 { get; set; } = "";
        public string OptionTitle3 { get; set; } = "";
        public string OptionTitle4 { get; set; } = "";
        public string OptionTitle5 { get; set; } = "";
        public string OptionTitle6 { get; set; } = "";
        public string OptionTitle7 { get; set; } = "";
        public string OptionTitle8 { get; set; } = "";
        public string OptionTitle9 { get; set; } = "";
        public string OptionTitle10 { get; set; } = "";
        public string Option1 { get; set; } = "";
        public string Option2 { get; set; } = "";
        public string Option3 { get; set; } = "";
        public string Option4 { get; set; } = "";
        public string Option5 { get; set; } = "";
        public string Option6 { get; set; } = "";
        public string Option7 { get; set; } = "";
        public string Option8 { get; set; } = "";
        public string Option9 { get; set; } = "";
        public string Option10 { get; set; } = "";
    }
}

namespace Shimadzu.LabSolutions.IO
{
    public class DataIO
    {
        private Data.DataObject owner;

        internal DataIO(Data.DataObject owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Fills the owner's sample information from the file; Failure when it is missing or
        /// cannot be read.
        /// </summary>
        public IoModuleResult LoadData(string path)
        {
            string[] lines;
            try
            {
                lines = File.ReadAllLines(path);
            }
            catch (IOException)
            {
                return IoModuleResult.Failure;
            }
            foreach (string line in lines)
            {
                int eq = line.IndexOf('=');
                if (0 < eq)
                {
                    set(line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim());
                }
            }
            return IoModuleResult.Success;
        }

        public void Close()
        {
        }

        private void set(string key, string value)
        {
            if ("SampleID" == key)
            {
                owner.SampleInfo.SampleID = value;
                return;
            }
            // OptionTitleN and OptionN name the properties of SampleInfoOptionObject.
            System.Reflection.PropertyInfo property = typeof(SampleInfoOptionObject).GetProperty(key);
            if (null != property)
            {
                property.SetValue(owner.SampleInfoOption, value);
            }
        }
    }
}

namespace Shimadzu.LabSolutions.IO.Data
{
    public class DataObject
    {
        public DataObject()
        {
            IO = new DataIO(this);
        }

        public DataIO IO { get; private set; }
        public SampleInfoObject SampleInfo { get; } = new SampleInfoObject();
        public SampleInfoOptionObject SampleInfoOption { get; } = new SampleInfoOptionObject();
    }
}
