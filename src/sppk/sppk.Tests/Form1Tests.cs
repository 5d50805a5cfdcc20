/*
 * Tests Form1 against input and output files under the fixed folder P. One test lays out all seven
 * inputs and checks the two-page output and the batch file, one leaves a file out and captures the
 * message boxes, and one runs an external command and waits for a PDF. Tests run one at a time
 * because they share Form1's static lists and the current directory.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace N_sppk.Tests
{
    public class Form1Tests
    {
        /// <summary>
        /// Absolute prefix for every input and output path, so the tests write straight into this
        /// folder.
        /// </summary>
        const string P = "C:/xampp/htdocs/dorranex_DEVEL/PostScript/";
        static readonly string[] Files = { "_sppk/header.ps", "_sppk/fuc.ps", "_sppk/lsppk.ps", "_sppk/lsppk2.ps", "tmp_solvono/agunan.solvono", "tmp_solvono/sppk01.solvono", "tmp_solvono/sppk02.solvono" };

        /// <summary>
        /// Makes an empty folder with a random name under the temp path.
        /// </summary>
        static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        // Lays out the seven files but the one left out, each with its own name as its line, and clears Form1's lists.
        static void Lay(string leftOut)
        {
            Directory.SetCurrentDirectory(NewFolder());
            Directory.CreateDirectory(P + "_sppk");
            Directory.CreateDirectory(P + "tmp_solvono");
            foreach (string f in Files.Where(f => f != leftOut))
                File.WriteAllText(P + f, Path.GetFileName(f) + (f.EndsWith("sppk01.solvono") ? "\nsppk01 line 2\n" : "\n"));
            // These lists are static and keep their lines from one test to the next, so without
            // this the lines would pile up.
            foreach (List<string> l in new[] { Form1.header, Form1.fuc, Form1.lsppk, Form1.lsppk2, Form1.agunan, Form1.isppk01, Form1.isppk02 })
                l.Clear();
        }

        [Fact]
        public void WritesTheTwoPagesAndTheBatchFile()
        {
            Lay(null);
            using (Form1 form = new Form1())
            {
                form.ObjStreamReader();
                form.ObjStreamWriter();
            }
            // Page one holds header, fuc, agunan, both sppk01 lines and lsppk; page two repeats
            // header and fuc, then sppk02 and lsppk2.
            Assert.Equal(new[] { "header.ps", "fuc.ps", "agunan.solvono", "sppk01.solvono", "sppk01 line 2", "lsppk.ps",
                "header.ps", "fuc.ps", "sppk02.solvono", "lsppk2.ps" }, File.ReadAllLines(P + "sppk.ps"));
            string bat = File.ReadAllText(P + "sppk.bat");
            Assert.Contains("-sDEVICE=pdfwrite -sOwnerPassword=", bat);
            Assert.EndsWith("-sOutputFile=" + P + "sppk.pdf " + P + "sppk.ps", bat.TrimEnd());
        }

        [Fact]
        public void AMissingFileShowsTheErrorAndItsMessage()
        {
            Lay("tmp_solvono/sppk02.solvono");
            List<string> shown = new List<string>();
            using (Form1 form = new Form1())
            using (Timer timer = new Timer { Interval = 100 })
            {
                // MessageBox.Show blocks; the timer ticks inside its loop, notes the text and closes the box.
                timer.Tick += (s, e) =>
                {
                    // ToList copies the open forms first, because closing a box changes
                    // Application.OpenForms while it is being walked.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                    {
                        shown.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        box.Close();
                    }
                };
                timer.Start();
                form.ObjStreamReader();
            }
            // With sppk02 left out, two boxes appear: a fixed heading, then a message that names
            // the file.
            Assert.Equal(2, shown.Count);
            Assert.Equal("The file could not be read:", shown[0]);
            Assert.Contains("sppk02.solvono", shown[1]);
        }

        [Fact]
        public void TheStartCommandEndsByItselfWithSppkPdf()
        {
            string dir = NewFolder();
            string run = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../../stubs/run"));
            // Waits at most 120000 ms, that is two minutes, for the command to exit by itself.
            using (Process start = Process.Start(new ProcessStartInfo(run, dir) { UseShellExecute = false }))
                Assert.True(start.WaitForExit(120000));
            // A PDF file begins with the bytes %PDF.
            Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(dir, P + "sppk.pdf")));
        }
    }
}
