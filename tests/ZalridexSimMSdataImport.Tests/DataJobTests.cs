/*
 * Drives Form1 end to end on the sample files. Each test opens a form, loads one or two quant
 * files through the Add menus, then works the menus, check boxes, buttons and header clicks, and
 * checks the grid's cells and visible headers. The asserts name cells by row header text and
 * column header text. A sample column's name is the sample name, a colon and the data file. Every
 * test disposes its form, so no grid state passes from one test to the next. Headers and Number
 * are the two readers the asserts share.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Zalridex.SimMSdataImport;

namespace Zalridex.Tests
{
    /// <summary>
    /// The data jobs, run on the sample files through Form1's menus, buttons and dialogs.
    /// </summary>
    public class DataJobTests
    {
        /// <summary>
        /// Lists only the header texts of visible columns, in grid order, so columns hidden by a
        /// merge, an average or Hide ID Columns drop out of the comparisons.
        /// </summary>
        static string[] Headers(Form1 form)
        {
            return Ui.Grid(form).Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.HeaderText).ToArray();
        }

        /// <summary>
        /// Parses with the current culture, so the comparisons hold whatever decimal separator the
        /// machine uses. An empty or non-numeric cell makes double.Parse throw FormatException.
        /// </summary>
        static double Number(Form1 form, string row, string column)
        {
            return double.Parse(Ui.Cell(form, row, column), CultureInfo.CurrentCulture);
        }

        [Fact]
        public void AddProteinFileReadsTsvWithLcdSampleInformation()
        {
            using (Form1 form = Ui.Open())
            {
                Ui.Load(form, "Protein", "protein_quant.txt");
                Assert.Equal(new[] { "Add Data Result" }, Ui.Boxes);
                Assert.Equal("30.4", Ui.Cell(form, "1", "treated:lc02.lcd"));
                Assert.Equal("P1", Ui.Cell(form, "(Sample ID)", "control:lc01.lcd"));
                Assert.Equal("6", Ui.Cell(form, "(time course)", "treated:lc02.lcd"));
                // A row with an empty header is an else row of sample information; here the first
                // one holds batchA for the control sample.
                Assert.Equal("batchA", Ui.Cell(form, "", "control:lc01.lcd"));
            }
        }

        [Fact]
        public void AddMetaboliteFileShowsValuesAndSampleInformation()
        {
            using (Form1 form = Ui.Open())
            {
                Ui.Load(form, "Metabolite", "metabolite_quant.csv");
                Assert.Equal(new[] { "Add Data Result" }, Ui.Boxes);
                // Each of the metabolite file's four samples gets a column after the select
                // column, Name and the two ID columns cas and kegg.
                Assert.Equal(new[] { "select", "Name", "cas", "kegg", "control:run01.qgd", "control:run02.qgd", "treated:run03.qgd", "treated:run04.qgd" }, Headers(form));
                Assert.Equal("1234", Ui.Cell(form, "1", "control:run01.qgd"));
                // Row 3 has no value for run01 and shows an empty cell, not zero.
                Assert.Equal("", Ui.Cell(form, "3", "control:run01.qgd"));
                Assert.Equal("S2", Ui.Cell(form, "(Sample ID)", "treated:run03.qgd"));
                Assert.Equal("6", Ui.Cell(form, "(time course)", "treated:run04.qgd"));

                // A file that cannot be read adds nothing.
                string bad = Path.Combine(Path.GetTempPath(), "bad_quant.csv");
                // Two plain columns without the sample labels, so the load is refused.
                File.WriteAllText(bad, "a,b\n1,2\n");
                Ui.Answer(Ui.File(bad), Ui.Box, Ui.Box, Ui.Box);
                Ui.Menu(form, "File(&F)", "Add Metabolite quant File");
                // The count is 4 because the list still holds the first load's entry ahead of the
                // three errors.
                Ui.Wait(() => 4 == Ui.Boxes.Count);
                Assert.Equal(new[] { "Add Data Result", "Error", "Error", "Error" }, Ui.Boxes);
                // The data loaded earlier is still in place after the failed load.
                Assert.Equal("1234", Ui.Cell(form, "1", "control:run01.qgd"));
            }
        }

        [Fact]
        public void AddFluxFileTakesDollarColumnsAsIds()
        {
            using (Form1 form = Ui.Open())
            {
                Ui.Load(form, "Flux", "flux.csv");
                // The $$-prefixed column becomes the kegg ID column, and the sample columns have
                // no data file, hence the asterisk.
                Assert.Equal(new[] { "select", "Name", "kegg", "control:*", "treated:*" }, Headers(form));
                Assert.Equal("C00158", Ui.Cell(form, "2", "kegg"));
                // Values keep their text, so 0.60 is not shortened to 0.6.
                Assert.Equal("0.60", Ui.Cell(form, "2", "treated:*"));
            }
        }

        [Fact]
        public void ViewShowsDoseAndElseRowsAndHidesIdColumns()
        {
            using (Form1 form = Ui.Open())
            {
                Ui.Load(form, "Protein", "protein_quant.txt");
                // Collects the else rows by their empty header text, in grid order, before any
                // toggling.
                DataGridViewRow[] els = Ui.Grid(form).Rows.Cast<DataGridViewRow>().Where(r => "" == r.HeaderCell.Value.ToString()).ToArray();
                // The dose row starts hidden until its check box is ticked.
                Assert.False(Ui.Row(form, "(dose)").Visible);
                Ui.Check(form, "Show : Dose Row", true);
                Assert.True(Ui.Row(form, "(dose)").Visible);
                Assert.Equal("5", Ui.Cell(form, "(dose)", "control:lc01.lcd"));

                // The number picks which else row the Rows check box shows: with 1, only the first
                // is visible.
                Ui.Find<NumericUpDown>(form).Value = 1;
                Ui.Check(form, "Show :         Rows", true);
                Assert.True(els[0].Visible);
                Assert.False(els[1].Visible);

                Ui.Check(form, "Hide ID Columns", true);
                Assert.False(Ui.Column(form, "uniprot").Visible);
                // The toggle works both ways, and unticking brings the ID columns back.
                Ui.Check(form, "Hide ID Columns", false);
                Assert.True(Ui.Column(form, "uniprot").Visible);
            }
        }

        [Fact]
        public void SelectingRowsAndColumns()
        {
            using (Form1 form = Ui.Open())
            {
                Ui.Load(form, "Metabolite", "metabolite_quant.csv");
                // Taken once, so the same row objects are checked after each click.
                DataGridViewRow[] rows = Ui.Grid(form).Rows.Cast<DataGridViewRow>().ToArray();
                Ui.Click(form, "Deselect All");
                Assert.All(rows, r => Assert.Equal("False", r.Cells[0].Value.ToString()));
                // Deselect All also clears the column selection, as seen on kegg.
                Assert.False(Ui.Selected(form, "kegg"));

                Ui.Click(form, "Select All");
                Assert.All(rows, r => Assert.Equal("True", r.Cells[0].Value.ToString()));
                Assert.True(Ui.Selected(form, "kegg"));

                // Clears every column selection. A header click then selects only that column,
                // which leaves cas unselected.
                Ui.Click(form, "Deselect Colums");
                Assert.False(Ui.Selected(form, "Name"));
                Ui.HeaderClick(form, "kegg");
                Assert.True(Ui.Selected(form, "kegg"));
                Assert.False(Ui.Selected(form, "cas"));

                // The select column's header unticks every row when any is ticked.
                Ui.HeaderClick(form, "select");
                Assert.All(rows, r => Assert.Equal("False", r.Cells[0].Value.ToString()));
            }
        }

        [Fact]
        public void NormalizeDividesEachSampleByTheTickedRow()
        {
            using (Form1 form = Ui.Open())
            {
                Ui.Load(form, "Metabolite", "metabolite_quant.csv");
                Ui.Click(form, "Deselect All");
                // Only row 1 is ticked, so it is the divisor for every sample.
                Ui.Row(form, "1").Cells[0].Value = true;
                Ui.Menu(form, "Data(&D)", "Normalize by Selected Rows");
                // Row 1 divided by itself gives 1. Row 2 in run01 is 567 over row 1's 1234, and
                // row 4 in run04 is 120 over row 1's 1990.
                Assert.Equal(1.0, Number(form, "1", "treated:run03.qgd"), 9);
                Assert.Equal(567.0 / 1234, Number(form, "2", "control:run01.qgd"), 9);
                Assert.Equal(120.0 / 1990, Number(form, "4", "treated:run04.qgd"), 9);
                // The menu command also ticks the matching check box.
                Assert.True(Ui.Find<CheckBox>(form, "Normalize by Selected Rows").Checked);
            }
        }

        [Fact]
        public void ImputationTakesOnlyANumberAndFillsNonNumericCells()
        {
            using (Form1 form = Ui.Open())
            {
                Ui.Load(form, "Metabolite", "metabolite_quant.csv");
                // The first answer is not a number and brings an Error box, which is accepted; the
                // dialog then opens again and gets 0.5.
                Ui.Answer(
                    f => { ((Form2)f).TextBoxText = "none"; f.AcceptButton.PerformClick(); },
                    Ui.Box,
                    f => { ((Form2)f).TextBoxText = "0.5"; f.AcceptButton.PerformClick(); });
                Ui.Menu(form, "Filter", "Imputate Missing-data");
                Assert.Equal(new[] { "Add Data Result", "Error" }, Ui.Boxes);
                // Row 4 of run03 was not numeric and now holds 0.5.
                Assert.Equal(0.5, Number(form, "4", "treated:run03.qgd"));
                // Empty cells are not imputed.
                Assert.Equal("", Ui.Cell(form, "3", "control:run01.qgd"));

                // Random values lie between the row's minimum and maximum.
                string file = Path.Combine(Path.GetTempPath(), "random_quant.csv");
                // One compound X has two measured samples, 0 and 10, and eight N.D. samples named
                // c with no data file. Those get columns c:*2 to c:*9 from their sample index.
                File.WriteAllText(file, "Data Filename,Sample Name,Sample ID,X\n,a,S,0\n,b,S,10\n" + string.Concat(Enumerable.Repeat(",c,S,N.D.\n", 8)));
                // Clears the grid and the recorded boxes so that only this file is loaded.
                Ui.Click(form, "Clear Data");
                Ui.Boxes.Clear();
                Ui.Load(form, "Metabolite", file);
                // Picks random imputation instead of a fixed number.
                Ui.Answer(f => { ((Form2)f).radio_imp_rnd = true; f.AcceptButton.PerformClick(); });
                Ui.Menu(form, "Filter", "Imputate Missing-data");
                // Each of the eight filled cells must lie between 0 and 10, the row's two measured
                // values.
                Assert.All(Enumerable.Range(2, 8), i => Assert.InRange(Number(form, "1", "c:*" + i), 0.0, 10.0));
            }
        }

        [Fact]
        public void MergeBySampleIdAveragesEachIdAndTurnsOffAgain()
        {
            using (Form1 form = Ui.Open())
            {
                Ui.Load(form, "Metabolite", "metabolite_quant.csv");
                Ui.Menu(form, "Filter", "Merge by Sample ID");
                // Run01 and run02 share Sample ID S1, and run03 and run04 share S2. The four
                // sample columns fold into two, each named unq. plus the first sample of its ID.
                Assert.Equal(new[] { "select", "Name", "cas", "kegg", "unq.control:run01.qgd", "unq.treated:run03.qgd" }, Headers(form));
                // (1234 + 1266) / 2 = 1250.
                Assert.Equal(1250.0, Number(form, "1", "unq.control:run01.qgd"));
                // Under S2, row 4 has one numeric value, 120 from run04, because the run03 cell is
                // not numeric and is left out of the average.
                Assert.Equal(120.0, Number(form, "4", "unq.treated:run03.qgd"));
                Assert.Equal("S2", Ui.Cell(form, "(Sample ID)", "unq.treated:run03.qgd"));

                Ui.Check(form, "Merge by Sample ID", false);
                // Unticking the check box restores all eight headers.
                Assert.Equal(8, Headers(form).Length);
            }
        }

        [Fact]
        public void MergeBySampleNameAveragesEachName()
        {
            using (Form1 form = Ui.Open())
            {
                Ui.Load(form, "Protein", "protein_quant.txt");
                Ui.Load(form, "Metabolite", "metabolite_quant.csv");
                // Samples of both files with the same name fold together, so control takes lc01,
                // run01 and run02. Each merged column is named after the protein file's sample
                // because that file was loaded first.
                Ui.Check(form, "Merge by Sample Name", true);
                Assert.Equal(new[] { "select", "Name", "uniprot", "cas", "kegg", "unq.control:lc01.lcd", "unq.treated:lc02.lcd" }, Headers(form));
                Assert.Equal(554.0, Number(form, "4", "unq.control:lc01.lcd"));
                Assert.Equal(15.2, Number(form, "1", "unq.control:lc01.lcd"));
            }
        }

        [Fact]
        public void AverageOfTimecourseAddsOneColumnPerKindAndTime()
        {
            using (Form1 form = Ui.Open())
            {
                Ui.Load(form, "Protein", "protein_quant.txt");
                Ui.Load(form, "Metabolite", "metabolite_quant.csv");
                Ui.Menu(form, "Filter", "Avg. of timecourse per data");
                // There is one avg column per sample name and time within each data file: control
                // and treated for the protein file, and the same two for the metabolite file, each
                // named after its first sample.
                Assert.Equal(new[] { "select", "Name", "uniprot", "cas", "kegg", "avg.control:lc01.lcd", "avg.treated:lc02.lcd", "avg.control:run01.qgd", "avg.treated:run03.qgd" }, Headers(form));
                // The metabolite rows follow the protein file's rows, so row 3 is Alanine: treated
                // run03 and run04 hold 2010 and 1990, which average to 2000.
                Assert.Equal(2000.0, Number(form, "3", "avg.treated:run03.qgd"));
                // The protein file has no value in that row, so its avg cell stays empty.
                Assert.Equal("", Ui.Cell(form, "3", "avg.treated:lc02.lcd"));

                // Choosing the menu again turns averaging off and unticks its check box. It shows
                // all eleven raw columns: five fixed columns and six samples.
                Ui.Menu(form, "Filter", "Avg. of timecourse per data");
                Assert.False(Ui.Find<CheckBox>(form, "Avg. of timecourse").Checked);
                Assert.Equal(11, Headers(form).Length);

                // Time 6 is not averaged into time 60.
                Ui.Row(form, "(time course)").Cells[Ui.Column(form, "control:run01.qgd").Index].Value = "60";
                Ui.Menu(form, "Filter", "Avg. of timecourse per data");
                // Run01 now stands alone at time 60, so its average is its own 1234.
                Assert.Equal(1234.0, Number(form, "3", "avg.control:run01.qgd"));
            }
        }

        [Fact]
        public void LoadInitialDataRebuildsTheGridFromTheFiles()
        {
            using (Form1 form = Ui.Open())
            {
                Ui.Load(form, "Metabolite", "metabolite_quant.csv");
                Ui.Check(form, "Merge by Sample ID", true);
                // Edits a cell of the merged grid, so the reload can be seen to undo it.
                Ui.Grid(form).Rows[7].Cells[4].Value = "1";
                // Reloading unticks the merge, restores all eight columns and puts back the value
                // read from the file.
                Ui.Click(form, "Load Initial Data");
                Assert.False(Ui.Find<CheckBox>(form, "Merge by Sample ID").Checked);
                Assert.Equal(8, Headers(form).Length);
                Assert.Equal("1234", Ui.Cell(form, "1", "control:run01.qgd"));
            }
        }

        [Fact]
        public void ClearDataFromMenuAndButton()
        {
            using (Form1 form = Ui.Open())
            {
                Ui.Load(form, "Metabolite", "metabolite_quant.csv");
                Ui.Menu(form, "Data(&D)", "Clear Data");
                // Clearing leaves no columns at all, not just no rows.
                Assert.Empty(Ui.Grid(form).Columns);

                Ui.Boxes.Clear();
                Ui.Load(form, "Flux", "flux.csv");
                // No metabolite columns remain from before the clear.
                Assert.Equal(new[] { "select", "Name", "kegg", "control:*", "treated:*" }, Headers(form));
                Ui.Click(form, "Clear Data");
                Assert.Empty(Ui.Grid(form).Columns);
            }
        }

        [Fact]
        public void OutputStyleListKeepsOneSelectedColumn()
        {
            using (Form1 form = Ui.Open())
            {
                Ui.Load(form, "Metabolite", "metabolite_quant.csv");
                // After a load in the default style, kegg is among the selected columns.
                Assert.True(Ui.Selected(form, "kegg"));
                Ui.Find<RadioButton>(form, "List").Checked = true;
                // DoEvents lets the radio button's change be handled before the asserts run.
                Application.DoEvents();
                // List style keeps exactly one selected column, Name.
                Assert.True(Ui.Selected(form, "Name"));
                Assert.False(Ui.Selected(form, "kegg"));

                // In list mode a header click moves the one selection.
                Ui.HeaderClick(form, "kegg");
                Assert.True(Ui.Selected(form, "kegg"));
                Assert.False(Ui.Selected(form, "Name"));
            }
        }
    }
}
