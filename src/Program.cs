using System;
using System.Windows.Forms;

namespace FileReview
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Both calls must come before the first form is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // A form that closed itself while starting (install declined or failed) is not run.
            Form1 form = new Form1();
            if (!form.IsDisposed)
                Application.Run(form);
        }
    }
}
