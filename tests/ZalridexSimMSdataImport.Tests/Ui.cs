using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Zalridex.SimMSdataImport;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zalridex.Tests
{
    /// <summary>
    /// Drives Form1 as a user does: menus and buttons by their text, dialogs answered from a timer.
    /// </summary>
    static class Ui
    {
        public static readonly string Root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(Ui).Assembly.Location), "../../../../.."));
        public static readonly string Samples = Path.Combine(Root, "ZalridexSimMSdataImport", "SampleFiles");
        /// <summary>Captions of the message boxes answered so far.</summary>
        public static readonly List<string> Boxes = new List<string>();

        public static Form1 Open()
        {
            // Form1 writes exports to <entry assembly folder>/../TempFile/.
            Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "..", "TempFile"));
            Boxes.Clear();
            // As on the program's main thread, where the first control installs it.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Form1 form = new Form1();
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static IEnumerable<Control> All(Control root)
        {
            foreach (Control c in root.Controls)
            {
                yield return c;
                foreach (Control d in All(c))
                {
                    yield return d;
                }
            }
        }

        public static T Find<T>(Control root, string text = null) where T : Control
        {
            return All(root).OfType<T>().First(c => null == text || text == c.Text);
        }

        public static T Named<T>(Control root, string name) where T : Control
        {
            return All(root).OfType<T>().First(c => name == c.Name);
        }

        public static DataGridView Grid(Form1 form)
        {
            return Find<DataGridView>(form);
        }

        public static void Click(Form form, string text)
        {
            Find<Button>(form, text).PerformClick();
            Application.DoEvents();
        }

        public static void Check(Form form, string text, bool value)
        {
            Find<CheckBox>(form, text).Checked = value;
            Application.DoEvents();
        }

        public static void Menu(Form1 form, string menu, string item)
        {
            ToolStripMenuItem top = form.MainMenuStrip.Items.OfType<ToolStripMenuItem>().First(m => menu == m.Text);
            top.DropDownItems.OfType<ToolStripItem>().First(m => item == m.Text).PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// Answers the dialogs that the next step opens, in order: each action gets the dialog
        /// form, and a message box is closed with its caption recorded in Boxes.
        /// </summary>
        public static void Answer(params Action<Form>[] actions)
        {
            Queue<Action<Form>> queue = new Queue<Action<Form>>(actions);
            Form last = null;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (null == dialog || last == dialog)
                {
                    return;
                }
                last = dialog;
                Action<Form> action = queue.Dequeue();
                if (0 == queue.Count)
                {
                    timer.Dispose();
                }
                // Posted, so that a dialog the action opens is answered by the next tick.
                dialog.BeginInvoke(action, dialog);
            };
            timer.Start();
        }

        /// <summary>Closes a message box, keeping its caption.</summary>
        public static void Box(Form dialog)
        {
            Boxes.Add(dialog.Text);
            dialog.Close();
        }

        /// <summary>Picks a file in the open-file dialog.</summary>
        public static Action<Form> File(string name)
        {
            return dialog =>
            {
                Find<ComboBox>(dialog, "").Text = Path.Combine(Samples, name);
                Click(dialog, "Open");
            };
        }

        public static void Load(Form1 form, string kind, string file)
        {
            // Mono's file dialog opens in the folder it showed last (FileDialog LastFolder in
            // ~/.mono/mwf_config). Where that folder is missing it opens a Desktop that may be missing
            // too, and refuses every file name there. So start it in the samples.
            Type config = typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig");
            config?.GetMethod("SetValue").Invoke(null, new object[] { "FileDialog", "LastFolder", Samples });
            Answer(File(file), Box);
            Menu(form, "File(&F)", "Add " + kind + " quant File");
            Wait(() => 0 < Boxes.Count);
        }

        public static void Wait(Func<bool> done, int ms = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done(), "timed out");
        }

        public static DataGridViewColumn Column(Form1 form, string header)
        {
            return Grid(form).Columns.Cast<DataGridViewColumn>().First(x => header == x.HeaderText);
        }

        public static DataGridViewRow Row(Form1 form, string header)
        {
            return Grid(form).Rows.Cast<DataGridViewRow>().First(x => header == x.HeaderCell.Value.ToString());
        }

        public static bool Selected(Form1 form, string header)
        {
            return System.Drawing.Color.Pink == Column(form, header).HeaderCell.Style.BackColor;
        }

        public static void HeaderClick(Form1 form, string header)
        {
            MethodInfo click = typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", BindingFlags.Instance | BindingFlags.NonPublic);
            MouseEventArgs mouse = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
            click.Invoke(Grid(form), new object[] { new DataGridViewCellMouseEventArgs(Column(form, header).Index, -1, 0, 0, mouse) });
            Application.DoEvents();
        }

        /// <summary>The cell under the column with that header in the row with that header.</summary>
        public static string Cell(Form1 form, string row, string column)
        {
            return Row(form, row).Cells[Column(form, column).Index].Value.ToString();
        }
    }
}
