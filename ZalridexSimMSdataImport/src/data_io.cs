/*
 * Plain data holders for an import: _IN_DATA gathers a file name, a DataTable, sample records and
 * compound records, with clear to empty it and set to take over another instance's contents.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace Zalridex.SimMSdataImport   {
    public class COMP_INFO
    {
        public string name { get; set; }
        public List<Tuple<string, string>> IDs { get; set; }
        public List<string> abd;
        public COMP_INFO()
        {
            this.name = "";
            this.IDs = new List<Tuple<string, string>>();
            this.abd = new List<string>();
        }
    }
    public class MISS_VAL_IMP
    {
        public int tar=0;
        public int imp=0;
        public double val = 0;
        public MISS_VAL_IMP()
        {
            this.tar = 0;
            this.imp = 0;
            this.val = 0;
        }
    }
    /// <summary>
    /// A struct, so items read from a List&lt;SAMPLEINFO&gt; are copies; changing a field means
    /// writing the edited item back.
    /// </summary>
    public struct SAMPLEINFO
    {
        public string name;
        public string s_name;
        public string file;
        public string time;
        public string repli;
        public string dose;
        public string[] els;
        public string s_no;
    }
    public  class _IN_DATA
    {
        public string file;
        public DataTable tbl;
        public List<string> idnames;
        public List<SAMPLEINFO> smpl;
        public List<COMP_INFO> cpl;
        public string cont;
        public int id;
        public int ana_infos;
        public _IN_DATA()
        {
            this.file = "";
            this.tbl = new DataTable();
            this.idnames = new List<string>();
            this.cont = "";
            this.id = -1;
            this.smpl = new List<SAMPLEINFO>();
            this.ana_infos = 0;
            this.cpl = new List<COMP_INFO>();
        }

        /// <summary>
        /// Empties lists and table rows in place but leaves id unchanged; DataTable.Clear keeps the
        /// columns, so the schema survives.
        /// </summary>
        public void clear()
        {
            this.file = "";
            this.tbl.Clear();
            this.idnames.Clear();
            this.cont = "";
            this.smpl.Clear();
            this.ana_infos = 0;
            this.cpl.Clear();
        }
        /// <summary>
        /// Copies references, not contents: both objects then share one table and set of lists, so
        /// clear on either empties both; id is not copied.
        /// </summary>
        public void set(_IN_DATA t)
        {
            this.file = t.file;
            this.tbl = t.tbl;
            this.idnames = t.idnames;
            this.cont = t.cont;
            this.smpl = t.smpl;
            this.ana_infos = t.ana_infos;
            this.cpl = t.cpl;

        }
    }
}
