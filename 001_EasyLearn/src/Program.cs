/*
 * Starts the Windows Forms app, logging progress markers around the setup steps, then creating an
 * exception logger set to email and running the message loop on an ELApplicationContext.
 */
using System;
using System.Windows.Forms;


namespace EasyLearn
{
    public static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Util.log("P0");
            Util.clearLog();
            Util.log("P1");
            Application.EnableVisualStyles();
            Util.log("P2");
            // This has to run before any window is created, or Windows Forms throws
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);
            Util.log("P3");
            ExceptionLogger exceptionLogger = new ExceptionLogger();
            Util.log("P4");
            exceptionLogger.LogType = ExceptionLogType.Email;
            Util.log("P5");
            // This blocks until the context ends the message loop.
            Application.Run(new ELApplicationContext());
        }
    }
}
