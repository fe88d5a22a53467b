/*
 * Starts the Windows Forms application with the PTLogin form as its main window.
 */
using System;
using System.Windows.Forms;

namespace PrinterTuxAtendimento {
    static class Program {

        [STAThread]
        static void Main() {
            Application.EnableVisualStyles();
            // The program exits when this form closes.
            Application.Run(new PTLogin());
        }
    }
}
