/*
 * Imports quantitation tables from CSV or TSV files, merges them into one grid with
 * sample-information rows on top, and exports the selected cells as a tab-separated file sent to
 * another gadget through the backend. Each import is parsed by readcsv or readcsv_flx, completed
 * for pro and met tables from their .qgd or .lcd data files, and appended to m_cnt. data_merge
 * then rebuilds m_cd.tbl from all of m_cnt, and dispdata_init rebuilds the grid and the per-column
 * flags in m_bIsSelClm. Normalization and imputation change cells, while merges and averages
 * append columns that are removed again before a rebuild. Backend messages arrive in
 * propertyChange.
 */
using System;
using System.Windows.Forms;

using System.IO;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;
using System.Collections.Generic;

using Zalridex;  
using QGFLOBJ; 
using Shimadzu.LabSolutions.IO;
using Shimadzu.LabSolutions.IO.FileProperty;
using Shimadzu.LabSolutions.IO.Generic;
using Shimadzu.LabSolutions.IO.Data;

namespace Zalridex.SimMSdataImport
{
    /// <summary>
    /// Grid layout that every method relies on: column 0 is the select check box and column 1 is
    /// Name. Next come all id columns, whose Name is "id." plus the import's cont, then all sample
    /// columns, whose Name is "smpl." plus cont, then any columns added by merges or averages. The
    /// first m_cd.ana_infos rows hold sample information, with their label in the row header. The
    /// data rows below them are numbered from "1", and several loops start or stop at the row
    /// headed "1".
    /// </summary>
    public class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// makeDataGridViewText starts its column scan at _DB_BASE_COLUMNS - 1 = 1, so the select
        /// column is never exported while Name is.
        /// </summary>
        public const int _DB_BASE_COLUMNS = 2;    //select:0 select_clm:1
        /// <summary>
        /// readQGDData reads sample-information entries 1 to 5 and keeps only entries 1, 2 and 3,
        /// as time, replicate and dose.
        /// </summary>
        public const int _OPTION_COLUMNS = 5;     //time, dose, repli, (id, name)
        /// <summary>
        /// Size of SAMPLEINFO.els and the number of else rows; readLCDOptions and elseColumn handle
        /// only two.
        /// </summary>
        public const int _OPTION_ELSE_COLUMNS = 2;
        public enum OUT_RADIOBOX { _TABLE, _LIST , };

        /// <summary>
        /// Merged display data. tbl becomes the grid's DataSource in dispItem_ref, and ana_infos
        /// counts the sample-information rows at its top. data_merge rebuilds it from m_cnt, so
        /// edits made in the grid last only until the next merge.
        /// </summary>
        _IN_DATA m_cd = new _IN_DATA();       //current data
        /// <summary>
        /// One entry per successful import, in load order. setINDATA appends and clearData empties
        /// it. Each entry keeps its own table, and data_merge copies from that table.
        /// </summary>
        List<_IN_DATA> m_cnt = new List<_IN_DATA>();  //container
        /// <summary>
        /// Column selection flags, one per grid column index. The list must grow and shrink with
        /// dataGridView1.Columns: dispdata_init refills it, every added column appends true, and
        /// deleteAddColumn removes the matching entries. The flag at index 0, the select column, is
        /// not used for export.
        /// </summary>
        List<bool> m_bIsSelClm = new List<bool>();

        /// <summary>
        /// readcsv splits lines on commas, with quote handling, for IN_EXT_CSV and on tabs for
        /// IN_EXT_TXT, and it returns -1 for IN_EXT_OTHER. readCSVMSdata picks the value from the
        /// file extension.
        /// </summary>
        public const int IN_EXT_OTHER = 0;
        public const int IN_EXT_CSV = 1;
        public const int IN_EXT_TXT = 2;

        /// <summary>
        /// Extension of the files written into m_output_path for sending. makeListTextFile writes
        /// merge_list.txt instead when a KEGG id column is selected in list mode.
        /// </summary>
        public const string _OUTPUT_FILE_EXT = ".szf"; //1line head
        //from szf
        public const string _COMPOUND_NAME_STR = "Name";
        /// <summary>
        /// Column that data_merge adds first to the merged table. It holds each row's selection as
        /// a bool, which the grid shows as a check box and other code reads as the text "True" or
        /// "False".
        /// </summary>
        public const string _SELECT_CLM_NAME = "select";
        /// <summary>
        /// Labels of the Sample Name and Sample ID rows. mergeSampleName and mergeSampleNo find
        /// their row by searching the row headers for these texts.
        /// </summary>
        public const string _SAMPLE_NAME = "(Sample Name)";
        public const string _SAMPLE_ID = "(Sample ID)";
        /// <summary>
        /// Prefixes put on the HeaderText and DataPropertyName of columns added by the sample
        /// merges (unq.) and by the time-course average (avg.). deleteAddColumn removes columns by
        /// prefix, so switching off either merge removes the added columns of both.
        /// </summary>
        public const string _MERGE_STR = "unq.";
        public const string _AVERAGE_STR = "avg.";
        
        /// <summary>
        /// The path is relative, so File.Exists and Process.Start resolve it against the current
        /// working directory, not the program folder.
        /// </summary>
        public const string _HELP_FILE_PATH = ".." + "\\" + "help" + "\\" + "help.pdf";

        /// <summary>
        /// Settings of the last imputation. imputate shows them as the dialog's defaults and stores
        /// the new choice before it fills cells.
        /// </summary>
        MISS_VAL_IMP m_imp = new MISS_VAL_IMP();
        /// <summary>
        /// readcsv looks for its label columns only among the first four header cells, and reading
        /// the header throws when it has fewer than four cells.
        /// </summary>
        public const int _MAX_HEADER_CLMS = 4;
        private ZalridexClientBackend backend;
        private Gadget gadget;
        private const int WM_SETREDRAW = 0x000B;

        /// <summary>
        /// Folder for export files, set in Form1_Load. It ends with a separator, so file names are
        /// appended to it directly.
        /// </summary>
        string m_output_path = "";

