/*
 * Calls Form1's reading methods directly on small files written for each test, and calls one
 * export method through reflection on a loaded form. All reading goes through one Form1 made on
 * first use and shared by the tests. Each test instance gets its own random temp folder, created
 * in the constructor and deleted with its contents in Dispose. Files are written in Shift JIS, so
 * the Japanese labels reach the reader in that encoding. The readers return 0 on success, and -1
 * or -100 for the failures shown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using Xunit;
using Zalridex.SimMSdataImport;

namespace Zalridex.Tests
{
    /// <summary>
    /// The reading and export rules that the data jobs rest on.
    /// </summary>
    public class RuleTests : IDisposable
    {
        /// <summary>
        /// Lazy, so the form is built only when a test first reads. Static, so it is built once for
        /// all tests in the class.
        /// </summary>
        static readonly Lazy<Form1> reader = new Lazy<Form1>(() => new Form1());
        /// <summary>
        /// Ends in a separator, so Write and the readers can append a file name directly.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;

        public RuleTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        string Write(string name, string text)
        {
            File.WriteAllText(folder + name, text, Encoding.GetEncoding("shift_jis"));
            return folder + name;
        }

        /// <summary>
        /// Builds a sample named name:file with time, repli, dose and s_no empty and two empty else
        /// entries, the shape the readers fill in.
        /// </summary>
        static SAMPLEINFO Sample(string name, string file)
        {
            SAMPLEINFO si = new SAMPLEINFO();
            si.name = name + ":" + file;
            si.file = file;
            si.time = si.repli = si.dose = si.s_no = "";
            si.els = new[] { "", "" };
            return si;
        }

        [Fact]
        public void ReadcsvFindsLabelsAnywhereInTheFirstCellsAndCleansValues()
        {
            // The labels sit in the second and third columns, after Flags. Quoted 1,234 loses its
            // comma, -- counts as empty, and the quotes around ok and 7 are dropped.
            string csv = Write("a.csv", "Flags,サンプル名,データファイル名,Ala(kegg:C1),Gly\nok,s1,f1,\"1,234\",--\nok,s2,,5,6\n\"ok\",s3,f3,,\"7\"\n");
            _IN_DATA ind = new _IN_DATA();
            Assert.Equal(0, reader.Value.readcsv(csv, ref ind, Form1.IN_EXT_CSV));
            Assert.Equal(new[] { "1234", "5", "" }, ind.cpl[0].abd);
            Assert.Equal(new[] { "", "6", "7" }, ind.cpl[1].abd);
            Assert.Equal("Ala", ind.cpl[0].name);
            // The second sample has no data file name, so its name takes *1: an asterisk and its
            // index.
            Assert.Equal(new[] { "s1:f1", "s2:*1", "s3:f3" }, ind.smpl.ConvertAll(s => s.name));

            string tsv = Write("a.txt", "Data Filename\tSample Name\tx\ty\nf1\ts1\t\"2,500\"\t3\n");
            // The same _IN_DATA is reused, and cpl[0] now holds only x's single value, 2500.
            Assert.Equal(0, reader.Value.readcsv(tsv, ref ind, Form1.IN_EXT_TXT));
            Assert.Equal(new[] { "2500" }, ind.cpl[0].abd);

            // Without a sample-name label, or with another extension, nothing is read.
            string noName = Write("b.csv", "Data Filename,Flags,x,y\nf1,ok,1,2\n");
            // Returns -100 when no sample-name label is found, and -1 for an extension other than
            // csv or txt.
            Assert.Equal(-100, reader.Value.readcsv(noName, ref ind, Form1.IN_EXT_CSV));
            Assert.Equal(-1, reader.Value.readcsv(csv, ref ind, Form1.IN_EXT_OTHER));
        }

        [Fact]
        public void GetIDfromSTRReadsEveryGroupAndKeepsTheNamesSorted()
        {
            COMP_INFO ci = new COMP_INFO();
            List<string> names = new List<string> { "z" };
            // Each parenthesised group splits at its first colon, so (x:a:b) gives x and a:b. New
            // ID names join the list, which is then sorted: z, kegg, x become kegg, x, z.
            Assert.Equal(0, reader.Value.getIDfromSTR("Ala(kegg:C1)(x:a:b)", ref ci, ref names));
            Assert.Equal(new[] { Tuple.Create("kegg", "C1"), Tuple.Create("x", "a:b") }, ci.IDs);
            Assert.Equal(new[] { "kegg", "x", "z" }, names);

            ci = new COMP_INFO();
            // A group without a colon returns -100, and groups read before it stay in IDs.
            Assert.Equal(-100, reader.Value.getIDfromSTR("Gly(cas:1)(bad)", ref ci, ref names));
            Assert.Equal(new[] { Tuple.Create("cas", "1") }, ci.IDs);
        }

        [Fact]
        public void ReadcsvFlxTakesDollarColumnsAsIdsAndRefusesLongLines()
        {
            string csv = Write("f.csv", "Name,$$kegg,$$cas,a,b\nGlc,C1,50-99-7,1.5,2\n");
            _IN_DATA ind = new _IN_DATA();
            // Columns starting with $$ become ID names without the prefix. The row keeps Name, the
            // IDs and the values as text.
            Assert.Equal(0, reader.Value.readcsv_flx(csv, ref ind));
            Assert.Equal(new[] { "kegg", "cas" }, ind.idnames);
            Assert.Equal(new object[] { "Glc", "C1", "50-99-7", "1.5", "2" }, ind.tbl.Rows[0].ItemArray);

            string longLine = Write("g.csv", "Name,$$kegg,a\nGlc,C1,1,2\n");
            // The data line has one field more than the header and is refused with -100.
            Assert.Equal(-100, reader.Value.readcsv_flx(longLine, ref ind));
        }

        [Fact]
        public void ReadMSfileRefListsMissingDataFilesAndFillsTheOthers()
        {
            // The sample names its file run01, and the reader takes run01.qgd for it, setting time
            // 3 from entry 1.
            Write("run01.qgd", "SampleID=Q1\n1=3\n");
            _IN_DATA ind = new _IN_DATA();
            ind.smpl.Add(Sample("s1", "run01"));
            ind.smpl.Add(Sample("s2", "gone"));
            string comment = "";
            // A missing file does not fail the call: its name goes into comment followed by a
            // comma, and that sample keeps its empty fields.
            Assert.Equal(0, reader.Value.readMSfile_ref(folder, ref ind, ref comment));
            Assert.Equal("3", ind.smpl[0].time);
            Assert.Equal("", ind.smpl[1].time);
            Assert.Contains("gone,", comment);
        }

        [Fact]
        public void ReadQGDDataMapsEntriesOneToThree()
        {
            Write("a.qgd", "SampleID=Q1\n1=3\n2=\n3=7\n4=x\n");
            SAMPLEINFO si = Sample("s", "a.qgd");
            si.repli = "r";
            // Entry 1 gives time, entry 3 dose and SampleID s_no. Entry 2 is empty, so repli keeps
            // r, and entry 4 is not used.
            Assert.Equal(0, reader.Value.readQGDData(folder, "a.qgd", ref si));
            Assert.Equal(new[] { "3", "r", "7", "Q1" }, new[] { si.time, si.repli, si.dose, si.s_no });
            // Returns -1 when the file is missing.
            Assert.Equal(-1, reader.Value.readQGDData(folder, "none.qgd", ref si));
        }

        [Fact]
        public void ReadLCDDataMapsOptionsByTheirExactTitle()
        {
            Write("a.lcd", "SampleID=L1\nOptionTitle1=dose\nOption1=9\nOptionTitle2=else1\nOption2=b\nOptionTitle3=Time\nOption3=5\n");
            SAMPLEINFO si = Sample("s", "a.lcd");
            // Titles must match exactly: dose fills dose and else1 fills els[1]. Time in capitals
            // is not taken, so time stays empty.
            Assert.Equal(0, reader.Value.readLCDData(folder, "a.lcd", ref si));
            Assert.Equal(new[] { "", "9", "", "b", "L1" }, new[] { si.time, si.dose, si.els[0], si.els[1], si.s_no });
            Assert.Equal(-1, reader.Value.readLCDData(folder, "none.lcd", ref si));
        }

        [Fact]
        public void MetaboliteExportPutsTheKeggColumnFourth()
        {
            using (Form1 form = Ui.Open())
            {
                Ui.Load(form, "Metabolite", "metabolite_quant.csv");
                // makeDataGridViewText is not public, so it is found and called through reflection
                // with the metabolite kind met.
                MethodInfo text = typeof(Form1).GetMethod("makeDataGridViewText", BindingFlags.Instance | BindingFlags.NonPublic);
                string[] lines = ((string)text.Invoke(form, new object[] { "met" })).Split(new[] { "\r\n" }, StringSplitOptions.None);
                // A blank column comes before KEGG_COMPOUND, so the kegg ID lands fourth. Each
                // sample is written as name:name;file.
                Assert.Equal("Name\tcas\tblank\tKEGG_COMPOUND\tcontrol:control;run01.qgd\tcontrol:control;run02.qgd\ttreated:treated;run03.qgd\ttreated:treated;run04.qgd", lines[0]);
                // The ID columns of the sample-information rows hold asterisks.
                Assert.Equal("(Sample ID)\t*\t*\t*\tS1\tS1\tS2\tS2", lines[1]);
                // Lines are split on CRLF, and the empty blank column sits between the CAS number
                // and C00041.
                Assert.Equal("Alanine\t56-41-7\t\tC00041\t1234\t1266\t2010\t1990", lines[2]);
            }
        }
    }
}
