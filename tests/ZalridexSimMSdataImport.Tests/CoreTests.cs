using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;
using Zalridex.SimMSdataImport;

namespace Zalridex.Tests
{
    /// <summary>
    /// The core stand-in, run as its own process: commands go to its standard input, and its
    /// printed lines are read in order.
    /// </summary>
    sealed class Core : IDisposable
    {
        readonly Process process = new Process();
        /// <summary>
        /// Every line the core prints, added from the output event's thread, which is why both it
        /// and the reader lock the list; a null line (end of output) is stored as "".
        /// </summary>
        readonly List<string> lines = new List<string>();
        /// <summary>
        /// Index of the first line not yet searched; Next moves past lines that do not match, so
        /// those lines are never searched again. With lines "connected", "received A", "received B"
        /// and next 0, Next("received") returns "received A" and leaves next at 2.
        /// </summary>
        int next = 0;

        public Core()
        {
            string exe = Path.Combine(Path.GetDirectoryName(typeof(Core).Assembly.Location), "ZalridexCore.exe");
            // ZalridexCore.exe must sit beside the test assembly; the path is quoted so that
            // spaces survive.
            process.StartInfo = new ProcessStartInfo("mono", "\"" + exe + "\"");
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardInput = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.OutputDataReceived += (s, e) => { lock (lines) { lines.Add(e.Data ?? ""); } };
            process.Start();
            // Asynchronous reading can begin only after Start.
            process.BeginOutputReadLine();
            // Ensures the pipe is being served before a test creates the form.
            Next("waiting for a gadget");
        }

        public void Send(string command)
        {
            process.StandardInput.WriteLine(command);
            // Flushed at once, because the core reads its commands one line at a time.
            process.StandardInput.Flush();
        }

        /// <summary>The next printed line that contains text.</summary>
        public string Next(string text)
        {
            string found = null;
            Ui.Wait(() =>
            {
                lock (lines)
                {
                    for (; null == found && next < lines.Count; next++)
                    {
                        // Contains is an ordinal, case-sensitive match.
                        found = lines[next].Contains(text) ? lines[next] : null;
                    }
                }
                return null != found;
            });
            return found;
        }

        public void Dispose()
        {
            // Killed outright, since only the end of standard input ends the core's read loop.
            process.Kill();
            process.WaitForExit();
        }
    }

    /// <summary>
    /// The jobs that go through the core, with the stand-in as the core.
    /// </summary>
    public class CoreTests
    {
        /// <summary>
        /// The list is cleared first so that stale items cannot end the wait. The comparison checks
        /// order, and the core sends the gadgets in the file order of gadgets.txt that match the
        /// requested ext and format.
        /// </summary>
        static void Search(Form1 form, params string[] expected)
        {
            ListBox list = Ui.Find<ListBox>(form);
            list.Items.Clear();
            Ui.Named<Button>(form, "button2").PerformClick();
            Ui.Wait(() => 0 < list.Items.Count);
            Assert.Equal(expected, list.Items.Cast<string>());
        }

        static string Send(Form1 form, Core core, string gadget)
        {
            ListBox list = Ui.Find<ListBox>(form);
            list.SelectedItem = gadget;
            // ListBox has no public way to raise a double click, so the protected OnDoubleClick is
            // invoked through reflection.
            typeof(ListBox).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { EventArgs.Empty });
            string line = core.Next("data for " + gadget);
            // The core prints "data for NAME (ID): PATH", so the path starts three characters
            // after "): ", for example "data for Heatmap (x): /tmp/a" gives "/tmp/a".
            return File.ReadAllText(line.Substring(line.IndexOf("): ") + 3), Encoding.GetEncoding("shift_jis"));
        }

        static void Pick(Form dialog, string kind)
        {
            Ui.Find<RadioButton>(dialog, kind).Checked = true;
            // For Form2 and Form3 the AcceptButton is OK.
            dialog.AcceptButton.PerformClick();
        }

        [Fact]
        public void StartRegistersAndExitDisconnects()
        {
            using (Core core = new Core())
            using (Form1 form = Ui.Open())
            {
                // Activation must come before registration, because Next only searches forward.
                core.Next("received {\"type\":\"ACTIVATE_GADGET_REQUEST\",\"gadgetName\":\"ShimadzuMSdataImport\"");
                core.Next("received {\"type\":\"REGISTER_GADGET_REQUEST\"");
                Ui.Menu(form, "File(&F)", "Exit");
                // The core prints this after the gadget's end of the pipe closes.
                core.Next("disconnected");
            }
        }

        [Fact]
        public void SearchListsTheGadgetsThatTakeTheOutput()
        {
            using (Core core = new Core())
            using (Form1 form = Ui.Open())
            {
                Search(form, "Heatmap", "Volcano Plot");
                // The request line was printed before the response, so it is still ahead of next
                // after Search. The substring relies on ext being added just before format.
                Assert.Contains("\"ext\":\"szf\",\"format\":\"tsv\"", core.Next("GET_COMPATIBLE_GADGET_LIST_REQUEST"));
                form.Close();
            }
        }