        /// <summary>
        /// InitializeComponent comes before init because propertyChange, which init registers,
        /// touches listBox1 and the form when backend messages arrive.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            init();
        }
        /// <summary>
        /// Creates the backend with the gadget's name and id and hooks propertyChange before
        /// initialize, so the responses to initialization and registration reach it. Registration
        /// is tried only when initialize succeeded; otherwise the form runs unregistered and no
        /// error is shown.
        /// </summary>
        public void init()
        {
            // gadget　情報をセットする
            gadget = new Gadget();
            gadget.GadgetID = "00000000-0000-0000-0000-000000000000";
            gadget.GadgetName = "ShimadzuMSdataImport";

            backend = new ZalridexClientBackend(gadget.GadgetName, gadget.GadgetID);      //create backend instance
            backend.propertyChangeEvent += new Zalridex.CEventhandler(propertyChange);     //register event port
            backend.initialize();                      //initialize backend
            if (backend.isInitialized())               //if initialized
                backend.registerGadget();                //register gadget
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Grid columns come only from addDataGridColumn, which tags each column's Name with
            // "base", "id." or "smpl.". Generated columns would lack these tags.
            dataGridView1.AutoGenerateColumns = false;
            radioButton1.Checked = true;
            // Starts with both else rows counted for display; elseColumn reads this value.
            numericUpDown1.Value = _OPTION_ELSE_COLUMNS;
            // DoubleBuffered is not public on DataGridView, so it is set through reflection to cut
            // flicker while large tables repaint.
            typeof(DataGridView).GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(dataGridView1, true, null); 
            System.Reflection.Assembly assem = System.Reflection.Assembly.GetEntryAssembly();
            m_output_path = assem.Location;
            // Strips the file name, then one folder, from the executable's path. For example
            // C:\app\bin\Tool.exe becomes C:\app\bin, then C:\app, which gives C:\app\TempFile\.
            // The TempFile folder itself is not created here.
            m_output_path = m_output_path.Substring(0, m_output_path.LastIndexOf(Path.DirectorySeparatorChar));
            m_output_path = m_output_path.Substring(0, m_output_path.LastIndexOf(Path.DirectorySeparatorChar));
            m_output_path += "\\TempFile\\";
        }

        /// <summary>
        /// Single callback for every backend message. mesgID selects the branch, typecode carries a
        /// status text or the requesting Gadget, and param carries a path, a message or a Gadget.
        /// The branches that reply use the Gadget from the message to address the response.
        /// </summary>
        public void propertyChange(messageID mesgID, Object typecode, Object param)
        {
            if (messageID.ID_GET_COMPATIBLE_GADGET_LIST_RESPONSE == mesgID)
            {
                if (typecode == null)
                    return;
                // Status "200" refills listBox1 from backend.getCompatibleGadgetList in the same
                // order. listBox1_DoubleClick relies on that order when it maps SelectedIndex back
                // into the list. Any other status leaves the list empty.
                if (typecode.ToString() == "200")
                {
                    List<Gadget> gadlist = backend.getCompatibleGadgetList();
                    CheckForIllegalCrossThreadCalls = false;
                    if(0 <= listBox1.Items.Count)
                        listBox1.Items.Clear();       //remove the items in the list box
                    foreach (Gadget g in gadlist)
                    {
                        listBox1.Items.Add(g.GadgetName);    //add the searched gadgets in the list box
                    }
                }
                else
                {
                    listBox1.Items.Clear();       //remove the items in the list box
                }
            }
            else if (messageID.ID_REGISTER_GADGET_RESPONSE == mesgID)
            {
                if (typecode == null)
                    return;
                if (typecode.ToString() != "200")
                {
                }
            }
            else if (messageID.ID_ACTIVATE_GADGET_RESPONSE == mesgID)
            {
                if (typecode == null)
                    return;
                string str = typecode.ToString();
                if (str == "200")
                {
                }
                else if (str == "509")
                {
                }
            }
            else if (messageID.ID_CONNECTION_TERMINATED == mesgID)
            {
                if (typecode != null)
                {
                    if (typecode.ToString() == "RemoteHostClosedError")
                    {
                        // Close the gadget
                        this.Close();
                    }
                }
            }
            else if (messageID.ID_CONNECTION_NOT_INITIALIZED == mesgID)
            {
                MessageBox.Show("connection not initalized:", "ID_CONNECTION_NOT_INITIALIZED");
            }
            else if (messageID.ID_SEND_DATA_GADGET_RESPONSE == mesgID)
            {
            }
            else if (messageID.ID_LOAD_GADGET == mesgID)
            {
                if (typecode == null)
                    return;
                if (typecode.ToString() == "200")
                {
                }

            }
            else if (messageID.ID_LOAD_DATA_STREAM_REQUEST == mesgID)
            {
                // Load request from another gadget: typecode is that gadget and param is the file
                // path. Unlike ID_LOAD_DATA_REQUEST, this branch returns right after a load.
                // responseLoadData("200") is therefore sent only when the path is not imported: it
                // is not rooted, has another extension, or ends in an ArgumentException. A
                // cancelled format dialog returns without any reply.
                if (typecode == null)
                    return;
                if (param == null)
                    return;

                Gadget src = (Gadget)typecode;
                string path = param.ToString();

                try
                {
                    // Only rooted paths are imported, e.g. "C:\d\a.csv" or "/d/a.csv"; other paths
                    // are answered without loading.
                    if (Path.IsPathRooted(path))
                    {
                        // The extension is the text after the last dot and is compared
                        // case-sensitively, so "a.CSV" is not imported. A path with no dot is
                        // compared as a whole.
                        if ("szf" == path.Substring(path.LastIndexOf(".") + 1) ||
                            "csv" == path.Substring(path.LastIndexOf(".") + 1))
                        {
                            // The user picks the table kind in Form3: 0 maps to "pro", 1 to "met"
                            // and 2 to "flx". Any other result ends the request without a reply.
                            int ext_res = input_fileformat();
                            if (-1 == ext_res)
                            {
                                return;
                            }

                            string cont = "";
                            if (0 == ext_res)
                            {
                                cont = "pro";
                            }
                            else if (1 == ext_res)
                            {
                                cont = "met";
                            }
                            else if (2 == ext_res)
                            {
                                cont = "flx";
                            }
                            else{
                                return;
                            }
                            readCSVMS_load(path, cont);
                            return;
                        }
                    }
                }
                catch (System.ArgumentException ex)
                {
                    System.Console.WriteLine(ex.Message);
                }
                backend.responseLoadData(src.GadgetName, src.GadgetID, "200");
            }
            else if (messageID.ID_LOAD_DATA_REQUEST == mesgID)
            {
                // Same handling as the stream request, except that a completed load is also
                // answered with responseLoadData("200"). Only a cancelled or unmapped format
                // choice ends without a reply.
                if (typecode == null)
                    return;
                if (param == null)
                    return;

                Gadget src = (Gadget)typecode;
                string path = param.ToString();
                System.Console.WriteLine(path);

                try
                {
                    if (Path.IsPathRooted(path))
                    {
                        if ("szf" == path.Substring(path.LastIndexOf(".") + 1) ||
                            "csv" == path.Substring(path.LastIndexOf(".") + 1))
                        {
                            int ext_res = input_fileformat();
                            if (-1 == ext_res)
                            {
                                return;
                            }

                            string cont = "";
                            if (0 == ext_res)
                            {
                                cont = "pro";
                            }
                            else if (1 == ext_res)
                            {
                                cont = "met";
                            }
                            else if (2 == ext_res)
                            {
                                cont = "flx";
                            }
                            else
                            {
                                return;
                            }
                            readCSVMS_load(path, cont);
                        }
                    }
                }
                catch (System.ArgumentException ex)
                {
                    System.Console.WriteLine(ex.Message);
                }
                backend.responseLoadData(src.GadgetName, src.GadgetID, "200");
            }
            else if (messageID.ID_LOAD_GADGET_REQUEST == mesgID)
            {
                if (typecode == null)
                    return;
                // Any load-gadget request that carries a sender is answered "200".
                Gadget src = (Gadget)typecode;

                backend.responseLoadGadget(src.GadgetName, src.GadgetID, "200");
            }
            else if (messageID.ID_SEND_NOTIFICATION_TO_GADGET_REQUEST == mesgID)
            {
                // Notification for this gadget: typecode is the action code and param is the
                // sender. Codes 602, 603 and 604 are answered with "200"; 602 also brings the
                // window to the front and 604 closes it. Every code except 604 ends at the message
                // box that shows the code, and unknown codes get that box but no reply.
                if (typecode == null)
                    return;
                if (param == null)
                    return;

                //本ガジェット向けの通知を受け取る

                string action = typecode.ToString();

                if (action == "602")
                {
                    // CheckForIllegalCrossThreadCalls is switched off before the form is activated
                    // from this callback, so WinForms does not raise its cross-thread check here.
                    CheckForIllegalCrossThreadCalls = false;
                    Activate();
                    Focus();
                    Show();
                    Gadget src = (Gadget)param;
                    backend.responseSendNotificationToGadget(src.GadgetName, src.GadgetID, "200");
                }
                else if (action == "603")
                {
                    Gadget src = (Gadget)param;
                    backend.responseSendNotificationToGadget(src.GadgetName, src.GadgetID, "200");
                }
                else if (action == "604")
                {
                    Gadget src = (Gadget)param;
                    backend.responseSendNotificationToGadget(src.GadgetName, src.GadgetID, "200");
                    Close();
                    // A message box on the closed form would take the quit message, and under
                    // Mono the gadget would stay running without a window.
                    return;
                }
                MessageBox.Show(action, "Send Notification to Gadget request");
            }
            //  案内への応答メッセージを受け取る

            else if (messageID.ID_SEND_NOTIFICATION_TO_CORE_RESPONSE == mesgID)
            {
                if (typecode == null)
                    return;
                if (param == null)
                    return;
                if (typecode.ToString() == "200")
                {
                }
            }
            else if (messageID.ID_OUT_PUT_LOG == mesgID)
            {
                // Backend log messages are only written to the console: the type, a colon line,
                // then the message.
                if (typecode == null)
                    return;
                if (param == null)
                    return;
                CheckForIllegalCrossThreadCalls = false;
                string type = typecode.ToString();
                string message = param.ToString();

                System.Console.WriteLine(type);
                System.Console.WriteLine(":\n");
                System.Console.WriteLine(message);
                System.Console.WriteLine("\n");

            }

        }

        /// <summary>
        /// Shows Form3 modally. Returns -1 when the dialog was not confirmed, otherwise its get_res
        /// value, which the load branches map 0/1/2 to pro/met/flx.
        /// </summary>
        private int input_fileformat()
        {
            Form3 form3 = new Form3();
            form3.ShowDialog(this);

            if (false == form3.isok)
            {
                form3.Dispose();
                return -1;
            }

            form3.Dispose();

            return form3.get_res;
        }

        //read csv format flat file
        private int readCSVMSdata(string filePath, ref _IN_DATA table ,ref string comment)
        {
            //get file and folder path
            string ext = filePath.Substring(filePath.LastIndexOf(".") + 1);
            // Imports one pro or met table in three steps. readcsv parses the file, readMSfile_ref
            // fills each sample's details from its .qgd or .lcd file, and calcDataTable builds the
            // DataTable. A parse failure stops the import. A failure in the second step only shows
            // a message, the table is still built, and calcDataTable's result is returned.
            // folderPath keeps its trailing separator, so file names are appended directly.
            string folderPath = filePath.Substring(0, filePath.LastIndexOf(Path.DirectorySeparatorChar) + 1);

            //get CSV
            int type = IN_EXT_OTHER;
            // Lower-case "csv" selects comma parsing and "txt" selects tab parsing. Any other
            // extension, including "CSV", makes readcsv return -1.
            if ("csv" == ext)
            {
                type = IN_EXT_CSV;
            }
            else if ("txt" == ext)
            {
                type = IN_EXT_TXT;
            }

            //read csv format MS file
            int res = 0;
            if (0 == res)
            {
                res = readcsv(filePath, ref table, type);
            }
            if (0 != res)
            {
                MessageBox.Show("Fails to import csv file", "Error",
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return res;
            }

            //read MS file reference
            res = 0;
            if (0 == res)
            {
                res = readMSfile_ref(folderPath, ref table, ref comment);
            }
            if (0 != res)
            {
                MessageBox.Show("Fails to read MS file", "Error",
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            //merge reference info in csv data 
            res = 0;
            if (0 == res)
            {
                res = calcDataTable(ref table);
            }
            if (0 != res)
            {
                MessageBox.Show("Fails to calc DataTable", "Error",
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            return res;
        }

        //read csv format flat file
        private int readCSV_flx_ref(string filePath, ref _IN_DATA table)
        {
            //read csv format MS file
            int res = readcsv_flx(filePath, ref table);

            // Flux tables skip the sample-file lookup and calcDataTable because readcsv_flx fills
            // ind.tbl itself.
            if (0 != res)
            {
                MessageBox.Show("Fails to import csv file", "Error",
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            return res;
        }

        /// <summary>
        /// Builds ind.tbl from the parsed lists: Name, then the id names in their sorted order,
        /// then one column per sample named name:file, and one row per compound. For example, ids
        /// kegg and mz with samples A:f1 and B:f2 give columns Name(0), kegg(1), mz(2), A:f1(3) and
        /// B:f2(4). index is then 3, so abd[k] goes to column 3 + k. Two samples with the same
        /// name:file make Columns.Add throw DuplicateNameException.
        /// </summary>
        private int calcDataTable(ref _IN_DATA ind)
        {
            ind.tbl.Columns.Add(_COMPOUND_NAME_STR);
            foreach (string id in ind.idnames)
            {
                ind.tbl.Columns.Add(id);
            }
            foreach (SAMPLEINFO si in ind.smpl)
            {
                ind.tbl.Columns.Add(si.name);
            }
            int index = 1 + ind.idnames.Count;
            foreach (COMP_INFO com in ind.cpl)
            {
                DataRow dr = ind.tbl.NewRow();
                dr[_COMPOUND_NAME_STR] = com.name;
                foreach (Tuple<string, string> tup in com.IDs)
                {
                    dr[tup.Item1] = tup.Item2;
                }
                for (int i = 0; i < com.abd.Count; i++)
                {
                    dr[index + i] = com.abd[i];
                }
                ind.tbl.Rows.Add(dr);
            }

            return 0;
        }

        /// <summary>
        /// Shows or hides the "(dose)" row.
        /// </summary>
        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            doseColumn(checkBox2.Checked);
        }

        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {
            elseColumn(checkBox3.Checked);
        }

        /// <summary>
        /// Re-applies the else-row display with the new count; the control allows 0 to 2.
        /// </summary>
        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            elseColumn(checkBox3.Checked);
        }

        /// <summary>
        /// Hides or shows every column whose Name starts with "id.", which are the id columns
        /// created by dispdata_ref. Name and sample columns keep their state.
        /// </summary>
        private void checkBox4_CheckedChanged(object sender, EventArgs e)
        {
            foreach (DataGridViewColumn column in dataGridView1.Columns)
            {
                if (column.Name.IndexOf("id.") == 0 )
                {
                    column.Visible = !checkBox4.Checked;
                }
            }
        }

        private void textBox2_TextChanged(object sender, EventArgs e)
        {
            TextBox obj = (System.Windows.Forms.TextBox)sender;

            if( false == Visible )
            {
                return;
            }
            Regex rgx = new Regex("[^0-2]");
            Match mth = rgx.Match(obj.Text);
            if (mth.Success || "" == obj.Text)
            {
                MessageBox.Show("input is invalid\n0 or 1 or 2", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                obj.Text = "0";
            }
              
        }

        /// <summary>
        /// Parses one pro or met table into ind, which is cleared first. The header line gives the
        /// positions of the data-file and sample-name cells and one compound per remaining cell.
        /// Every later line is one sample, whose cells become one value per compound. Lines are
        /// read as Shift_JIS. Returns 0, -1 for an unknown ext, or -100 when anything throws, for
        /// example a missing file, a header with fewer than four cells, or a header without a
        /// sample-name or data-file label. ind may then be partly filled.
        /// </summary>
        public int readcsv(string fileName, ref _IN_DATA ind, int ext)
        {
            try
            {
                using (StreamReader sr = new StreamReader(fileName, Encoding.GetEncoding("shift_jis")))
                {
                    int cnt = 0;

                    ind.tbl.Clear();
                    ind.tbl.Columns.Clear();
                    ind.smpl.Clear();
                    ind.cpl.Clear();
                    if (0 < ind.idnames.Count)
                    {
                        ind.idnames.Clear();
                    }

                    // ind.file records the source path; setINDATA sets it again later.
                    ind.file = fileName;

                    int dIdx = -1;
                    int fIdx = -1;
                    int sDIdx = -1;
                    int sIdx = -1;
                    // First data column. It starts at 2, so even a header without any known label
                    // keeps its first two cells out of the compound list.
                    int ds = 2;

                    while (!sr.EndOfStream)
                    {
                        string line = sr.ReadLine();
                        List<string> list = new List<string>();

                        if (IN_EXT_CSV == ext)
                        {
                            //need to edit "
                            string[] words = line.Split('\"');
                            // A line without quotes is split on commas only.
                            if (1 == words.Length)
                            {
                                string[] wordin = words[0].Split(',');
                                // In the header line (cnt 0), empty cells are dropped, which
                                // shifts every later header cell one place left. Data lines keep
                                // their empty cells.
                                for (int i = 0; i < wordin.Length; i++)
                                {
                                    //except leading blank 
                                    if (0 == cnt && 0 == wordin[i].Length)
                                        continue;

                                    list.Add(wordin[i]);
                                }
                            }
                            else
                            {
                                // Example: a,"1,234",,b splits on quotes into "a,", "1,234" and
                                // ",,b". Pieces at odd positions were quoted and are kept whole
                                // as 1,234. The others are split again on commas; the part next
                                // to a quote belongs to the quoted cell and is dropped, so ",,b"
                                // gives an empty cell and b. In the header, empty parts are
                                // dropped.
                                for (int i = 0; i < words.Length; i++)
                                {
                                    //except leading blank 
                                    if (0 == cnt && 0 == words[i].Length)
                                        continue;

                                    if (0 == i % 2)
                                    {
                                        string[] wordin = words[i].Split(',');

                                        for (int j = (0 < i) ? 1 : 0; j < wordin.Length - ((i < words.Length - 1) ? 1 : 0); j++)
                                        {
                                            if (0 == cnt && 0 == wordin[j].Length)
                                                continue;

                                            list.Add(wordin[j]);
                                        }
                                    }
                                    else
                                    {
                                        list.Add(words[i]);
                                    }
                                }
                            }
                        }
                        else if (IN_EXT_TXT == ext) //tsv
                        {

                            // Tab-separated lines are split without quote handling, and empty
                            // cells are kept, even in the header.
                            string[] lines = line.Split('\t');
                            foreach (string l in lines)
                            {
                                list.Add(l);
                            }
                        }
                        else
                        {
                            return -1;
                        }

                        //1st line
                        if (0 == cnt)
                        {
                            dIdx = -1;
                            fIdx = -1;
                            sDIdx = -1;
                            sIdx = -1;
                            // Only the first _MAX_HEADER_CLMS cells are scanned. Each label kind
                            // is taken at its first matching cell, by substring, in Japanese or
                            // English, and ds ends one past the rightmost match. Example header
                            // Data Filename,Sample Name,Sample ID,Flags,Glc(kegg:C00031): dIdx is
                            // 0, sDIdx 1, sIdx 2, fIdx 3 and ds 4, so the compounds start with
                            // Glc.
                            for (int i = 0; i < _MAX_HEADER_CLMS; i++)
                            {
                                string str = list[i];

                                if (-1 == dIdx)
                                {
                                    if (-1 != str.IndexOf("データファイル名") ||
                                        -1 != str.IndexOf("Data Filename") ||
                                        -1 != str.IndexOf("Data Name"))
                                    {
                                        dIdx = i;
                                        ds = (ds < i + 1) ? i + 1 : ds;
                                        continue;
                                    }
                                }
                                if (-1 == fIdx)
                                {
                                    if (-1 != str.IndexOf("フラグ") ||
                                        -1 != str.IndexOf("Flags"))
                                    {
                                        fIdx = i;
                                        ds = (ds < i + 1) ? i + 1 : ds;
                                        continue;
                                    }
                                }
                                if (-1 == sDIdx)
                                {
                                    if (-1 != str.IndexOf("サンプル名") ||
                                        -1 != str.IndexOf("Sample Name"))
                                    {
                                        sDIdx = i;
                                        ds = (ds < i + 1) ? i + 1 : ds;
                                        continue;
                                    }
                                }
                                if (-1 == sIdx)
                                {
                                    if (-1 != str.IndexOf("サンプルID") ||
                                        -1 != str.IndexOf("Sample ID"))
                                    {
                                        sIdx = i;
                                        ds = (ds < i + 1) ? i + 1 : ds;
                                        continue;
                                    }
                                }
                                continue;
                            }

                            //time ch ratio から
                            List<COMP_INFO> comp_list = new List<COMP_INFO>();
                            List<string> IDNameList = new List<string>();
                            // Every cell from ds on is a compound. Its name is the text before the
                            // first "(", and getIDfromSTR collects the bracketed ids. For
                            // "Glc(kegg:C00031)(mz:180)" the name is "Glc", the ids are (kegg,
                            // C00031) and (mz, 180), and IDNameList gains kegg and mz in sorted
                            // order.
                            for (int i = ds; i < list.Count; i++)
                            {
                                COMP_INFO comp = new COMP_INFO();
                                string str = list[i];

                                int l = str.IndexOf("(");
                                string s=(-1== l) ?str: str.Substring(0,  l );
                                comp.name = s;

                                getIDfromSTR(str, ref comp, ref IDNameList);

                                comp_list.Add(comp);
                            }
                            // Both lists are replaced, not extended, so they hold only what this
                            // header produced.
                            ind.idnames = IDNameList;       //list aded
                            ind.cpl     = comp_list;        //list aded
                        }
                        else
                        {
                            // The sample name and data-file name come from the positions found in
                            // the header. If a label was missing, its position is -1, and list[-1]
                            // throws, so the whole read returns -100.
                            string str = list[sDIdx];
                            string file = list[dIdx];

                              // An empty data-file cell becomes "*" plus the line's position minus
                              // one: the first data line (cnt 1) gets "*0" and the second gets
                              // "*1". This keeps the name:file column names distinct.
                              file = (1 > file.Length) ? "*" + (cnt - 1) : file;

                            // Fields not in the table start as empty strings. readMSfile_ref later
                            // fills time, replicate, dose, the else values and s_no.
                            SAMPLEINFO si  = new SAMPLEINFO();      
                            si.time = "";
                            si.repli = "";
                            si.dose = "";
                            si.s_no = "";
                            si.els = new string[_OPTION_ELSE_COLUMNS];
                            for (int i = 0; i < _OPTION_ELSE_COLUMNS; i++)
                            {
                                si.els[i] = "";
                            }
                            si.file = file;
                            si.s_name = str;
                            // name:file is the sample's column name in the table and in the grid.
                            // data_merge and dispdata_ref join columns of equal name, so the same
                            // name:file in two imports shares one column.
                            si.name = str + ":" + file;
                            ind.smpl.Add(si);

                            // Cells beyond the compound count are ignored. A short line appends
                            // nothing to the compounds past its end.
                            for (int i = ds; i < list.Count; i++)
                            {
                                //実験データがないとき
                                if (ind.cpl.Count <= i - ds)
                                {
                                    break;
                                }
                                string str_dat = list[i];

                                // A value containing commas, which only a quoted CSV cell or a TSV
                                // cell can hold, loses every comma: 1,234 becomes 1234. If such a
                                // value is still wrapped in double quotes, as TSV cells can be,
                                // the quotes are removed too.
                                if (-1 != str_dat.IndexOf(','))
                                {
                                    str_dat = str_dat.Replace(",", "");
                                    
                                    if (('\"' ==str_dat[0]) &&
                                        ('\"' == str_dat[str_dat.Length-1] ))
                                    {
                                        str_dat = str_dat.Remove(0, 1);
                                        str_dat = str_dat.Remove(str_dat.Length - 1, 1);
                                    }
                                }
                                else if ((-1 != str_dat.IndexOf("--")))
                                {
                                    // A value containing "--" anywhere is treated as missing and
                                    // stored as an empty string.
                                    str_dat = "";
                                }
                                // Values stay strings, and each compound's abd grows by one per
                                // data line.
                                ind.cpl[i - ds].abd.Add(str_dat);
                            }
                        }
                        cnt++;
                    }
                }
            }
            catch (System.Exception ex)
            {               
                System.Console.WriteLine(ex.Message);
                return -100;
            }
            return 0;
        }

        /// <summary>
        /// Adds every "(name:value)" group of str to ci.IDs and each new name to IDNameList,
        /// keeping that list sorted. The loop ends only when no ")" remains. Text after the first
        /// colon is rejoined, so "(mz:1:2)" gives (mz, 1:2). A group without a colon, or a ")"
        /// before any "(", makes the indexing throw. The ids found so far stay, the method returns
        /// -100, and readcsv does not check the result.
        /// </summary>
        public int getIDfromSTR(string str, ref COMP_INFO ci, ref List<string> IDNameList)
        {
            try
            {
                for (int s = str.IndexOf("(") + 1; -1 != s; s = str.IndexOf("(") + 1)
                {
                    int e = str.IndexOf(")");
                    if (-1 == e)
                        break;
                    string idst = str.Substring(s, e - s);
                    string[] idva = idst.Split(':');
                    string name = idva[0];
                    string val = idva[1];
                    if (2 < idva.Length)
                    {
                        for (int n = 2; n < idva.Length; n++)
                        {
                            val += ":" + idva[n];
                        }
                    }
                    Tuple<string, string> id = new Tuple<string, string>(name, val);

                    ci.IDs.Add(id);
                    // Cuts str after the processed ")", so the next pass finds the next group.
                    str = str.Substring(e + 1, str.Length - (e + 1));
                    if (!IDNameList.Contains(name))
                    {
                        IDNameList.Add(name);
                        // Sorting after each insert keeps IDNameList in sorted order, which sets
                        // the id column order in calcDataTable.
                        IDNameList.Sort();
                    }
                }
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e.Message);
                return -100;
            }

            return 0;
        }

        /// <summary>
        /// Reads a flux CSV, which already holds its values in columns. Header cells after the
        /// first that start with "$$" name id columns, without the prefix and without duplicates.
        /// The other header cells name samples, stored as name:*. Each later line holds the
        /// compound name, the ids, then the sample values, written straight into ind.tbl. Lines are
        /// split on every comma, with no quote handling. Returns 0, or -100 when anything throws.
        /// </summary>
        public int readcsv_flx(string fileName, ref _IN_DATA ind)
        {
            try
            {
                using (StreamReader sr = new StreamReader(fileName, Encoding.GetEncoding("shift_jis")))
                {
                    int cnt = 0;


                    ind.tbl.Clear();
                    ind.tbl.Columns.Clear();
                    ind.smpl.Clear();
                    if (0 < ind.idnames.Count)
                    {
                        ind.idnames.Clear();
                    }

                    ind.file = fileName;
                    List<COMP_INFO> comp_list = new List<COMP_INFO>();

                    while (!sr.EndOfStream)
                    {
                        string[] words = sr.ReadLine().Split(',');

                        if (0 == cnt)
                        {
                            List<string> unqFile = new List<string>();
                            ind.tbl.Columns.Add(_COMPOUND_NAME_STR);
                            for (int i = 1; i < words.Length; i++)
                            {
                                string str = words[i];

                                if (0 == str.IndexOf("$$"))
                                {
                                    string s = str.Substring(2, str.Length - 2);
                                    if (!unqFile.Contains(s))
                                    {
                                        unqFile.Add(s);
                                    }
                                }
                                else
                                {
                                    // idnames takes the very list object unqFile when the first
                                    // sample cell appears. "$$" cells that come after a sample
                                    // therefore still end up in idnames and in the table.
                                    if (0 == ind.idnames.Count)
                                    {
                                        ind.idnames = unqFile;
                                    }
                                    SAMPLEINFO si = new SAMPLEINFO();
                                    si.time = "";
                                    si.repli = "";
                                    si.dose = "";
                                    si.s_no = "";
                                    si.els = new string[_OPTION_ELSE_COLUMNS];
                                    for (int j = 0; j < _OPTION_ELSE_COLUMNS; j++)
                                    {
                                        si.els[j] = "";
                                    }
                                    // The ":*" suffix gives flux samples the same name:file shape
                                    // as the other imports. No data file is recorded, and
                                    // readMSfile_ref is not run on flux imports.
                                    si.name = words[i] + ":*";
                                    si.s_name = words[i];
                                    ind.smpl.Add(si);
                                }
                            }

                            foreach (string id in unqFile)
                            {
                                ind.tbl.Columns.Add(id);
                            }
                            foreach (SAMPLEINFO si in ind.smpl)
                            {
                                ind.tbl.Columns.Add(si.name);
                            }
                            cnt++;
                        }
                        else
                        {
                            COMP_INFO comp = new COMP_INFO();
                            string str = words[0];
                            comp.name = str;
                            // Ids are paired with idnames by position, and pairing stops early if
                            // the line is short.
                            for (int i = 1; (i < words.Length) && ((i - 1) < ind.idnames.Count); i++)
                            {
                                Tuple<string, string> id = new Tuple<string, string>(ind.idnames[i - 1], words[i]);
                                comp.IDs.Add(id);
                            }
                            comp_list.Add(comp);
                            DataRow dr = ind.tbl.NewRow();
                            dr[_COMPOUND_NAME_STR] = comp.name;
                            foreach (Tuple<string, string> tup in comp.IDs)
                            {
                                dr[tup.Item1] = tup.Item2;
                            }
                            // Values are written by position: cell i goes to table column i. This
                            // lines up only while all "$$" cells come before the sample cells in
                            // the header. Example: header Reaction,$$kegg,S1,S2 gives columns
                            // Name, kegg, S1:* and S2:*, and line r1,R001,0.5,0.7 puts R001 in
                            // kegg, 0.5 in S1:* and 0.7 in S2:*. A line with more cells than
                            // columns throws and ends the read with -100.
                            for (int i = 1 + ind.idnames.Count; i < words.Length; i++)
                            {
                                dr[i] = words[i];
                            }
                            ind.tbl.Rows.Add(dr);
                            cnt++;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                return -100;
            }
            return 0;
        }


        /// <summary>
        /// Opens a .qgd data file through GCMSDataFile, where LoadFile must return 1, and copies
        /// its sample information into si. Entries 1, 2 and 3 become time, replicate and dose when
        /// they are not empty, and SampleID becomes s_no. Returns 0, -1 when the file does not
        /// load, or -100 when anything throws.
        /// </summary>
        public int readQGDData(string folder, string file, ref SAMPLEINFO si )
        {
            int res = 0;
            try
            {
                GCMSDataFile qgd = new GCMSDataFile();
                res = qgd.LoadFile(folder + file, 1);
               
                if (1 != res)
                {
                    res = -1;
                    return res;
                }
                res = 0;
             
                MSSampleInformation smpl = qgd.SampleInformation;

                for (short index = 1; index <= _OPTION_COLUMNS; index++)
                {
                    string val = smpl[index]; 
                    // An empty entry leaves the field at the "" that readcsv set.
                    if (0 != val.Length)
                    {
                        switch (index)
                        {
                            case 1: 
                                si.time = smpl[index];
                                break;
                            case 2:
                                si.repli = smpl[index];
                                break;
                            case 3:
                                si.dose = smpl[index];
                                break;
                            default:
                                break;
                                
                        }
                    }
                }
                si.s_no = smpl.SampleID;
            }
            catch (System.IO.FileNotFoundException ex)
            {
                Console.WriteLine(ex.Message);
                res = -100;
                return res;
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                res = -100;
                return res;
            }
            return res;
        }

        /// <summary>
        /// Opens a .lcd file through the LabSolutions DataObject, where LoadData must return 0. It
        /// passes the file's ten option title/value pairs to readLCDOptions, then copies SampleID
        /// into s_no. Returns 0, -1 when loading fails, or -100 when anything throws.
        /// </summary>
        public int readLCDData(string folder, string file, ref SAMPLEINFO si)
        {
            try
            {
                Shimadzu.LabSolutions.IO.Data.DataObject dt = new Shimadzu.LabSolutions.IO.Data.DataObject();
                IoModuleResult res = dt.IO.LoadData(folder + file);
                if (0 != res)
                {
                    return -1;
                }

                SampleInfoOptionObject op = dt.SampleInfoOption;

                readLCDOptions(op.OptionTitle1, op.Option1, ref si);
                readLCDOptions(op.OptionTitle2, op.Option2, ref si);
                readLCDOptions(op.OptionTitle3, op.Option3, ref si);
                readLCDOptions(op.OptionTitle4, op.Option4, ref si);
                readLCDOptions(op.OptionTitle5, op.Option5, ref si);
                readLCDOptions(op.OptionTitle6, op.Option6, ref si);
                readLCDOptions(op.OptionTitle7, op.Option7, ref si);
                readLCDOptions(op.OptionTitle8, op.Option8, ref si);
                readLCDOptions(op.OptionTitle9, op.Option9, ref si);
                readLCDOptions(op.OptionTitle10, op.Option10, ref si);

                si.s_no = dt.SampleInfo.SampleID;

                dt.IO.Close();
            }
            catch (System.IO.FileNotFoundException ex)
            {
                Console.WriteLine(ex.Message);
                return -100;
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                return -100;
            }
            return 0;
        }
        /// <summary>
        /// Routes one option by its exact, case-sensitive title: time, replicate, dose, else0 or
        /// else1. Other titles are ignored, and a later pair with the same title overwrites an
        /// earlier one. si.els needs at least two entries, which readcsv and readcsv_flx create.
        /// </summary>
        public void readLCDOptions(string title , string val, ref SAMPLEINFO si)
        {
            if ("time" == title)
            {
                si.time = val;
            }
            else if ("replicate" == title)
            {
                si.repli = val;
            }
            else if ("dose" == title)
            {
                si.dose = val;
            }
            else if ("else0" == title)
            {
                si.els[0] = val;
            }
            else if ("else1" == title)
            {
                si.els[1] = val;
            }
        }
        /// <summary>
        /// Fills each sample's details from its data file and stores the sample back after a
        /// successful read. Files that could not be read are listed in comment under a fixed
        /// heading, each followed by a comma. Returns 0 even when some samples failed, and -100
        /// only when something throws outside the per-file readers.
        /// </summary>
        public int readMSfile_ref(string folder, ref _IN_DATA table, ref string comment)
        {
            try
            {
                if (0 == table.smpl.Count)
                {
                    return 0;
                }

                List<string> errorlist = new List<string>();

                for (int i = 0; i < table.smpl.Count; i++)
                {
                    SAMPLEINFO si = table.smpl[i];

                    string file = si.file;
                    string extQGD = ".qgd";
                    string extLCD = ".lcd";

                    int res = 0;
                    // The choice tests si.name (name:file), and only a match after position 0
                    // counts. Example: sample S1 with file run01 and folder C:\d\. Neither ".qgd"
                    // nor ".lcd" is in "S1:run01", so C:\d\run01.qgd is tried, then
                    // C:\d\run01.lcd, and -2 records the file as failed. When the name does hold
                    // an extension, file is used as given if it exists and is otherwise prefixed
                    // with the folder.
                    if( 0 < si.name.IndexOf(extQGD))
                    {
                        res = readQGDData(File.Exists(file) ? "" : folder, file, ref si);
                    }
                    else if (0 < si.name.IndexOf(extLCD))
                    {
                        res = readLCDData(File.Exists(file) ? "" : folder, file, ref si);
                    }
                    else
                    {
                        if (File.Exists(folder + file + extQGD))
                        {
                            string qgd = file + extQGD;
                            res = readQGDData(folder, qgd, ref si);
                        }
                        else if (File.Exists(folder + file + extLCD))
                        {
                            string lcd = file + extLCD;
                            res = readLCDData(folder, lcd, ref si);
                        }
                        else
                        {
                            res = -2;
                        }
                    }

                    if( 0 == res)
                    {
                        // The sample is stored back into table.smpl at the same index after a
                        // successful read.
                        table.smpl[i] = si;
                    }
                    else
                    {
                        errorlist.Add(file);
                    }
                }
                if (0 < errorlist.Count)
                {
                    comment += "Analysis information of the following file is not loaded\n";
                    foreach (string s in errorlist)
                    {
                        comment += s + ",";
                    }
                }
            }
            catch (System.IO.FileNotFoundException ex)
            {
                Console.WriteLine(ex.Message);
                return -100;
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                return -100;
            }
            return 0;
        }

        /// <summary>
        /// Adds one bound grid column. name becomes DataPropertyName, which binds the column to the
        /// table column of that name, and also HeaderText. type goes into Name as a tag ("base",
        /// "id.&lt;cont&gt;" or "smpl.&lt;cont&gt;") that other methods test with IndexOf, so many
        /// columns share a Name. The select column becomes a check box. Text columns cannot be
        /// sorted, which keeps the sample-information rows at the top, where the code expects them.
        /// </summary>
        private bool addDataGridColumn( string name, string type)
        {
            if (_SELECT_CLM_NAME == name)
            {
                DataGridViewCheckBoxColumn columnSelect = new DataGridViewCheckBoxColumn();

                columnSelect.DataPropertyName = name;
                columnSelect.Name = type;
                columnSelect.HeaderText = name;
                columnSelect.FillWeight = 1;

                dataGridView1.Columns.Add(columnSelect);

            }
            else
            {
                DataGridViewTextBoxColumn columnText = new DataGridViewTextBoxColumn();

                columnText.DataPropertyName = name;
                columnText.Name = type;
                columnText.HeaderText = name;
                columnText.SortMode = DataGridViewColumnSortMode.NotSortable;
                columnText.FillWeight = 1;
            
                dataGridView1.Columns.Add(columnText);
            }
            return true;
        }

        private void clearDataGridData()
        {
            dataGridView1.Columns.Clear();
        }

        /// <summary>
        /// Turns off automatic column sizing before new columns are added, sizes rows to their
        /// cells, and lets the user resize columns.
        /// </summary>
        private void initDataGridData()
        {
            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            // Mono throws on a grid without rows ("Row headers width cant be less than 4").
            if (0 < dataGridView1.Rows.Count)
                dataGridView1.AutoResizeRowHeadersWidth(DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders);

            dataGridView1.Update();
            dataGridView1.AllowUserToResizeColumns = true;

        }

        /// <summary>
        /// Rebuilds m_cd.tbl from every import in m_cnt. It adds a fresh select column, then merges
        /// in each import's table: columns with the same name are shared, new ones are appended,
        /// and rows are added one after another. Two imports of 3 and 4 compounds give 7 data rows,
        /// and cells of columns an import lacks stay null. add_analy_data_to_disp_data then inserts
        /// the information rows, and every row, information rows included, starts unselected.
        /// Returns 0 at once when nothing has been imported.
        /// </summary>
        public int data_merge()
        {
            if (0 == m_cnt.Count)
            {
                return 0;
            }
            // The grid is detached first, so clearing the table's columns does not drive a bound
            // grid.
            dataGridView1.DataSource = null;
            m_cd.tbl.Columns.Clear();
            m_cd.tbl.Clear();
            int res = 0;

            m_cd.tbl.Columns.Add(_SELECT_CLM_NAME);
            foreach ( _IN_DATA ind in m_cnt )
            {
                m_cd.tbl.Merge(ind.tbl, true);

                //分析情報ファイル情報の更新は次項とマージ
                m_cd.file = ind.file;
            }
            res = add_analy_data_to_disp_data();

            foreach (DataRow dr in m_cd.tbl.Rows)
            {
                dr[_SELECT_CLM_NAME] = false;
            }

            return res;

        }
   
        /// <summary>
        /// Inserts the information rows at the top of m_cd.tbl and counts them in ana_infos. Each
        /// row is inserted at index 0, so the last one inserted ends on top. From top to bottom the
        /// rows are Sample Name, Sample ID, time course, replicate, dose, els[0] and els[1], which
        /// gives ana_infos 7. Id cells hold "*", and each sample cell holds its value, or "0" when
        /// the value is empty. Returns -1 if anything throws, for example when els has fewer than
        /// _OPTION_ELSE_COLUMNS entries.
        /// </summary>
        public int add_analy_data_to_disp_data()
        {
            try
            {
                //分析情報を表示用データテーブルの先頭に追加
                m_cd.ana_infos = 0;
                // One blank-labelled row per els entry.
                // Inserting i = 1 before i = 0 leaves els[0] above els[1].
                const int cnt = _OPTION_ELSE_COLUMNS;
                DataRow dr;

                m_cd.ana_infos += cnt;
                for( int i = cnt-1; -1 < i; i-- )
                {
                    dr = m_cd.tbl.NewRow();
                    // After data_merge, column 1 is Name. The label sits in the Name cell, and
                    // dispItem_ref copies it into the row header. The else rows get an empty
                    // label, which is what elseColumn looks for.
                    dr[1] = "";
                    for (int j = 0; j < m_cnt.Count; j++)
                    {
                        for (int k = 0; k < m_cnt[j].idnames.Count; k++)
                        {
                            dr[m_cnt[j].idnames[k]] = "*";
                        }

                        for (int k = 0; k < m_cnt[j].smpl.Count; k++)
                        {
                            string s = m_cnt[j].smpl[k].els[i];
                            dr[m_cnt[j].smpl[k].name] = (0 == s.Length) ? "0" : s;
                        }
                    }
                    m_cd.tbl.Rows.InsertAt(dr, 0);
                }
                m_cd.ana_infos++;
                dr = m_cd.tbl.NewRow();
                dr[1] = "(dose)";
                for (int j = 0; j < m_cnt.Count; j++)
                {
                    for (int k = 0; k < m_cnt[j].idnames.Count; k++)
                    {
                        dr[m_cnt[j].idnames[k]] = "*";
                    }

                    for (int k = 0; k < m_cnt[j].smpl.Count; k++)
                    {
                        string s = m_cnt[j].smpl[k].dose;
                        dr[m_cnt[j].smpl[k].name] = (0 == s.Length) ? "0" : s;
                    }
                }
                m_cd.tbl.Rows.InsertAt(dr, 0);

                m_cd.ana_infos++;
                dr = m_cd.tbl.NewRow();
                dr[1] = "(replicate)";
                for (int j = 0; j < m_cnt.Count; j++)
                {
                    for (int k = 0; k < m_cnt[j].idnames.Count; k++)
                    {
                        dr[m_cnt[j].idnames[k]] = "*";
                    }

                    for (int k = 0; k < m_cnt[j].smpl.Count; k++)
                    {
                        string s = m_cnt[j].smpl[k].repli;
                        dr[m_cnt[j].smpl[k].name] = (0 == s.Length) ? "0" : s;
                    }
                }
                m_cd.tbl.Rows.InsertAt(dr, 0);
                m_cd.ana_infos++;
                dr = m_cd.tbl.NewRow();
                // dispItem_Ave_ref finds this row by its header "(time course)" and parses each
                // sample cell as an integer. The "0" written for an empty time keeps that parse
                // from failing.
                dr[1] = "(time course)";
                for (int j = 0; j < m_cnt.Count; j++)
                {
                    for (int k = 0; k < m_cnt[j].idnames.Count; k++)
                    {
                        dr[m_cnt[j].idnames[k]] = "*";
                    }

                    for (int k = 0; k < m_cnt[j].smpl.Count; k++)
                    {
                        string s = m_cnt[j].smpl[k].time;
                        dr[m_cnt[j].smpl[k].name] = (0 == s.Length) ? "0" : s;
                    }
                }
                m_cd.tbl.Rows.InsertAt(dr, 0);

                m_cd.ana_infos++;
                dr = m_cd.tbl.NewRow();
                // This row ends as grid row 1. mergeSampleNo finds it by its header, and
                // makeDataGridViewText writes it as the export's second line.
                dr[1] = _SAMPLE_ID;
                for (int j = 0; j < m_cnt.Count; j++)
                {
                    for (int k = 0; k < m_cnt[j].idnames.Count; k++)
                    {
                        dr[m_cnt[j].idnames[k]] = "*";
                    }

                    for (int k = 0; k < m_cnt[j].smpl.Count; k++)
                    {
                        string s = m_cnt[j].smpl[k].s_no;
                        dr[m_cnt[j].smpl[k].name] = (0 == s.Length) ? "0" : s;
                    }
                }
                m_cd.tbl.Rows.InsertAt(dr, 0);

                m_cd.ana_infos++;
                dr = m_cd.tbl.NewRow();
                // Inserted last, so this row is row 0. makeDataGridViewText takes each sample
                // header's prefix from it, and mergeSampleName groups columns by it.
                dr[1] = _SAMPLE_NAME;
                for (int j = 0; j < m_cnt.Count; j++)
                {
                    for (int k = 0; k < m_cnt[j].idnames.Count; k++)
                    {
                        dr[m_cnt[j].idnames[k]] = "*";
                    }

                    for (int k = 0; k < m_cnt[j].smpl.Count; k++)
                    {
                        string s = m_cnt[j].smpl[k].s_name;
                        dr[m_cnt[j].smpl[k].name] = (0 == s.Length) ? "0" : s;
                    }
                }
                m_cd.tbl.Rows.InsertAt(dr, 0);
                
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Shows or hides the first row whose header reads "(dose)", then stops. The loop bound is
        /// the table's row count, which matches the grid's while the grid is bound to m_cd.tbl.
        /// </summary>
        public void doseColumn(bool b)
        {
            for (int j = 0; j < m_cd.tbl.Rows.Count; j++)
            {
                if ("(dose)" == dataGridView1.Rows[j].HeaderCell.Value.ToString())
                {
                    dataGridView1.Rows[j].Visible = b;
                    return;
                }

            }
        }

        /// <summary>
        /// Sets visibility for the rows with an empty header, which are the two else rows: the
        /// first s of them follow b and the rest are hidden. With s = 1 and b true, els[0] is shown
        /// and els[1] is hidden; with b false both are hidden. The scan stops after
        /// _OPTION_ELSE_COLUMNS such rows, so empty-headed rows further down are not touched.
        /// </summary>
        public void elseColumn(bool b)
        {
            // numericUpDown1 holds 0 to 2 with no decimals, so its text parses as an int.
            int s = int.Parse(numericUpDown1.Value.ToString());
            int cnt = 0;
            for (int j = 0; j < m_cd.tbl.Rows.Count; j++)
            {
                if ("" == dataGridView1.Rows[j].HeaderCell.Value.ToString())
                {
                    dataGridView1.Rows[j].Visible = (cnt < s) ? b : false;
                    cnt++;
                    if (_OPTION_ELSE_COLUMNS == cnt)
                        break;
                }
            }
        }

        /// <summary>
        /// Rebuilds the grid after a merge. Toggles that add columns or change values are switched
        /// off first, because the rebuild replaces the grid's columns. res, while still 0, then
        /// becomes dispdata_ref's result, and a failure ends with a message. After that the
        /// selection flags are set per column, columns 0 and 1 are frozen, the dose and else rows
        /// get their visibility, and the selection is finished by Select All in table mode or by
        /// radioListSelect in list mode.
        /// </summary>
        private void dispdata_init(ref int res)
        {
            if( 0 == m_cnt.Count)
            {
                return;
            }

            // Unchecking checkBox1 does not undo normalization. The imported values come back
            // because both callers rebuild m_cd.tbl with data_merge before calling this.
            if( true == checkBox1.Checked)
            {
                checkBox1.Checked = false;
            }

            if ( avgOfTimecoursePerDataToolStripMenuItem.Checked)
            {
                // Each call with false removes that feature's added columns and shows the hidden
                // sample columns again before its marks are cleared.
                dispItem_Ave_ref(false);
                avgOfTimecoursePerDataToolStripMenuItem.Checked = false;
                checkBox7.Checked = false;
            }

            if( mergeSampleNameToolStripMenuItem.Checked )
            {
               mergeSampleName(false);
                mergeSampleNameToolStripMenuItem.Checked = false;
                checkBox6.Checked = false;
            }

            if (mergeSampleNoToolStripMenuItem.Checked)
            {
                mergeSampleNo(false);
                mergeSampleNoToolStripMenuItem.Checked = false;
                checkBox5.Checked = false;
            }

            // Columns hidden by Hide ID Columns are made visible again before the box is cleared.
            if (checkBox4.Checked)
            {
                foreach (DataGridViewColumn column in dataGridView1.Columns)
                {
                    column.Visible = true;
                }
                checkBox4.Checked = false;
            }

            
            if (0 == res)
            {
                res = dispdata_ref();
            }

            if (0 != res)
            {
                MessageBox.Show("Fails to display data", "Error",
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return;
            }

            bool sel_sig = radioButton1.Checked;

            dataGridView1.CurrentCell = null;
            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;

            m_bIsSelClm.Clear();
           
            // The loop runs over the merged table's column count, which dispdata_ref matched by
            // adding one grid column per distinct table column. In table mode every flag is true
            // and every header except the select column's turns pink. In list mode only column 1
            // (Name) is flagged.
            for (int s = 0; s < m_cd.tbl.Columns.Count; s++)
            {
                m_bIsSelClm.Add(sel_sig);

                if( true == sel_sig )
                {
                    if (0 != s)
                    {
                        dataGridView1.Columns[s].HeaderCell.Style.BackColor = Color.Pink;
                    }
                }
                else
                {
                    if( 1 == s )
                    {
                        m_bIsSelClm[s] = true;
                        dataGridView1.Columns[s].HeaderCell.Style.BackColor = Color.Pink;
                    }
                        
                }        

            }
           
            // Freezing keeps the select and Name columns in view while the user scrolls sideways.
            dataGridView1.Columns[0].Frozen = true;

            dataGridView1.Columns[1].Frozen = true;

            dataGridView1.Columns[0].Width = 40;

            doseColumn(checkBox2.Checked);
            elseColumn(checkBox3.Checked);
            dataGridView1.Columns[0].Resizable = DataGridViewTriState.NotSet;
            // Table mode selects every row and column through button1's handler. List mode reduces
            // the flags to one column and recolors the cells.
            if (true == sel_sig)
            {
                button1.PerformClick();
            }
            else
            {
                radioListSelect();
            }
     
        }

        /// <summary>
        /// Recreates the grid columns: select, Name, then each distinct id name and each distinct
        /// sample name across the imports. Each is tagged with the cont of the first import that
        /// has it. The grid groups all id columns before all sample columns, even where the merged
        /// table interleaves them per import; this works because columns bind by DataPropertyName,
        /// not by position. Ends with dispItem_ref, which binds the data. Returns -1 if anything
        /// throws.
        /// </summary>
        public int dispdata_ref()
        {
            int res = 0;
            try
            {
                clearDataGridData();
                initDataGridData();

                //index(Select_clm) set
                addDataGridColumn(_SELECT_CLM_NAME, "base");

                addDataGridColumn(_COMPOUND_NAME_STR, "base");
                // sample-info(name, s_no, ...)
                List<string> conv = new List<string>();
                foreach (_IN_DATA ind in m_cnt)
                {
                    foreach (string id in ind.idnames)
                    {
                        string type = "id." + ind.cont;
                        if (!conv.Contains(id))
                        {
                            addDataGridColumn(id, type);
                            conv.Add(id);
                        }
                    }
                }
                conv.Clear();
                foreach (_IN_DATA ind in m_cnt)
                {
                    foreach (SAMPLEINFO si in ind.smpl)
                    {
                        string type = "smpl." + ind.cont;
                        if (!conv.Contains(si.name))
                        {
                            addDataGridColumn(si.name, type);
                            conv.Add(si.name);
                        }
                    }
                }

                res = dispItem_ref();

            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                return -1;
            }
            return res;
        }

        /// <summary>
        /// Binds m_cd.tbl to the grid and writes the row headers. It needs the grid's window handle
        /// and returns -1 without one. Information rows take their label from the Name cell, and
        /// data rows are numbered from 1: with ana_infos 7, grid row 7 is headed "1" and row 8 "2".
        /// AcceptChanges first clears the rows' change state.
        /// </summary>
        public int dispItem_ref()
        {
            if (false == dataGridView1.IsHandleCreated)
            {
                return -1;
            }
            try
            {
                m_cd.tbl.AcceptChanges();
                dataGridView1.DataSource = null;
                dataGridView1.DataSource = m_cd.tbl;

                int i;
                int j;
                for (i = 0; i < m_cd.ana_infos; i++)
                {
                    dataGridView1.Rows[i].HeaderCell.Value = m_cd.tbl.Rows[i][1];

                }
                for (j = m_cd.ana_infos; j < m_cd.tbl.Rows.Count; j++)
                {
                    const int _BASE_COLUMNS = 1;
                    DataGridViewRowHeaderCell row_h_cell = dataGridView1.Rows[j].HeaderCell;
                    i = j - m_cd.ana_infos + _BASE_COLUMNS;     //MergeによりselectColumnなし
                    row_h_cell.Value = i.ToString();
                }
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                return -1;
            }
            return 0;               
        }

        /// <summary>
        /// Removes every grid column whose DataPropertyName starts with str, together with its
        /// selection flag. Every other column is made visible, which restores the sample columns
        /// hidden when the added columns were made, and also any id columns hidden by Hide ID
        /// Columns. Removal runs from the highest index down so the collected indices stay valid.
        /// </summary>
        public int deleteAddColumn(string str)
        {
            List<int> dellist = new List<int>();

            foreach (DataGridViewColumn dataGridView1_column in dataGridView1.Columns)
            {
                if (0 != dataGridView1_column.DataPropertyName.IndexOf(str))
                {
                    dataGridView1_column.Visible = true;
                }
                else
                {
                    dellist.Add(dataGridView1_column.Index);
                }
            }
            for (int i = dellist.Count - 1; 0 <= i; i--)
            {
                DataGridViewColumn del_column = dataGridView1.Columns[dellist[i]];
                m_bIsSelClm.RemoveAt(del_column.Index);
                dataGridView1.Columns.Remove(del_column);
            }

            return 0;
        }

        /// <summary>
        /// With sig false, removes the avg. columns. Otherwise it groups sample columns by tag and
        /// time course: each column whose Name holds "smpl" gives the key Name.time, such as
        /// smpl.met.0 or smpl.met.6. The sample columns are hidden, and one avg. column per key is
        /// added, with header text from the first column of its group. Returns -1 when the handle
        /// is missing or anything throws, for example when there is no time-course row or a time is
        /// not an integer.
        /// </summary>
        public int dispItem_Ave_ref(bool sig)
        {
            //整形アイテム表示
            if (false == dataGridView1.IsHandleCreated)
            {
                return -1;
            }

            try
            {
                if (false == sig)
                {
                    return deleteAddColumn(_AVERAGE_STR);
                }

                //既存のindex取得
                List<int> SampleIndex = new List<int>();
                List<string> timeKeys = new List<string>();

                int orgClms = dataGridView1.Columns.Count;
                //行情報からtime courseを見つける
                int timeRow = -1;
                foreach (DataGridViewRow dataGridView1_row in dataGridView1.Rows)
                {
                    if ("(time course)" == dataGridView1_row.HeaderCell.Value.ToString())
                    {
                        timeRow = dataGridView1_row.Index;
                        break;
                    }
                }

                //displayされないように
                dataGridView1.Visible = false;
                //列情報から重複のないsample-nameを取得
                foreach (DataGridViewColumn dataGridView1_column in dataGridView1.Columns)
                {
                    if (-1 != dataGridView1_column.Name.IndexOf("smpl"))
                    {
                        // int.Parse normalizes the time text, so "06" and "6" share the key
                        // smpl.met.6.
                        int i = int.Parse(dataGridView1.Rows[timeRow].Cells[dataGridView1_column.Index].Value.ToString());

                        string id = dataGridView1_column.Name + "." + i.ToString();
                        if (!timeKeys.Contains(id))
                        {
                            timeKeys.Add(id);
                            SampleIndex.Add(dataGridView1_column.Index);
                        }
                        dataGridView1_column.Visible = false;
                    }
                }

                //AddColumnを追加
                for (int i = 0; i < timeKeys.Count; i++)
                {
                    string key = timeKeys[i];
                    int clmsrcIndex = SampleIndex[i];

                    DataGridViewColumn colu = new DataGridViewTextBoxColumn();
                    colu.HeaderText = _AVERAGE_STR + dataGridView1.Columns[clmsrcIndex].HeaderText;
                    colu.Name = key;
                    colu.DataPropertyName = _AVERAGE_STR + dataGridView1.Columns[clmsrcIndex].DataPropertyName;
                    colu.SortMode = DataGridViewColumnSortMode.NotSortable;

                    dataGridView1.Columns.Add(colu);
                    // Each added column gets a true flag, which keeps m_bIsSelClm aligned with the
                    // grid columns.
                    m_bIsSelClm.Add(true);
                    // Information rows are copied from the group's first column, down to the first
                    // data row, headed "1".
                    for (int j = 0; j < dataGridView1.Rows.Count; j++)
                    {
                        if ("1" == dataGridView1.Rows[j].HeaderCell.Value.ToString())
                        {
                            break;
                        }
                        DataGridViewCell cell = dataGridView1.Rows[j].Cells[clmsrcIndex];
                        dataGridView1.Rows[j].Cells[dataGridView1.Columns.Count - 1].Value = cell.Value;
                    }
                }

                //全Rowのselect-columnのマーカーが立っているときのみ
                bool sel_sig = radioButton1.Checked;
                for (int i = orgClms; i < dataGridView1.Columns.Count; i++)
                {
                    DataGridViewColumn dataGridView1_column = dataGridView1.Columns[i];
                    string[] ids = dataGridView1_column.Name.Split('.');
                    // Only the added columns have three dot-separated parts: "smpl.met.6" gives
                    // the tag part met and the time 6. Original sample columns whose Name contains
                    // that tag part, and whose time parses to the same integer, contribute to the
                    // average.
                    if (3 <= ids.Length)
                    {
                        double[] value = Enumerable.Repeat(0.0d, dataGridView1.Rows.Count).ToArray();
                        int[] cnt = Enumerable.Repeat(0, dataGridView1.Rows.Count).ToArray();

                        for (int j = 0; j < orgClms; j++)
                        {
                            DataGridViewColumn dataGridView1_column_org = dataGridView1.Columns[j];

                            if (0 == dataGridView1_column_org.Name.IndexOf("smpl"))
                            {
                                if (-1 != dataGridView1_column_org.Name.IndexOf(ids[1]))
                                {
                                    string str = dataGridView1.Rows[timeRow].Cells[dataGridView1_column_org.Index].Value.ToString();
                                    if (ids[2] == int.Parse(str).ToString())
                                    {
                                        for (int r = 0; r < dataGridView1.Rows.Count; r++)
                                        {
                                            DataGridViewRow dataGridView1_row = dataGridView1.Rows[r];
                                            // Only data rows are averaged, and a row's mean uses
                                            // only the cells that parse as numbers: for 2, empty
                                            // and 4 the result is 3.
                                            if (m_cd.ana_infos <= dataGridView1_row.Index)
                                            {
                                                string stcell = dataGridView1_row.Cells[j].Value.ToString();
                                                double dval = 0.0d;
                                                if (double.TryParse(stcell, out dval))
                                                {
                                                    value[r] += dval;
                                                    cnt[r]++;
                                                }

                                            }
                                        }
                                    }
                                }
                            }
                        }

                        for (int j = 0; j < dataGridView1.Rows.Count; j++)
                        {
                            DataGridViewRow dataGridView1_row = dataGridView1.Rows[j];

                            // Cells of selected rows get the highlight color only in table mode.
                            if (("True" == dataGridView1_row.Cells[0].Value.ToString()) && sel_sig)
                            {
                                dataGridView1_row.Cells[i].Style.BackColor = SystemColors.Info;
                            }

                            if (m_cd.ana_infos <= dataGridView1_row.Index)
                            {
                                // A row with no numeric cell in the group gets an empty string.
                                dataGridView1_row.Cells[i].Value = ((0 == cnt[j])) ? "" :
                                    (value[j] / cnt[j]).ToString();
                            }

                        }
                        if (sel_sig)
                        {
                            dataGridView1.Columns[i].HeaderCell.Style.BackColor = Color.Pink;
                        }

                    }
                }
                dataGridView1.Visible = true;
            }
            catch (System.Exception ex)
            {
                dataGridView1.Visible = true;
                System.Console.WriteLine(ex.Message);
                return -1;
            }
            return 0;
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is not cancelled here, and the backend's socket is closed on the way out.
            e.Cancel = false;
            backend.closeSocket();       
        }

        /// <summary>
        /// Builds the table export text. The first output line names each column: id and Name
        /// columns by DataPropertyName, and sample columns as "&lt;Sample Name row
        /// value&gt;:&lt;column name&gt;" with colons inside each part turned into semicolons. The
        /// second line is the Sample ID row. Then come the selected rows, from the first data row
        /// on, that have at least two non-empty cells. Only selected, visible columns are used; a
        /// non-empty collectOmics also drops id and sample columns whose tag lacks it. Returns ""
        /// when no sample column qualifies.
        /// </summary>
        private string makeDataGridViewText(string collectOmics)
        {
            const int _META_Q = 3;

            List<int> OmicsIndex = new List<int>();
            List<int> SampleIndex = new List<int>();
            List<string> headers = new List<string>();

            int Q = -1;


            // Each header after the first is stored with its leading tab, so the later swaps move
            // the tab along with the name.
            for (int i = _DB_BASE_COLUMNS-1; i < dataGridView1.Columns.Count; i++)
            {
                StringWriter stw = new StringWriter();

                if (m_bIsSelClm[i] && dataGridView1.Columns[i].Visible)
                {
                    if (0 < collectOmics.Length &&
                        -1 != dataGridView1.Columns[i].Name.IndexOf("id.") &&
                         -1 == dataGridView1.Columns[i].Name.IndexOf(collectOmics))
                    {
                        continue;
                    }
                    if ((0 < collectOmics.Length) &&
                        -1 != dataGridView1.Columns[i].Name.IndexOf("smpl") &&
                        -1 == dataGridView1.Columns[i].Name.IndexOf(collectOmics))
                    {
                        continue;
                    }

                   if (0 != headers.Count)
                    {
                        stw.Write("\t");
                    }

                    if (-1 != dataGridView1.Columns[i].Name.IndexOf("smpl"))
                    {
                        // Example: a column S1:run01 whose Sample Name cell is ctl gets the header
                        // ctl:S1;run01.
                        string head = dataGridView1.Rows[0].Cells[i].Value.ToString().Replace(":", ";");
                        stw.Write(head + ":");
                        head = dataGridView1.Columns[i].DataPropertyName.Replace(":", ";");
                        stw.Write(head);

                        SampleIndex.Add(i);
                        headers.Add(stw.ToString());
                    }
                    else
                    {
                        string str = dataGridView1.Columns[i].DataPropertyName;

                        if (-1 == Q)
                        {
                            // Q is the position of the first KEGG column, matched
                            // case-insensitively, among the non-sample columns.
                            if (-1 != str.ToLower().IndexOf("kegg"))
                            {
                                Q = OmicsIndex.Count;
                            }
                        }

                        stw.Write(str);
                        OmicsIndex.Add(i);
                        headers.Add(stw.ToString());
                    }
                }
            }

            if (0 == SampleIndex.Count)
            {
                return "";
            }

            // For metabolite export, the KEGG column is renamed KEGG_COMPOUND and moved to
            // position _META_Q, with Name at position 0. The swaps index headers with
            // OmicsIndex positions. This holds because all non-sample columns come before all
            // sample columns in the grid.
            if (-1 != collectOmics.IndexOf("met"))
            {
                if (-1 == Q)
                {
                    return "";
                }
                headers[Q] = "\tKEGG_COMPOUND";
                if (_META_Q != Q)
                {
                    // Example with non-sample columns Name, kegg, mz, pubchem, hmdb and Q = 1:
                    // positions 1 and 3 swap, giving Name, pubchem, mz, KEGG_COMPOUND, hmdb.
                    if (Q < _META_Q)
                    {
                        if (_META_Q < OmicsIndex.Count)
                        {
                            int tmp = OmicsIndex[_META_Q];
                            string tmpstr = headers[_META_Q];
                            OmicsIndex[_META_Q] = OmicsIndex[Q];
                            headers[_META_Q] = headers[Q];
                            OmicsIndex[Q] = tmp;
                            headers[Q] = tmpstr;
                        }
                        else if (OmicsIndex.Count <= _META_Q)
                        {
                            // With three or fewer non-sample columns, KEGG is first swapped to the
                            // last place. Placeholders (-1, header blank) are then inserted before
                            // it until there are four. For Name, kegg: kegg is already last, and
                            // two blanks go in, giving Name, blank, blank, KEGG_COMPOUND.
                            // Placeholders write "*" in the second line and "" in data rows.
                            int tmp = OmicsIndex.Count - 1;
                            int tmpidx = OmicsIndex[tmp];
                            string tmpstr = headers[tmp];
                            OmicsIndex[tmp] = OmicsIndex[Q];
                            headers[tmp] = headers[Q];
                            OmicsIndex[Q] = tmpidx;
                            headers[Q] = tmpstr;
                            while (_META_Q + 1 != OmicsIndex.Count)
                            {
                                int insert = OmicsIndex.Count - 1 < 0 ? 0 : OmicsIndex.Count - 1;
                                OmicsIndex.Insert(insert, -1);
                                headers.Insert(insert, (0 == insert)?"blank":"\tblank");
                            }
                        }

                    }
                    else
                    {
                        // A KEGG column after position 3 is swapped into position 3.
                        if (_META_Q < Q)
                        {
                            int tmp = OmicsIndex[_META_Q];
                            string tmpstr = headers[_META_Q];
                            OmicsIndex[_META_Q] = OmicsIndex[Q];
                            headers[_META_Q] = headers[Q];
                            OmicsIndex[Q] = tmp;
                            headers[Q] = tmpstr;
                        }

                    }
                }
            }
            StringWriter fstw = new StringWriter();
            string rtnstr = "";
            // The headers already carry their separating tabs, so they are written back to back.
            foreach (string str in headers)
            {
                fstw.Write(str);
            }

            foreach (int i in OmicsIndex)
            {
                if (0 != rtnstr.Length)
                {
                    rtnstr += "\t";
                }
                if (-1 == i)
                {
                    rtnstr += "*";
                    continue;
                }

                // Row 1 is the Sample ID row, written under the headers.
                rtnstr += dataGridView1.Rows[1].Cells[i].Value.ToString();
            }
            foreach (int i in SampleIndex)
            {
                if (0 != rtnstr.Length)
                {
                    rtnstr += "\t";
                }
                rtnstr += dataGridView1.Rows[1].Cells[i].Value.ToString();
            }
            fstw.Write("\r\n" + rtnstr + "\r\n");

            // Data output starts at the selected row headed "1". Selected rows above it, which are
            // information rows, are skipped, and if row "1" itself is not selected, no data row is
            // written at all.
            bool paragleftfirst = true;

            foreach (DataGridViewRow dataGridView1_row in dataGridView1.Rows)
            {

                if (("True" ==
                    dataGridView1_row.Cells[0].Value.ToString()) &&
                    dataGridView1_row.HeaderCell.Visible  )
                {
                    if (paragleftfirst)
                    {
                        if (!("1" == dataGridView1_row.HeaderCell.Value.ToString()))
                        {
                            continue;
                        }
                        paragleftfirst = false;
                    }

                    int visible_cnt = 0;

                    StringWriter stw = new StringWriter();
                    bool blank = true;

                    foreach (int i in OmicsIndex)
                    {
                        if (blank)
                        {
                            blank = false;
                        }
                        else
                        {
                            stw.Write("\t");
                        }
                        if (-1 == i)
                        {
                            stw.Write("");
                            continue;
                        }

                        stw.Write(dataGridView1_row.Cells[i].Value.ToString());

                        if (0 < dataGridView1_row.Cells[i].Value.ToString().Length)
                            visible_cnt++;
                    }
                    foreach (int i in SampleIndex)
                    {
                        //metabolite代謝系つなぎ
                        if (blank)
                        {
                            blank = false;
                        }
                        else
                        {
                            stw.Write("\t");
                        }

                        stw.Write(dataGridView1_row.Cells[i].Value.ToString());

                        if (0 < dataGridView1_row.Cells[i].Value.ToString().Length)
                            visible_cnt++;
                    }

                    // Rows with fewer than two non-empty cells are left out.
                    if (1 < visible_cnt)
                    {
                        fstw.Write(stw.ToString() + "\r\n");
                    }
                }
            }
            return fstw.ToString();
        }

        /// <summary>
        /// Builds the list export. For each selected, visible row whose header has no "(", which
        /// excludes the labelled information rows, it writes the value of the first selected,
        /// visible column after the select column, then a tab and a line break. A row with no such
        /// column still gives an empty line, and the blank-headed else rows are included when
        /// selected.
        /// </summary>
        private string makeListText(bool bIsHeader)
        {
            StringWriter stw = new StringWriter();
            foreach (DataGridViewRow dataGridView1_row in dataGridView1.Rows)
            {

                if (("True" ==
                    dataGridView1_row.Cells[0].Value.ToString()) &&
                    dataGridView1_row.HeaderCell.Visible &&
                    (-1 == dataGridView1_row.HeaderCell.Value.ToString().IndexOf("(")))
                {
                    foreach (DataGridViewCell cell in dataGridView1_row.Cells)
                    {                     
                        if (null != cell &&
                            0 != cell.ColumnIndex &&
                            m_bIsSelClm[cell.ColumnIndex] &&
                            dataGridView1.Columns[cell.ColumnIndex].Visible
                            )
                        {
                            stw.Write(cell.Value.ToString());
                            stw.Write("\t");
                            break;
                        }
                    }
                    stw.Write("\r\n");
                }
            }
            return stw.ToString();
        }

        /// <summary>
        /// Writes the table export as Shift_JIS to merge&lt;yyyyMMddHHmmss&gt;.szf in m_output_path
        /// and returns the path. OpenWrite plus SetLength(0) truncates an existing file. An I/O or
        /// access error shows a message and returns "", which listBox1_DoubleClick treats as
        /// nothing to send. A missing TempFile folder ends the same way, because
        /// DirectoryNotFoundException is an IOException.
        /// </summary>
        private string makeDataGridTextFile(string collectOmics)
        {
            string filePath = m_output_path + "merge" + DateTime.Now.ToString("yyyyMMddHHmmss") + _OUTPUT_FILE_EXT;
            try
            {
                FileStream fs = File.OpenWrite(filePath);
                fs.SetLength(0);

                using (StreamWriter writer = new StreamWriter(fs, Encoding.GetEncoding("shift_jis")))
                {
                    string str = makeDataGridViewText(collectOmics);

                    writer.Write(str);
                }
            }
            catch (System.IO.IOException ex)
            {
                MessageBox.Show(ex.Message, "Simple Editor",
                   MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return "";
            }
            catch (System.UnauthorizedAccessException ex)
            {
                MessageBox.Show(ex.Message, "Unauthorized Access",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return "";
            }
            return (filePath);
        }

        private string makeListTextFile()
        {
            // Writes the list export. The name normally carries a time stamp. In list mode, when a
            // selected id column has kegg or KEGG in its DataPropertyName, the fixed name
            // merge_list.txt is used and overwritten each time, matching the txt/kegg request that
            // searchGadget sends. Every control in groupBox1 is cast to RadioButton, so that group
            // may hold only radio buttons. Returns "" after an I/O or access error.
            string filePath = m_output_path + "merge_list" + DateTime.Now.ToString("yyyyMMddHHmmss") + _OUTPUT_FILE_EXT;
            try
            {
                bool isHeader = true;
                bool tableSig = false;
                foreach (System.Windows.Forms.RadioButton radioButton
                    in groupBox1.Controls)
                {
                    if (radioButton.Checked)
                    {
                        tableSig = ("Table" == radioButton.Text);
                    }
                }
				
                if( false == tableSig )
                {
                    foreach (DataGridViewColumn dataGridView1_column in dataGridView1.Columns)
                    {
                        if (m_bIsSelClm[dataGridView1_column.Index] &&
                            dataGridView1_column.Name.IndexOf("id.") == 0)
                        {
                            if (-1 != dataGridView1_column.DataPropertyName.IndexOf("kegg") ||
                                -1 != dataGridView1_column.DataPropertyName.IndexOf("KEGG")
                            )
                            {

                                filePath = m_output_path + "merge_list.txt";
                                isHeader = false;
                                break;
                            }
                        }
                    }
                }

                FileStream fs = File.OpenWrite(filePath);
                fs.SetLength(0);

                using (StreamWriter writer = new StreamWriter(fs, Encoding.GetEncoding("shift_jis")))
                {
                    string listStr = makeListText(isHeader);

                    writer.Write(listStr);
                }

            }
            catch (System.IO.IOException ex)
            {
                MessageBox.Show(ex.Message, "Simple Editor",
                   MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return "";
            }
            catch (System.UnauthorizedAccessException ex)
            {
                MessageBox.Show(ex.Message, "Unauthorized Access",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return "";
            }
            return (filePath);
        }

        /// <summary>
        /// Stamps an import with its kind, its path and its id, which is its index in m_cnt because
        /// callers pass m_cnt.Count, then appends it.
        /// </summary>
        private void setINDATA(string cont, string path, int cnt, ref _IN_DATA tmp)
        {
            tmp.cont = cont;
            tmp.file = path;
            tmp.id = cnt;
            m_cnt.Add(tmp);
        }

        /// <summary>
        /// Lets the user pick a file to import as cont. Flux imports accept only .csv; the others
        /// accept .csv or .txt. InitialDirectory is relative, so where the dialog opens depends on
        /// the working directory.
        /// </summary>
        private void readCSVMSdataAll(string cont)
        {
            
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.InitialDirectory = @"../SampleFiles";
            openFileDialog1.RestoreDirectory = true;

            string filter = "csv file(*.csv)|*.csv|tsv file(*.txt)|*.txt";
            if (-1 != cont.IndexOf("flx"))
            {
                filter = "csv file(*.csv)|*.csv";
            }
            openFileDialog1.Filter = filter;
 
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string filePath = openFileDialog1.FileName;
                readCSVMS_load(filePath, cont);

            }
        }
        /// <summary>
        /// Runs one import through to display. The average columns are dropped first, the file goes
        /// to the flux or the MS reader, a successful result is appended to m_cnt, and everything
        /// is merged and the grid rebuilt. A summary then shows the file, the column and row counts
        /// and any sample-file notes. After a failure, dispdata_init still clears the toggles but
        /// skips the rebuild and shows its own error. Exceptions are only written to the console.
        /// </summary>
        private void readCSVMS_load(string filePath , string cont)
        {
            try
            {
                if (avgOfTimecoursePerDataToolStripMenuItem.Checked)
                {
                    avgOfTimecoursePerDataToolStripMenuItem.Checked = false;
                    checkBox7.Checked = false;
                    dispItem_Ave_ref(false);
                }

                _IN_DATA ind = new _IN_DATA();
                string comment = "";
                int res = 0;
                if ("flx" == cont)
                {
                    res = readCSV_flx_ref(filePath, ref ind);
                }
                else 
                {
                    res = readCSVMSdata(filePath, ref ind, ref comment);
                }
                if( 0 == res )
                {
                    setINDATA(cont, filePath, m_cnt.Count, ref ind);
                }
                if (0 == res)
                {
                    res = data_merge();
                }
                if (0 != res)
                {
                    MessageBox.Show("Fails to data marge", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                dataGridView1.Visible = false;
                dispdata_init(ref res);
                dataGridView1.Visible = true;
                dataGridView1.Update();

                if ( 0 == res)
                {
                    string filenameonly = filePath.Substring(filePath.LastIndexOf(Path.DirectorySeparatorChar) + 1);

                    string str = "Data added successfully";

                    str += "\nfile :\t" + filenameonly + "\n";
                    // Example: 2 ids and 6 samples are reported as 9 columns (name:1 id:2
                    // Sample:6).
                    str += "Columns :\t" + (ind.idnames.Count + ind.smpl.Count + 1) + "\t(name:1 id:" +
                        ind.idnames.Count + " Sample:" + ind.smpl.Count + ")\n";
                    str += "Rows :\t" + ind.tbl.Rows.Count;
                    str += "\n\n( supplementary Information )\n" +
                        ((0 < comment.Length) ? comment : "non\n");

                    MessageBox.Show(str, "Add Data Result",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);

                }
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Divides each data row's sample values by a reference taken from the selected data rows.
        /// For each sample column, the first selected row in grid order with a numeric value sets
        /// the divisor; further numeric values in selected rows only trigger the caution. Every
        /// data row's numeric cell in a column with a divisor is then divided: a divisor of 4 turns
        /// 10 into 2.5 and the reference cell into 1. Returns -1 with no data or no selected data
        /// row, and -100 when anything throws.
        /// </summary>
        public int normalize()
        {
            if (0 == m_cnt.Count)
            {
                return -1;
            }
            try
            {
                List<int> SelRows = new List<int>();
                foreach (DataGridViewRow dataGridView1_row in dataGridView1.Rows)
                {
                    if (m_cd.ana_infos <= dataGridView1_row.Index)
                    {
                        if ("True" == dataGridView1_row.Cells[0].Value.ToString())
                        {
                            SelRows.Add(dataGridView1_row.Index);
                        }
                    }
                }

                if (1 > SelRows.Count)
                {

                    MessageBox.Show("Select one row for each omics data", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return -1;
                }

                int fIdx = 0;
                double[] value = Enumerable.Repeat(0.0d, dataGridView1.Columns.Count).ToArray();
                // fNum[j] stays true until column j has its divisor, so a false entry marks a
                // column to divide.
                bool[] fNum = Enumerable.Repeat(true, dataGridView1.Columns.Count).ToArray();

                bool fMulti = false;

                for (int j = 0; j < dataGridView1.Columns.Count; j++)
                {

                    int indx = dataGridView1.Columns[j].Name.IndexOf("smpl");
                    if (-1 != indx)
                    {
                        if (0 == fIdx)
                        {         
                           fIdx = j;
                        }

                        foreach (int i in SelRows)
                        {
                            DataGridViewCell cell = dataGridView1.Rows[i].Cells[j];
                            double dval = 0.0d;

                            if (double.TryParse(cell.Value.ToString(), out dval))
                            {
                                if (false == fNum[j])
                                {
                                    fMulti = true;
                                }
                                else
                                {
                                    value[j] = dval;
                                    fNum[j] = false;
                                }
                            }
                            else if (fNum[j])
                            {
                                value[j] = 0.0d;
                                fNum[j] = true;
                            }
                        }
                    }
                }
                foreach (DataGridViewRow dataGridView1_row in dataGridView1.Rows)
                {
                    if (m_cd.ana_infos <= dataGridView1_row.Index)
                    {
                        // The scan starts at the first sample column. Non-sample columns after it
                        // keep fNum true and are skipped.
                        for (int i = fIdx; i < dataGridView1.Columns.Count; i++)
                        {
                            if (!fNum[i])
                            {
                                double dval = 0.0d;
                                if (double.TryParse(dataGridView1_row.Cells[i].Value.ToString(), out dval))
                                {
                                    dataGridView1_row.Cells[i].Value = dval / value[i];
                                }
                            }
                        }
                    }
                }

                if (fMulti)
                {
                    MessageBox.Show("Several valid values \u200B\u200Bwere found in one column. Apply the value in the upper row"
                        , "Caution", MessageBoxButtons.OK);
                }
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                return -100;
            }
            return 0;
        }

        /// <summary>
        /// With sig false, removes the unq. columns. Otherwise add_unique_sample_column hides the
        /// visible sample columns and appends one column per distinct Sample ID, in first-seen
        /// order. Each data row then gets the mean of the numeric cells that share that ID: IDs A,
        /// A, B with values 2, 4, 6 give A = 3 and B = 6, and a group with no numeric cell gives
        /// "". Without a Sample ID row nothing is added and 0 is returned. Returns -1 with no data
        /// and -100 when anything throws.
        /// </summary>
        public int mergeSampleNo(bool sig)
        {
            if (0 == m_cnt.Count)
            {
                return -1;
            }
            try
            {
                if (false == sig)
                {
                    return deleteAddColumn(_MERGE_STR);
                }

                bool sel_sig = radioButton1.Checked;

                // Pending cell edits are ended, so the values read below are the committed ones.
                dataGridView1.EndEdit();

                List<Tuple<string, int>> SampleIDtoIndex = new List<Tuple<string, int>>();

                List<int> SampleIndex = new List<int>();
                List<string> uniqueValues = new List<string>();

                int orgClms = dataGridView1.Columns.Count;
                add_unique_sample_column(ref SampleIDtoIndex, ref SampleIndex, ref uniqueValues , _SAMPLE_ID , _MERGE_STR);


                // New columns were appended in the order of uniqueValues, so addAverage steps
                // through them in the same order.
                int addAverage = orgClms;
                for (int k = 0; k < uniqueValues.Count; k++)
                {
                    string str = uniqueValues[k];

                    List<int> AverageCol = new List<int>();
                    for (int j = 0; j < SampleIDtoIndex.Count; j++)
                    {
                        if (str == SampleIDtoIndex[j].Item1)
                        {
                            AverageCol.Add(SampleIDtoIndex[j].Item2);
                        }
                    }

                    for (int j = 0; j < dataGridView1.Rows.Count; j++)
                    {
                        DataGridViewRow dataGridView1_row = dataGridView1.Rows[j];

                        if (("True" == dataGridView1_row.Cells[0].Value.ToString()) && sel_sig)
                        {
                            dataGridView1_row.Cells[addAverage].Style.BackColor = SystemColors.Info;
                        }



                        if (j < m_cd.ana_infos)
                        {
                            continue;
                        }
                        double value = 0;
                        int cnt = 0;
                        foreach (int col in AverageCol)
                        {

                            string str1 = dataGridView1_row.Cells[col].Value.ToString();

                            if (0 != str1.Length)
                            {
                                double dvar = 0.0d;
                                if (double.TryParse(str1, out dvar))
                                {
                                    value += dvar;
                                    cnt++;
                                }
                            }

                        }
                        dataGridView1_row.Cells[addAverage].Value = (cnt == 0) ? "" : (value / cnt).ToString();
                    }

                    if (sel_sig)
                    {
                        dataGridView1.Columns[addAverage].HeaderCell.Style.BackColor = Color.Pink;
                    }

                    addAverage++;

                }
                dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                return -100;
            }
            return 0;
        }

        /// <summary>
        /// Same averaging as mergeSampleNo, but grouped by the Sample Name row, and it also returns
        /// -1 when the grid has no window handle. Added columns follow the first-seen order of the
        /// names: ctl, trt, ctl gives ctl then trt.
        /// </summary>
        public int mergeSampleName(bool sig)
        {
            if (0 == m_cnt.Count )
            {
                return -1;
            }

            //整形アイテム表示
            if (false == dataGridView1.IsHandleCreated)
            {
                return -1;
            }
            try
            {
                if (false == sig)
                {
                    return deleteAddColumn( _MERGE_STR);
                }

                bool sel_sig = radioButton1.Checked;

                dataGridView1.EndEdit();

                List<Tuple<string, int>> SampleNametoIndex = new List<Tuple<string, int>>();

                List<int> SampleIndex = new List<int>();
                List<string> uniqueValues = new List<string>();

                int orgClms = dataGridView1.Columns.Count;

                add_unique_sample_column(ref SampleNametoIndex, ref SampleIndex, ref uniqueValues , _SAMPLE_NAME, _MERGE_STR);

                int addAverage = orgClms;
                for (int k = 0; k < uniqueValues.Count; k++)
                {
                    string str = uniqueValues[k];

                    List<int> AverageCol = new List<int>();
                    for (int j = 0; j < SampleNametoIndex.Count; j++)
                    {
                        if (str == SampleNametoIndex[j].Item1)
                        {
                            AverageCol.Add(SampleNametoIndex[j].Item2);
                        }
                    }

                    for (int j = 0; j < dataGridView1.Rows.Count; j++)
                    {
                        DataGridViewRow dataGridView1_row = dataGridView1.Rows[j];

                        if (("True" == dataGridView1_row.Cells[0].Value.ToString()) && sel_sig)
                        {
                            dataGridView1_row.Cells[addAverage].Style.BackColor = SystemColors.Info;
                        }

                        if (j < m_cd.ana_infos)
                        {
                            continue;
                        }
                        double value = 0;
                        int cnt = 0;
                        foreach (int col in AverageCol)
                        {

                            string str1 = dataGridView1_row.Cells[col].Value.ToString();

                            if (0 != str1.Length)
                            {
                                double dvar = 0.0d;
                                if (double.TryParse(str1, out dvar))
                                {
                                    value += dvar;
                                    cnt++;
                                }
                            }

                        }
                        dataGridView1_row.Cells[addAverage].Value = (cnt == 0) ? "" : (value / cnt).ToString();
                    }

                    if (sel_sig)
                    {
                        dataGridView1.Columns[addAverage].HeaderCell.Style.BackColor = Color.Pink;
                    }

                    addAverage++;

                }

                dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
            catch (System.Exception ex)
            {

                System.Console.WriteLine(ex.Message);
                return -100;
            }
            return 0;

        }

        /// <summary>
        /// Finds the first row whose header contains searchName and reads that row across every
        /// visible sample column. sNoList gets each (value, column) pair, uniqueValues gets each
        /// value once in first-seen order, firstColumns gets that value's first column, and each
        /// source column is hidden. One column per value is then appended with a true flag, and the
        /// information rows are copied into it down to the row headed "1". Nothing happens when no
        /// row matches.
        /// </summary>
        private void add_unique_sample_column(
            ref List<Tuple<string, int>> sNoList, 
            ref List<int> firstColumns, ref List<string> uniqueValues , 
            string searchName , string addName  )
        {
            //dataGridView1_column.DataPropertyName cannot catch header   
            //get sample no 
            int s_no_rw = -1;
            foreach (DataGridViewRow dataGridView1_row in dataGridView1.Rows)
            {
                if (-1 != dataGridView1_row.HeaderCell.Value.ToString().IndexOf(searchName))
                {
                    s_no_rw = dataGridView1_row.Index;
                    break;
                }
            }

            if (-1 == s_no_rw)
            {
                return;
            }

            //AddColumn merge(avg)
            //Get samples no with unique 
            foreach (DataGridViewCell ce in dataGridView1.Rows[s_no_rw].Cells)
            {
                if (-1 != dataGridView1.Columns[ce.ColumnIndex].Name.IndexOf("smpl")  && 
                                  dataGridView1.Columns[ce.ColumnIndex].Visible)
                {
                    Tuple<string, int> tmp = new Tuple<string, int>(ce.Value.ToString(), ce.ColumnIndex);

                    sNoList.Add(tmp);               //<datareference, datacolumnindex>
                    if (!uniqueValues.Contains(ce.Value.ToString()))
                    {
                        uniqueValues.Add(ce.Value.ToString());
                        firstColumns.Add(ce.ColumnIndex);
                    }

                    dataGridView1.Columns[ce.ColumnIndex].Visible = false;
                }
            }

            // Sorting orders the pairs by value, then by column. Callers pick pairs by value, so
            // the order does not change their result.
            sNoList.Sort();

            //AddColumn 
            for (int i = 0; i < uniqueValues.Count; i++)
            {
                string uniqueValue = uniqueValues[i];
                int clmsrcIndex = firstColumns[i];

                DataGridViewColumn TmpColm = new DataGridViewTextBoxColumn();
                // Header text and DataPropertyName take addName plus the first column's own. The
                // Name set below is value.tag, e.g. A.smpl.met, which still contains "smpl".
                // Checks using IndexOf("smpl") != -1, as in normalize, imputate and this method,
                // therefore treat the added column as a sample column, while checks that need
                // "smpl" at position 0 do not.
                TmpColm.HeaderText = addName + dataGridView1.Columns[clmsrcIndex].HeaderText;
                
                //namae is must 
                TmpColm.Name = uniqueValue + "." + dataGridView1.Columns[clmsrcIndex].Name;
                TmpColm.DataPropertyName = addName + dataGridView1.Columns[clmsrcIndex].DataPropertyName;
                TmpColm.SortMode = DataGridViewColumnSortMode.NotSortable;

                dataGridView1.Columns.Add(TmpColm);
                m_bIsSelClm.Add(true);
      
                for (int j = 0; j < dataGridView1.Rows.Count; j++)
                {
                    if ("1" == dataGridView1.Rows[j].HeaderCell.Value.ToString())
                    {
                        break;
                    }
                    DataGridViewCell cell = dataGridView1.Rows[j].Cells[clmsrcIndex];

                    dataGridView1.Rows[j].Cells[dataGridView1.Columns.Count - 1].Value = cell.Value;

                }
            }
        }

        /// <summary>
        /// Asks for imputation settings in Form2, stores them in m_imp and fills cells of data
        /// rows: every data row when tar is 0, otherwise only the selected ones. Within a row,
        /// sample cells that parse as numbers give min and max, and only cells that are non-empty
        /// yet not numeric are replaced, so empty cells stay empty. imp 0 writes the entered value,
        /// 1 the row minimum, and 2 a random value between min and max, drawn per cell. A cancelled
        /// dialog changes nothing.
        /// </summary>
        public void imputate()
        {
            //Show set dialog
            Form2 form2 = new Form2();
            form2.TextBoxText = m_imp.val.ToString();
            //          * TAR  ALL 0 SELECT 1
            //          * IMP  STA 0 MIN    1 RND  2
            form2.radio_tar_all = (0 == m_imp.tar) ? true : false;
            form2.radio_tar_sel = (0 == m_imp.tar) ? false : true;
            form2.radio_imp_st = (0 == m_imp.imp) ? true : false;
            form2.radio_imp_min = (1 == m_imp.imp) ? true : false;
            form2.radio_imp_rnd = (2 == m_imp.imp) ? true : false;
            form2.ShowDialog(this);

            if (false == form2.isok)
            {
                form2.Dispose();
                return;
            }
            m_imp.val = double.Parse(form2.TextBoxText);
            m_imp.tar = (true == form2.radio_tar_all) ? 0 : 1;
            m_imp.imp = (true == form2.radio_imp_st) ? 0 : (true == form2.radio_imp_min) ? 1 : 2;

            form2.Dispose();

            //fill number in Empty cell
            foreach (DataGridViewRow dataGridView1_row in dataGridView1.Rows)
            {
                if (m_cd.ana_infos <= dataGridView1_row.Index)
                {
                   if (1 != m_imp.tar || "True" == dataGridView1_row.Cells[0].Value.ToString())
                   {
                        // Example: cells 2, 8 and n/a give min 2 and max 8, so mode 1 writes 2
                        // into the n/a cell and mode 2 writes a value in [2, 8). With no numeric
                        // cell in the row, min stays 1e+100.
                        double min = 1e+100;
                        double max = -1e+100;
                        List<int> cols = new List<int>();

                        foreach (DataGridViewCell dataGridView1_Cell in dataGridView1_row.Cells)
                        {
                            DataGridViewColumn dataGridView1_column = dataGridView1.Columns[dataGridView1_Cell.ColumnIndex];
                            if (-1 != dataGridView1_column.Name.IndexOf("smpl"))
                            {
                                string str = dataGridView1_Cell.Value.ToString();
                                if (0 != str.Length)
                                {
                                    double dval = 0.0d;
                                    if (double.TryParse(str, out dval))
                                    {
                                        min = (min < dval) ? min : dval;
                                        max = (max < dval) ? dval : max;
                                    }
                                    else
                                    {
                                        cols.Add(dataGridView1_Cell.ColumnIndex);
                                    }
                                }
                            }
                        }
                        double val = (0 == m_imp.imp) ? m_imp.val :
                                     (1 == m_imp.imp) ? min : 0;
                        var rnd = new Random();
                        foreach (int idx in cols)
                        {
                            val = (2 == m_imp.imp) ? rnd.NextDouble() * (max - min) + min : val;
                            dataGridView1_row.Cells[idx].Value = val;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the form to its empty state. It clears the normalization mark, switches off the
        /// column-adding toggles, which removes their columns, and then drops all imports, grid
        /// rows, columns, the merged table and the selection flags. After that, data_merge and
        /// dispdata_init return at once until a new file is loaded.
        /// </summary>
        public void clearData()
        {
            //flag消す
            if (true == checkBox1.Checked)
            {
                checkBox1.Checked = false;
            }

            if (avgOfTimecoursePerDataToolStripMenuItem.Checked)
            {
                dispItem_Ave_ref(false);
                avgOfTimecoursePerDataToolStripMenuItem.Checked = false;
                checkBox7.Checked = false;
            }

            if (mergeSampleNameToolStripMenuItem.Checked)
            {
                mergeSampleName(false);
                mergeSampleNameToolStripMenuItem.Checked = false;
                checkBox6.Checked = false;
            }

            if (mergeSampleNoToolStripMenuItem.Checked)
            {
                mergeSampleNo(false);
                mergeSampleNoToolStripMenuItem.Checked = false;
                checkBox5.Checked = false;
            }

            m_cnt.Clear();
            dataGridView1.DataSource = null;
            dataGridView1.Rows.Clear();
            dataGridView1.Columns.Clear();
            m_cd.tbl.Columns.Clear();
            m_cd.tbl.Clear();
            m_bIsSelClm.Clear();

        }

        /// <summary>
        /// Puts the selection into list mode. Only the first flagged column from index 1 on stays
        /// selected; the others lose their flag and pink header, so flags T,F,T for columns 1 to 3
        /// become T,F,F. If no row is selected, every row is selected. Cells of the selected column
        /// in selected rows get the highlight color, and all other cells from column 1 on get the
        /// alternating row color.
        /// </summary>
        public void radioListSelect()
        {
            const int BASE_CLM = 1;

            bool flg = false;
            for (int i = BASE_CLM; i < m_bIsSelClm.Count; i++)
            {
                if (m_bIsSelClm[i])
                {
                    if (false == flg)
                    {
                        flg = true;
                    }
                    else
                    {
                        dataGridView1.Columns[i].HeaderCell.Style.BackColor = SystemColors.Control;
                        m_bIsSelClm[i] = false;
                    }
                }
            }

            bool flg0 = true;
            foreach (DataGridViewRow dataGridView1_row in dataGridView1.Rows)
            {
                // flg0 stays true only while every row's select value reads False.
                flg0 &= ("False" == dataGridView1_row.Cells[0].Value.ToString());
            }

            if (flg0)
            {
                foreach (DataGridViewRow dataGridView1_row in dataGridView1.Rows)
                {
                    dataGridView1_row.Cells[0].Value = true;
                }
            }


            for (int i = BASE_CLM; i < m_bIsSelClm.Count; i++)
            {
                bool sel = (m_bIsSelClm[i]);

                if ( sel )
                {
                    foreach (DataGridViewRow dataGridView1_row in dataGridView1.Rows)
                    {
                        bool rowsel = ("True" == dataGridView1_row.Cells[0].Value.ToString());
                        Color col = (1 == (dataGridView1_row.Index % 2)) ? SystemColors.Control : SystemColors.ControlLightLight;
                        dataGridView1_row.Cells[i].Style.BackColor = (sel && rowsel) ? SystemColors.Info : col;
                    }
                }
                else
                {
                    foreach (DataGridViewRow dataGridView1_row in dataGridView1.Rows)
                    {
                        Color col = (1 == (dataGridView1_row.Index % 2)) ? SystemColors.Control : SystemColors.ControlLightLight;
                        dataGridView1_row.Cells[i].Style.BackColor = col;
                    }
                }
            }
        }   
        
        /// <summary>
        /// Clears every column flag from index 1 and the pink headers. Only rows whose select value
        /// is not False have their cells reset to the alternating color.
        /// </summary>
        public void allcolumnUnselect()
        {
            for (int i = 1; i < m_bIsSelClm.Count; i++)
            {
                m_bIsSelClm[i] = false;
                dataGridView1.Columns[i].HeaderCell.Style.BackColor = SystemColors.Control;
            }

            foreach (DataGridViewRow dataGridView1_row in dataGridView1.Rows)
            {
                if (("False" == dataGridView1_row.Cells[0].Value.ToString()))
                {
                    continue;
                }

                Color col = (1 == (dataGridView1_row.Index % 2)) ? SystemColors.Control : SystemColors.ControlLightLight;

                foreach (DataGridViewCell cell in dataGridView1_row.Cells)
                {
                    cell.Style.BackColor = col;
                }
            }
        }

        //menu ***************************************************

        private void openProteinQuantFilecsvToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The three Add entries differ only in the cont they pass on: pro, met or flx.
            readCSVMSdataAll("pro");
        }

        private void openMetaboliteQuantFilecsvToolStripMenuItem_Click(object sender, EventArgs e)
        {
            readCSVMSdataAll("met");
        }

        private void openFluxQuantFilecsvToolStripMenuItem_Click(object sender, EventArgs e)
        {
            readCSVMSdataAll("flx");
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Toggles the menu mark, and checking it runs normalize; on failure both marks are
        /// cleared. If checkBox1 was unchecked, setting it raises checkBox1_CheckedChanged, which
        /// runs normalize a second time. The reference cells are already 1 by then, so with nonzero
        /// divisors the values stay the same. Unchecking only removes the mark and leaves the
        /// divided values in place.
        /// </summary>
        private void normalizebyselectedrowsStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (0 == m_cnt.Count)
            {
                return;
            }

            // Ending the edit first commits a pending check-box change, so the row selection is
            // current.
            dataGridView1.EndEdit();
            ToolStripMenuItem tsmi = (System.Windows.Forms.ToolStripMenuItem)sender;
            tsmi.Checked = !tsmi.Checked;
            if (true == tsmi.Checked)
            {
                int res = normalize();
                if ((-1 == res) || (-100 == res))
                {
                    normalizebyselectedrowsStripMenuItem1.Checked = false;
                    checkBox1.Checked = false;
                    return;
                }
                checkBox1.Checked = true;
            }

        }

        private void imputatemissingdataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            imputate();
        }

        /// <summary>
        /// The menu mark is flipped before mergeSampleNo runs, so it tells the method which way to
        /// go; checkBox5 is then set to match.
        /// </summary>
        private void mergeSampleNoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (0 == m_cnt.Count)
            {
                return;
            }

            dataGridView1.EndEdit();

            ToolStripMenuItem tsmi = (System.Windows.Forms.ToolStripMenuItem)sender;
            tsmi.Checked = !tsmi.Checked;
            int result = mergeSampleNo(tsmi.Checked);
            if ((-1 == result) || (-100 == result))
            {
                tsmi.Checked = false;
                checkBox5.Checked = false;
                return;
            }
            checkBox5.Checked = tsmi.Checked;

        }

        /// <summary>
        /// Same toggle pattern as the Sample ID merge, using sample names and checkBox6.
        /// </summary>
        private void mergeSampleNameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (0 == m_cnt.Count)
            {
                return;
            }

            dataGridView1.EndEdit();
            ToolStripMenuItem tsmi = (System.Windows.Forms.ToolStripMenuItem)sender;
            tsmi.Checked = !tsmi.Checked;
            int result = mergeSampleName( tsmi.Checked );
            if ((-1 == result) || (-100 == result))
            {
                tsmi.Checked = false;
                checkBox6.Checked = false;
                return;
            }
            checkBox6.Checked = tsmi.Checked;
        }
        private void clearLoadDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clearData();
        }

        /// <summary>
        /// Flips the average mark and applies it. An error message appears only when switching on
        /// failed, and a failure in either direction clears both marks.
        /// </summary>
        private void avgOfTimecoursePerDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (0 == m_cnt.Count)
            {
                return;
            }

            dataGridView1.EndEdit();
            ToolStripMenuItem tsmi = (System.Windows.Forms.ToolStripMenuItem)sender;
            tsmi.Checked = !tsmi.Checked;
            if (0 != dispItem_Ave_ref(tsmi.Checked))
            {
                if (tsmi.Checked)
                {
                    MessageBox.Show("Fails to calcurate Avg. of timecourse per data", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                tsmi.Checked = false;
                checkBox7.Checked = false;
                return;
            }
            checkBox7.Checked = tsmi.Checked;
        }

        /// <summary>
        /// Nothing happens when the help file is not found relative to the working directory.
        /// </summary>
        private void toolStripMenuItemHelp_Click(object sender, EventArgs e)
        {
            if (File.Exists(_HELP_FILE_PATH))
            {
                // Mono cannot open a document through the shell and throws; xdg-open does it there.
                if (PlatformID.Unix == Environment.OSVersion.Platform)
                    System.Diagnostics.Process.Start("xdg-open", _HELP_FILE_PATH.Replace('\\', '/'));
                else
                    System.Diagnostics.Process.Start(_HELP_FILE_PATH);
            }
        }

        //Button *************************************************

        private void button2_Click(object sender, EventArgs e)
        {
            // The Output Style group decides whether the search asks for table or list consumers.
            bool sig = false;

            foreach (System.Windows.Forms.RadioButton radioButton in groupBox1.Controls)
            {
                if (radioButton.Checked)
                {
                    sig = ("Table" == radioButton.Text);
                }
            }
            searchGadget(sig);


        }

        /// <summary>
        /// Asks the backend for gadgets that accept the output. The answer arrives in
        /// propertyChange under ID_GET_COMPATIBLE_GADGET_LIST_RESPONSE and fills listBox1. List mode with a selected
        /// KEGG id column asks for txt/kegg, to match the merge_list.txt that makeListTextFile then
        /// writes.
        /// </summary>
        public void searchGadget(bool bIsTable)
        {
            string ext = "szf";
            string type = "tsv";

            if (false == bIsTable)
            {
                //list指定で選択列にkegg情報が含まれてたら処理をつなぎに行く
                foreach (DataGridViewColumn dataGridView1_column in dataGridView1.Columns)
                {
                    // Column 0 is skipped. The first selected id column with kegg or KEGG in its
                    // DataPropertyName switches the request.
                    if ((0 != dataGridView1_column.Index) &&
                        m_bIsSelClm[dataGridView1_column.Index] &&
                        dataGridView1_column.Name.IndexOf("id.") == 0)
                    {
                        if (-1 != dataGridView1_column.DataPropertyName.IndexOf("kegg") ||
                            -1 != dataGridView1_column.DataPropertyName.IndexOf("KEGG")
                        )
                        {

                            ext = "txt";
                            type = "kegg";
                            break;
                        }
                    }
                }
            }

            try
            {
                // A NullReferenceException from the request is ignored, and listBox1 keeps its
                // items.
                backend.requestCompatibleGadgetList(ext, type);

            }
            catch (System.NullReferenceException)
            {
                
            }
        }

        //Button *************************************************

        private void button1_Click(object sender, EventArgs e)
        {
            // Select All marks every row, information rows included, highlights every cell after
            // the select column, and commits the check-box edits. It then flags every column from
            // index 1 and turns its header pink. The column flags are skipped while no grid has
            // been built.
            foreach (DataGridViewRow dataGridView1_row in dataGridView1.Rows)
            {
                dataGridView1_row.Cells[0].Value = true;
                for (int i = 1; i < dataGridView1.Columns.Count; i++)
                {
                    dataGridView1_row.Cells[i].Style.BackColor = SystemColors.Info;
                }
            }
            dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);

            if (0 == m_bIsSelClm.Count)
            {
                return;
            }

            foreach (DataGridViewColumn dataGridView1_column in dataGridView1.Columns)
            {
                if (1 <= dataGridView1_column.Index)
                {
                    m_bIsSelClm[dataGridView1_column.Index] = true;
                    dataGridView1.Columns[dataGridView1_column.Index].HeaderCell.Style.BackColor = Color.Pink;
                }
            }

        }

        /// <summary>
        /// Deselect All clears every row mark and every column flag from index 1, and restores the
        /// alternating cell colors and plain headers.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dataGridView1_row in dataGridView1.Rows)
            {
                dataGridView1_row.Cells[0].Value = false;
                for (int i = 1; i < dataGridView1.Columns.Count; i++)
                {
                    Color col = (1 == (dataGridView1_row.Index % 2)) ? SystemColors.Control : SystemColors.ControlLightLight;
                    dataGridView1_row.Cells[i].Style.BackColor = col;
                }
            }

            dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);


            foreach (DataGridViewColumn dataGridView1_column in dataGridView1.Columns)
            {
                if (1 <= dataGridView1_column.Index)
                {
                    m_bIsSelClm[dataGridView1_column.Index] = false;
                    dataGridView1.Columns[dataGridView1_column.Index].HeaderCell.Style.BackColor = SystemColors.Control;
                }

            }
        }

        /// <summary>
        /// Rebuilds the grid from the stored imports, which restores the imported values:
        /// normalization and imputation changed only m_cd.tbl, and data_merge rebuilds it.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            int res = 0;

            if (0 == res)
            {
                res = data_merge();
            }
            if (0 != res)
            {
                MessageBox.Show("Fails to data marge", "Error",
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            dataGridView1.Visible = false;
            dispdata_init(ref res);
            dataGridView1.Visible = true;

        }

        private void button5_Click(object sender, EventArgs e)
        {
            clearData();
        }

        private void button6_Click(object sender, EventArgs e)
        {
            allcolumnUnselect();
        }

        //DATA GRID VIEW ******************************************
        private void dataGridView1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Header click. On the select column it selects every row when none is selected and
            // otherwise clears every row. On another column it toggles that column's flag in table
            // mode; in list mode it either clears the flagged column or moves the single flag to
            // the clicked one. Afterwards cell colors are redrawn for the clicked column, or for
            // all columns after a row change or in list mode.
            if (m_bIsSelClm.Count < e.ColumnIndex)
            {
                return;
            }
            if (0 == m_bIsSelClm.Count)
            {
                return;
            }

            int idx = e.ColumnIndex;
            bool clsig = false;
            if (0 == e.ColumnIndex)
            {
                // Clearing the current cell ends any edit in it before the select values are
                // rewritten.
                dataGridView1.CurrentCell = null;
                bool anySelected = false;
                for(int i=0; i < dataGridView1.Rows.Count; i++ )
                {
                    if ("True" == dataGridView1.Rows[i].Cells[0].Value.ToString())
                    {
                        anySelected = true;
                        break;
                    }
                }

                foreach (DataGridViewRow dataGridView1_row in dataGridView1.Rows)
                {
                    dataGridView1_row.Cells[0].Value = !anySelected;
                }
                dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);

            }
            else 
            {
                if (radioButton1.Checked)
                {
                    m_bIsSelClm[idx] = !m_bIsSelClm[idx];
                    dataGridView1.Columns[idx].HeaderCell.Style.BackColor = (m_bIsSelClm[idx]) ? Color.Pink : SystemColors.Control;
                }
                else
                {
                    if (m_bIsSelClm[idx])
                    {
                        m_bIsSelClm[idx] = false;
                        dataGridView1.Columns[idx].HeaderCell.Style.BackColor = SystemColors.Control;
                    }
                    else
                    {

                        for (int i = 1; i < m_bIsSelClm.Count; i++)
                        {
                            m_bIsSelClm[i] = false;
                            dataGridView1.Columns[i].HeaderCell.Style.BackColor = SystemColors.Control;
                        }
                        m_bIsSelClm[idx] = true;
                        dataGridView1.Columns[idx].HeaderCell.Style.BackColor = Color.Pink;
                    }

                }
                dataGridView1.Columns[idx].Selected = false;
                



            }

            clsig = m_bIsSelClm[idx];

            foreach (DataGridViewRow dataGridView1_row in dataGridView1.Rows)
            {
                bool rowsig = ("True" == dataGridView1_row.Cells[0].Value.ToString());

                Color col = (1 == (dataGridView1_row.Index % 2))? SystemColors.Control : SystemColors.ControlLightLight;

                if (0 != idx)
                {
                    if (radioButton1.Checked)
                    {
                        dataGridView1_row.Cells[idx].Style.BackColor = (clsig && rowsig) ? SystemColors.Info : col;
                    }
                    else
                    {
                        for (int i = 1; i < dataGridView1.Columns.Count; i++)
                        {
                            dataGridView1_row.Cells[i].Style.BackColor = m_bIsSelClm[i] && rowsig ? SystemColors.Info : col;
                          
                        }
                    }
                }
                else
                {
                    for (int i = 1; i < dataGridView1.Columns.Count; i++)
                    {
                        dataGridView1_row.Cells[i].Style.BackColor = m_bIsSelClm[i] && rowsig ? SystemColors.Info : col;
                    }
                }
            }
        }

        private void dataGridView1_ColumnHeaderMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            dataGridView1_ColumnHeaderMouseClick(sender, e); 
        }

        /// <summary>
        /// A check-box click in column 0 is committed at once, because the cell's value only
        /// changes on commit. The row's cells from column 1 on are then colored from the row mark
        /// and the column flags.
        /// </summary>
        private void dataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if ((0 == dataGridView1.CurrentCellAddress.X)
                &&
                dataGridView1.IsCurrentCellDirty)
            {
                dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
                int rIdx = dataGridView1.CurrentCellAddress.Y;
                bool rowsig = ("True" == dataGridView1.Rows[rIdx].Cells[0].Value.ToString());
                Color col = (1 == (rIdx % 2)) ? SystemColors.Control : SystemColors.ControlLightLight;
                for (int i = 1; i < dataGridView1.Columns.Count; i++)
                {
                    bool clsig = m_bIsSelClm[i];
                    dataGridView1.Rows[rIdx].Cells[i].Style.BackColor = clsig && rowsig ? SystemColors.Info : col;
                }
            
            }   
        }


        /// <summary>
        /// Sends the export to the gadget picked by double click. The list index is mapped back
        /// into backend.getCompatibleGadgetList, and a gadget whose name contains "Volcano Plot"
        /// gets the met-only table layout. Table mode writes the grid export and list mode the list
        /// export. An empty path, returned after a write error, stops before sending; an export
        /// with no sample column is still written, as an empty file, and sent.
        /// </summary>
        private void listBox1_DoubleClick(object sender, EventArgs e)
        {
            bool sig = radioButton1.Checked;

            if (-1 < listBox1.SelectedIndex)
            {
                List<Gadget> gadlist = backend.getCompatibleGadgetList();
                string gadName = gadlist[listBox1.SelectedIndex].GadgetName;
                string gadId = gadlist[listBox1.SelectedIndex].GadgetID;
                string collectOmics = "";

                if ( -1 != gadName.IndexOf("Volcano Plot"))
                {
                    collectOmics = "met";
                }

                string filePath = (true == sig) ? makeDataGridTextFile(collectOmics) :
                    makeListTextFile();
                if (0 >= filePath.Length)
                {
                    return;
                }
                backend.sendDatatoGadget(filePath, gadName, gadId);
            }
            else
            {
                MessageBox.Show("Select Gadget from list", "Error",
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// The list is emptied whenever it loses focus, so targets must be searched for again after
        /// focus moves away.
        /// </summary>
        private void listBox1_Leave(object sender, EventArgs e)
        {
            listBox1.Items.Clear();
        }

        /// <summary>
        /// Changing Output Style empties the target list, since the search depends on the style.
        /// Switching to List also reduces the column flags to one through radioListSelect, while
        /// switching to Table keeps them.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            listBox1.Items.Clear();
            if (true == radioButton1.Checked)
            {
                return;
            }
            radioListSelect();

        }

        /// <summary>
        /// Checking normalizes the current grid; unchecking changes nothing.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox1.Checked)
            {
                normalize();
            }
        }

        private void checkBox5_CheckedChanged(object sender, EventArgs e)
        {
            if (0 == m_cnt.Count)
            {
                return;
            }
            // The menu item sets the check box after doing the work itself; doing it again here
            // would add a second set of columns.
            if (mergeSampleNoToolStripMenuItem.Checked == checkBox5.Checked)
            {
                return;
            }

            dataGridView1.EndEdit();
            int result = mergeSampleNo(checkBox5.Checked);
            if ((-1 == result) || (-100 == result))
            {
                mergeSampleNoToolStripMenuItem.Checked = false;
                checkBox5.Checked = false;
                return;
            }
            mergeSampleNoToolStripMenuItem.Checked = checkBox5.Checked;

        }

        private void checkBox6_CheckedChanged(object sender, EventArgs e)
        {
            if (0 == m_cnt.Count)
            {
                return;
            }
            // The menu item sets the check box after doing the work itself; doing it again here
            // would add a second set of columns.
            if (mergeSampleNameToolStripMenuItem.Checked == checkBox6.Checked)
            {
                return;
            }
            dataGridView1.EndEdit();
            int result = mergeSampleName(checkBox6.Checked);
            if ((-1 == result) || (-100 == result))
            {
                mergeSampleNameToolStripMenuItem.Checked = false;
                checkBox6.Checked = false;
                return;
            }
            mergeSampleNameToolStripMenuItem.Checked = checkBox6.Checked;

        }

        private void checkBox7_CheckedChanged(object sender, EventArgs e)
        {
            if (0 == m_cnt.Count)
            {
                return;
            }
            // The menu item sets the check box after doing the work itself; doing it again here
            // would add a second set of columns.
            if (avgOfTimecoursePerDataToolStripMenuItem.Checked == checkBox7.Checked)
            {
                return;
            }

            dataGridView1.EndEdit();
            if (0 != dispItem_Ave_ref(checkBox7.Checked))
            {
                if (checkBox7.Checked)
                {
                    MessageBox.Show("Fails to calcurate Avg. of timecourse per data", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                checkBox7.Checked = false;
                avgOfTimecoursePerDataToolStripMenuItem.Checked = false;
                return;
            }
            avgOfTimecoursePerDataToolStripMenuItem.Checked = checkBox7.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. numericUpDown1 allows 0 to 2, matching the two else rows, and it
        /// cannot be typed into. groupBox1 holds only the two radio buttons, which the RadioButton
        /// casts in button2_Click and makeListTextFile rely on. The grid's fixed rows and
        /// column-header selection mode are also set here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.button2 = new System.Windows.Forms.Button();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openProteinQuantFilecsvToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openMetaboliteQuantFilecsvToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFluxQuantFilecsvToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.normalizebyselectedrowsStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.clearLoadDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.filterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.missingdataImputationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mergeSampleNoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mergeSampleNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.avgOfTimecoursePerDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.button4 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBox7 = new System.Windows.Forms.CheckBox();
            this.checkBox6 = new System.Windows.Forms.CheckBox();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.button6 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button2.Image = ((System.Drawing.Image)(resources.GetObject("button2.Image")));
            this.button2.Location = new System.Drawing.Point(552, 26);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(123, 30);
            this.button2.TabIndex = 15;
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(11, 17);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(113, 16);
            this.checkBox2.TabIndex = 4;
            this.checkBox2.Text = "Show : Dose Row";
            this.checkBox2.UseVisualStyleBackColor = true;
            this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.Location = new System.Drawing.Point(11, 38);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(121, 16);
            this.checkBox3.TabIndex = 5;
            this.checkBox3.Text = "Show :         Rows";
            this.checkBox3.UseVisualStyleBackColor = true;
            this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            // 
            // listBox1
            // 
            this.listBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 12;
            this.listBox1.Location = new System.Drawing.Point(552, 62);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(124, 76);
            this.listBox1.TabIndex = 16;
            this.listBox1.DoubleClick += new System.EventHandler(this.listBox1_DoubleClick);
            this.listBox1.Leave += new System.EventHandler(this.listBox1_Leave);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllHeaders;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.EnableHeadersVisualStyles = false;
            this.dataGridView1.Location = new System.Drawing.Point(13, 154);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.dataGridView1.Name = "dataGridView1";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView1.RowTemplate.Height = 24;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.ColumnHeaderSelect;
            this.dataGridView1.Size = new System.Drawing.Size(662, 426);
            this.dataGridView1.TabIndex = 21;
            this.dataGridView1.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_ColumnHeaderMouseClick);
            this.dataGridView1.ColumnHeaderMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_ColumnHeaderMouseDoubleClick);
            this.dataGridView1.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridView1_CurrentCellDirtyStateChanged);
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.dataDToolStripMenuItem,
            this.filterToolStripMenuItem,
            this.toolStripMenuItemHelp});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(684, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openProteinQuantFilecsvToolStripMenuItem,
            this.openMetaboliteQuantFilecsvToolStripMenuItem,
            this.openFluxQuantFilecsvToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(51, 20);
            this.fileToolStripMenuItem.Text = "File(&F)";
            // 
            // openProteinQuantFilecsvToolStripMenuItem
            // 
            this.openProteinQuantFilecsvToolStripMenuItem.Name = "openProteinQuantFilecsvToolStripMenuItem";
            this.openProteinQuantFilecsvToolStripMenuItem.Size = new System.Drawing.Size(211, 22);
            this.openProteinQuantFilecsvToolStripMenuItem.Text = "Add Protein quant File";
            this.openProteinQuantFilecsvToolStripMenuItem.Click += new System.EventHandler(this.openProteinQuantFilecsvToolStripMenuItem_Click);
            // 
            // openMetaboliteQuantFilecsvToolStripMenuItem
            // 
            this.openMetaboliteQuantFilecsvToolStripMenuItem.Name = "openMetaboliteQuantFilecsvToolStripMenuItem";
            this.openMetaboliteQuantFilecsvToolStripMenuItem.Size = new System.Drawing.Size(211, 22);
            this.openMetaboliteQuantFilecsvToolStripMenuItem.Text = "Add Metabolite quant File";
            this.openMetaboliteQuantFilecsvToolStripMenuItem.Click += new System.EventHandler(this.openMetaboliteQuantFilecsvToolStripMenuItem_Click);
            // 
            // openFluxQuantFilecsvToolStripMenuItem
            // 
            this.openFluxQuantFilecsvToolStripMenuItem.Name = "openFluxQuantFilecsvToolStripMenuItem";
            this.openFluxQuantFilecsvToolStripMenuItem.Size = new System.Drawing.Size(211, 22);
            this.openFluxQuantFilecsvToolStripMenuItem.Text = "Add Flux quant File";
            this.openFluxQuantFilecsvToolStripMenuItem.Click += new System.EventHandler(this.openFluxQuantFilecsvToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(211, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // dataDToolStripMenuItem
            // 
            this.dataDToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.normalizebyselectedrowsStripMenuItem1,
            this.clearLoadDataToolStripMenuItem});
            this.dataDToolStripMenuItem.Name = "dataDToolStripMenuItem";
            this.dataDToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
            this.dataDToolStripMenuItem.Text = "Data(&D)";
            // 
            // normalizebyselectedrowsStripMenuItem1
            // 
            this.normalizebyselectedrowsStripMenuItem1.Name = "normalizebyselectedrowsStripMenuItem1";
            this.normalizebyselectedrowsStripMenuItem1.Size = new System.Drawing.Size(221, 22);
            this.normalizebyselectedrowsStripMenuItem1.Text = "Normalize by Selected Rows";
            this.normalizebyselectedrowsStripMenuItem1.Click += new System.EventHandler(this.normalizebyselectedrowsStripMenuItem1_Click);
            // 
            // clearLoadDataToolStripMenuItem
            // 
            this.clearLoadDataToolStripMenuItem.Name = "clearLoadDataToolStripMenuItem";
            this.clearLoadDataToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this.clearLoadDataToolStripMenuItem.Text = "Clear Data";
            this.clearLoadDataToolStripMenuItem.Click += new System.EventHandler(this.clearLoadDataToolStripMenuItem_Click);
            // 
            // filterToolStripMenuItem
            // 
            this.filterToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.missingdataImputationToolStripMenuItem,
            this.mergeSampleNoToolStripMenuItem,
            this.mergeSampleNameToolStripMenuItem,
            this.avgOfTimecoursePerDataToolStripMenuItem});
            this.filterToolStripMenuItem.Name = "filterToolStripMenuItem";
            this.filterToolStripMenuItem.Size = new System.Drawing.Size(45, 20);
            this.filterToolStripMenuItem.Text = "Filter";
            // 
            // missingdataImputationToolStripMenuItem
            // 
            this.missingdataImputationToolStripMenuItem.Name = "missingdataImputationToolStripMenuItem";
            this.missingdataImputationToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this.missingdataImputationToolStripMenuItem.Text = "Imputate Missing-data";
            this.missingdataImputationToolStripMenuItem.Click += new System.EventHandler(this.imputatemissingdataToolStripMenuItem_Click);
            // 
            // mergeSampleNoToolStripMenuItem
            // 
            this.mergeSampleNoToolStripMenuItem.Name = "mergeSampleNoToolStripMenuItem";
            this.mergeSampleNoToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this.mergeSampleNoToolStripMenuItem.Text = "Merge by Sample ID";
            this.mergeSampleNoToolStripMenuItem.Click += new System.EventHandler(this.mergeSampleNoToolStripMenuItem_Click);
            // 
            // mergeSampleNameToolStripMenuItem
            // 
            this.mergeSampleNameToolStripMenuItem.Name = "mergeSampleNameToolStripMenuItem";
            this.mergeSampleNameToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this.mergeSampleNameToolStripMenuItem.Text = "Merge by Sample Name";
            this.mergeSampleNameToolStripMenuItem.Click += new System.EventHandler(this.mergeSampleNameToolStripMenuItem_Click);
            // 
            // avgOfTimecoursePerDataToolStripMenuItem
            // 
            this.avgOfTimecoursePerDataToolStripMenuItem.Name = "avgOfTimecoursePerDataToolStripMenuItem";
            this.avgOfTimecoursePerDataToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this.avgOfTimecoursePerDataToolStripMenuItem.Text = "Avg. of timecourse per data";
            this.avgOfTimecoursePerDataToolStripMenuItem.Click += new System.EventHandler(this.avgOfTimecoursePerDataToolStripMenuItem_Click);
            // 
            // toolStripMenuItemHelp
            // 
            this.toolStripMenuItemHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripMenuItemHelp.Name = "toolStripMenuItemHelp";
            this.toolStripMenuItemHelp.Size = new System.Drawing.Size(24, 20);
            this.toolStripMenuItemHelp.Text = "?";
            this.toolStripMenuItemHelp.Click += new System.EventHandler(this.toolStripMenuItemHelp_Click);
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(16, 26);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(51, 16);
            this.radioButton1.TabIndex = 12;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "Table";
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(16, 58);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(42, 16);
            this.radioButton2.TabIndex = 13;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "List";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.groupBox1.Controls.Add(this.radioButton2);
            this.groupBox1.Controls.Add(this.radioButton1);
            this.groupBox1.Location = new System.Drawing.Point(460, 26);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(86, 89);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Output Style";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(11, 81);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(68, 34);
            this.button1.TabIndex = 17;
            this.button1.Text = "Select All";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(86, 81);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(64, 34);
            this.button3.TabIndex = 18;
            this.button3.Text = "Deselect All";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // checkBox4
            // 
            this.checkBox4.AutoSize = true;
            this.checkBox4.Location = new System.Drawing.Point(11, 58);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(110, 16);
            this.checkBox4.TabIndex = 7;
            this.checkBox4.Text = "Hide ID Columns";
            this.checkBox4.UseVisualStyleBackColor = true;
            this.checkBox4.CheckedChanged += new System.EventHandler(this.checkBox4_CheckedChanged);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(259, 81);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(80, 34);
            this.button4.TabIndex = 20;
            this.button4.Text = "Load Initial Data";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(346, 81);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(72, 34);
            this.button5.TabIndex = 21;
            this.button5.Text = "Clear Data";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.InterceptArrowKeys = false;
            this.numericUpDown1.Location = new System.Drawing.Point(66, 37);
            this.numericUpDown1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.numericUpDown1.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.ReadOnly = true;
            this.numericUpDown1.Size = new System.Drawing.Size(26, 19);
            this.numericUpDown1.TabIndex = 6;
            this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkBox7);
            this.groupBox2.Controls.Add(this.checkBox6);
            this.groupBox2.Controls.Add(this.checkBox5);
            this.groupBox2.Controls.Add(this.checkBox1);
            this.groupBox2.Controls.Add(this.button6);
            this.groupBox2.Controls.Add(this.numericUpDown1);
            this.groupBox2.Controls.Add(this.button5);
            this.groupBox2.Controls.Add(this.button4);
            this.groupBox2.Controls.Add(this.checkBox4);
            this.groupBox2.Controls.Add(this.button3);
            this.groupBox2.Controls.Add(this.button1);
            this.groupBox2.Controls.Add(this.checkBox3);
            this.groupBox2.Controls.Add(this.checkBox2);
            this.groupBox2.Location = new System.Drawing.Point(13, 25);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.groupBox2.Size = new System.Drawing.Size(444, 119);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "View";
            // 
            // checkBox7
            // 
            this.checkBox7.AutoSize = true;
            this.checkBox7.Location = new System.Drawing.Point(292, 56);
            this.checkBox7.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.checkBox7.Name = "checkBox7";
            this.checkBox7.Size = new System.Drawing.Size(120, 16);
            this.checkBox7.TabIndex = 11;
            this.checkBox7.Text = "Avg. of timecourse";
            this.checkBox7.UseVisualStyleBackColor = true;
            this.checkBox7.CheckedChanged += new System.EventHandler(this.checkBox7_CheckedChanged);
            // 
            // checkBox6
            // 
            this.checkBox6.AutoSize = true;
            this.checkBox6.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.checkBox6.Location = new System.Drawing.Point(292, 36);
            this.checkBox6.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.checkBox6.Name = "checkBox6";
            this.checkBox6.Size = new System.Drawing.Size(145, 16);
            this.checkBox6.TabIndex = 10;
            this.checkBox6.Text = "Merge by Sample Name";
            this.checkBox6.UseVisualStyleBackColor = true;
            this.checkBox6.CheckedChanged += new System.EventHandler(this.checkBox6_CheckedChanged);
            // 
            // checkBox5
            // 
            this.checkBox5.AutoSize = true;
            this.checkBox5.Location = new System.Drawing.Point(292, 16);
            this.checkBox5.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new System.Drawing.Size(127, 16);
            this.checkBox5.TabIndex = 9;
            this.checkBox5.Text = "Merge by Sample ID";
            this.checkBox5.UseVisualStyleBackColor = true;
            this.checkBox5.CheckedChanged += new System.EventHandler(this.checkBox5_CheckedChanged);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(124, 16);
            this.checkBox1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(170, 16);
            this.checkBox1.TabIndex = 8;
            this.checkBox1.Text = "Normalize by Selected Rows";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(156, 81);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(88, 34);
            this.button6.TabIndex = 19;
            this.button6.Text = "Deselect Colums";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 589);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(694, 568);
            this.Name = "Form1";
            this.Text = "Shimadzu MSdata Import";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.ListBox listBox1;
        /// <summary>
        /// Bound to m_cd.tbl by dispItem_ref. Its columns come from addDataGridColumn and from the
        /// merge and average methods.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openProteinQuantFilecsvToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openMetaboliteQuantFilecsvToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openFluxQuantFilecsvToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dataDToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem normalizebyselectedrowsStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem filterToolStripMenuItem;
        /// <summary>
        /// Checked means table output; unchecked means the List style.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.ToolStripMenuItem missingdataImputationToolStripMenuItem;
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.ToolStripMenuItem mergeSampleNoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mergeSampleNameToolStripMenuItem;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.ToolStripMenuItem clearLoadDataToolStripMenuItem;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ToolStripMenuItem avgOfTimecoursePerDataToolStripMenuItem;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.CheckBox checkBox7;
        private System.Windows.Forms.CheckBox checkBox6;
        private System.Windows.Forms.CheckBox checkBox5;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemHelp;
    }
}
