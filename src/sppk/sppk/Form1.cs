/*
 * Builds a two-page PostScript document from four template files and three data files, then
 * converts it to PDF. The form's Load handler drives the whole sequence: it reads each file into a
 * static line list, joins the lists in a fixed order into one .ps file, writes a batch file that
 * calls Ghostscript, runs that batch and waits, then disposes the form. The lists are the only
 * state shared between the reader and the writer, so reading has to finish before writing starts.
 * Failures in either step are shown in message boxes and do not stop the later steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace N_sppk
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }
        /// <summary>
        /// These lists are static, shared across Form1 instances and never cleared, so a second
        /// load in the same process would append the files again and duplicate their lines in the
        /// output.
        /// </summary>
        public static List<string> header = new List<string>();
        public static List<string> fuc = new List<string>();
        public static List<string> lsppk = new List<string>();
        public static List<string> lsppk2 = new List<string>();
        public static List<string> agunan = new List<string>();
        public static List<string> isppk01 = new List<string>();
        public static List<string> isppk02 = new List<string>();
        private void Form1_Load(object sender, EventArgs e)
        {
            // Order matters: the writer needs the filled lists, and it also produces the sppk.bat
            // that the process below runs.
            ObjStreamReader();
            ObjStreamWriter();

            //open command prompt
            System.Diagnostics.Process objProcess = new System.Diagnostics.Process();
            // Shell execution has to be off for standard output redirection to be allowed.
            objProcess.StartInfo.UseShellExecute = false;
            // Same directory as postScriptPath, written with backslashes; this is the batch file
            // that ObjStreamWriter produces.
            objProcess.StartInfo.FileName = "c:\\xampp\\htdocs\\dorranex_DEVEL\\PostScript\\sppk.bat";
            objProcess.StartInfo.Arguments = "";
            objProcess.StartInfo.RedirectStandardOutput = true;
            objProcess.Start();
            // Blocks the UI thread until the batch, and with it the conversion, has ended.
            objProcess.WaitForExit();
            // Disposes the form as soon as the conversion ends, which closes the window.
            Dispose();
        }
        private string postScriptPath = @"C:/xampp/htdocs/dorranex_DEVEL/PostScript/";
        private string solvonoPath = @"C:/xampp/htdocs/dorranex_DEVEL/PostScript/tmp_solvono/";
        private string templatePath = @"C:/xampp/htdocs/dorranex_DEVEL/PostScript/_sppk/";
        /// <summary>
        /// Reads each file line by line into its list, in the order shown. Any exception stops
        /// reading at that point: files after the failing one stay unread, and their lists keep
        /// whatever they held before.
        /// </summary>
        public void ObjStreamReader()
        {
            try
            {
                string line = "";
                //Pass the file path and file name to the StreamReader constructor
                using (StreamReader sr = new StreamReader(templatePath + "header.ps"))
                {
                    line = "";
                    while ((line = sr.ReadLine()) != null)
                    {
                        header.Add(line);
                    }
                }
                using (StreamReader sr = new StreamReader(templatePath + "fuc.ps"))
                {
                    line = "";
                    while ((line = sr.ReadLine()) != null)
                    {
                        fuc.Add(line);
                    }
                }
                using (StreamReader sr = new StreamReader(templatePath + "lsppk.ps"))
                {
                    line = "";
                    while ((line = sr.ReadLine()) != null)
                    {
                        lsppk.Add(line);
                    }
                }
                using (StreamReader sr = new StreamReader(templatePath + "lsppk2.ps"))
                {
                    line = "";
                    while ((line = sr.ReadLine()) != null)
                    {
                        lsppk2.Add(line);
                    }
                }
                // The data files come from the solvono folder, not the template folder.
                using (StreamReader sr = new StreamReader(solvonoPath + "agunan.solvono"))
                {
                    line = "";
                    while ((line = sr.ReadLine()) != null)
                    {
                        agunan.Add(line);
                    }
                }
                using (StreamReader sr = new StreamReader(solvonoPath + "sppk01.solvono"))
                {
                    line = "";
                    while ((line = sr.ReadLine()) != null)
                    {
                        isppk01.Add(line);
                    }
                }
                using (StreamReader sr = new StreamReader(solvonoPath + "sppk02.solvono"))
                {
                    line = "";
                    while ((line = sr.ReadLine()) != null)
                    {
                        isppk02.Add(line);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("The file could not be read:");
                MessageBox.Show(e.Message);
            }
        }
        /// <summary>
        /// Overwrites sppk.ps with two pages built from the lists; an empty list adds no lines. The
        /// header and fuc lists appear once per page, so with a 10-line header and a 5-line fuc,
        /// those 15 lines are written twice.
        /// </summary>
        public void ObjStreamWriter()
        {
            try
            {
                //Pass the filepath and filename to the StreamWriter Constructor
                using (System.IO.StreamWriter sw = new StreamWriter(postScriptPath + "sppk.ps"))
                {
                    //Write a line of text
                    for (int i = 0; i < header.Count; i++)
                    {
                        sw.WriteLine(header.ElementAt(i).ToString());
                    }
                    for (int j = 0; j < fuc.Count; j++)
                    {
                        sw.WriteLine(fuc.ElementAt(j).ToString());
                    }
                    // Page one order: the shared header and fuc, then the agunan and sppk01 data,
                    // then the lsppk template.
                    for (int j = 0; j < agunan.Count; j++)
                    {
                        sw.WriteLine(agunan.ElementAt(j).ToString());
                    }
                    for (int j = 0; j < isppk01.Count; j++)
                    {
                        sw.WriteLine(isppk01.ElementAt(j).ToString());
                    }
                    for (int j = 0; j < lsppk.Count; j++)
                    {
                        sw.WriteLine(lsppk.ElementAt(j).ToString());
                    }
                    // halaman 2
                    for (int i = 0; i < header.Count; i++)
                    {
                        sw.WriteLine(header.ElementAt(i).ToString());
                    }
                    for (int j = 0; j < fuc.Count; j++)
                    {
                        sw.WriteLine(fuc.ElementAt(j).ToString());
                    }
                    // Page two leaves out agunan and uses sppk02 with lsppk2 instead.
                    for (int j = 0; j < isppk02.Count; j++)
                    {
                        sw.WriteLine(isppk02.ElementAt(j).ToString());
                    }
                    for (int j = 0; j < lsppk2.Count; j++)
                    {
                        sw.WriteLine(lsppk2.ElementAt(j).ToString());
                    }
                }
                // The batch holds a single Ghostscript command that reads sppk.ps and writes
                // sppk.pdf through the pdfwrite device, in batch mode with no pauses.
                using (System.IO.StreamWriter sw1 = new StreamWriter(postScriptPath + "sppk.bat"))
                {
                    string teks = "c:\\xampp\\htdocs\\dorranex_DEVEL\\PostScript\\gs\\gswin32c.exe -Ic:/xampp/htdocs/dorranex_DEVEL/Postscript/gs/ -dBATCH -q -dNOPAUSE -sDEVICE=pdfwrite -sOwnerPassword=OWNER_PASSWORD_PLACEHOLDER   -sOutputFile=C:/xampp/htdocs/dorranex_DEVEL/PostScript/sppk.pdf C:/xampp/htdocs/dorranex_DEVEL/PostScript/sppk.ps";
                    sw1.WriteLine(teks);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("The file could not be read:");
                MessageBox.Show(e.Message);
            }
        }
    }
}