        [Fact]
        public void DoubleClickSendsTheTableAndTheKeggList()
        {
            using (Core core = new Core())
            using (Form1 form = Ui.Open())
            {
                Ui.Load(form, "Metabolite", "metabolite_quant.csv");
                Ui.Load(form, "Flux", "flux.csv");
                Search(form, "Heatmap", "Volcano Plot");
                string table = Send(form, core, "Heatmap");
                Assert.StartsWith("Name\tcas\tkegg\tcontrol:control;run01.qgd", table);
                Assert.Contains("Glycolysis\t\tC00022\t\t\t\t\t1.50\t2.25\r\n", table);

                // The volcano plot gets metabolite columns only.
                string volcano = Send(form, core, "Volcano Plot");
                Assert.DoesNotContain("control;*", volcano);
                Assert.Contains("KEGG_COMPOUND", volcano);
                // Without a kegg column it gets an empty table.
                Ui.HeaderClick(form, "kegg");
                Assert.Equal("", Send(form, core, "Volcano Plot"));

                Ui.Find<RadioButton>(form, "List").Checked = true;
                Ui.HeaderClick(form, "kegg");
                Search(form, "Pathway Map");
                // Six codes, each followed by a tab and CRLF, and repeats are kept.
                Assert.Equal("C00041\t\r\nC00037\t\r\nC00158\t\r\nC00022\t\r\nC00022\t\r\nC00158\t\r\n", Send(form, core, "Pathway Map"));
                form.Close();
            }
        }

        [Fact]
        public void LoadDataRequestAsksTheKindAndLoadsTheFile()
        {
            using (Core core = new Core())
            using (Form1 form = Ui.Open())
            {
                Ui.Answer(f => Pick(f, "Metabolite"), Ui.Box);
                core.Send("load " + Path.Combine(Ui.Samples, "metabolite_quant.csv"));
                // The 200 is the gadget's answer, as the core prints it on receipt.
                Assert.Contains("\"result\":\"200\"", core.Next("received {\"type\":\"LOAD_DATA_RESPONSE\""));
                Assert.Equal("1234", Ui.Cell(form, "1", "control:run01.qgd"));

                Ui.Answer(f => Pick(f, "Flux"), Ui.Box);
                // loadstream sets stream to true, which the backend raises as
                // ID_LOAD_DATA_STREAM_REQUEST; no response line is checked for it.
                core.Send("loadstream " + Path.Combine(Ui.Samples, "flux.csv"));
                Ui.Wait(() => 2 == Ui.Boxes.Count);
                Assert.Equal("2.25", Ui.Cell(form, "5", "treated:*"));
                form.Close();
            }
        }

        [Fact]
        public void LoadGadgetRequestIsAnswered()
        {
            using (Core core = new Core())
            using (Form1 form = Ui.Open())
            {
                core.Send("loadgadget");
                Assert.Contains("\"result\":\"200\"", core.Next("received {\"type\":\"LOAD_GADGET_RESPONSE\""));
                form.Close();
            }
        }

        [Fact]
        public void NotificationsAreAnsweredAnd604ClosesTheGadget()
        {
            using (Core core = new Core())
            using (Form1 form = Ui.Open())
            {
                // 602 and 603 are each answered with 200 and must leave the form open.
                foreach (string code in new[] { "602", "603" })
                {
                    Ui.Answer(Ui.Box);
                    core.Send("notify " + code);
                    Assert.Contains("\"result\":\"200\"", core.Next("received {\"type\":\"SEND_NOTIFICATION_TO_GADGET_RESPONSE\""));
                }
                Ui.Wait(() => 2 == Ui.Boxes.Count);
                Assert.True(form.Visible);

                // 604 is still answered before the form is disposed and the pipe closes.
                core.Send("notify 604");
                core.Next("received {\"type\":\"SEND_NOTIFICATION_TO_GADGET_RESPONSE\"");
                Ui.Wait(() => form.IsDisposed);
                core.Next("disconnected");
            }
        }

        [Fact]
        public void CoreClosingTheConnectionClosesTheGadget()
        {
            using (Core core = new Core())
            using (Form1 form = Ui.Open())
            {
                // Waiting for registration makes sure the connection is fully up before the core
                // drops it.
                core.Next("received {\"type\":\"REGISTER_GADGET_REQUEST\"");
                core.Send("close");
                Ui.Wait(() => form.IsDisposed);
            }
        }

        [Fact]
        public void ClosingTheWindowClosesTheConnection()
        {
            using (Core core = new Core())
            using (Form1 form = Ui.Open())
            {
                // Closing only after registration means that disconnected can only come from the
                // form closing.
                core.Next("received {\"type\":\"REGISTER_GADGET_REQUEST\"");
                form.Close();
                core.Next("disconnected");
            }
        }
    }
}
