/*
 * Starts the Windows Forms message loop with visual styles enabled and frmStart as the main form.
 */
using System;
using System.Windows.Forms;

namespace AASW14
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmStart());
        }
    }
}
