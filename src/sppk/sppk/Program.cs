/*
 * Starts the application by running Form1 on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace N_sppk
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Form1());
        }
    }
}
