using System;
using System.Configuration;
using System.IO;
using System.Net.Configuration;
using System.Net.Mail;
using System.Threading;
using System.Windows.Forms;

namespace EasyLearn
{
    public enum ExceptionLogType
    {
        Log,
        Email
    }

    /// <summary>
    /// Reports unhandled exceptions: to the trace log and, with LogType Email, by e-mail through
    /// the SMTP server of the configuration's system.net/mailSettings to the address of the
    /// appSettings entry ExceptionReportTo.
    /// </summary>
    public class ExceptionLogger
    {
        private ExceptionLogType logType = ExceptionLogType.Log;

        public ExceptionLogType LogType
        {
            get { return logType; }
            set { logType = value; }
        }

        public ExceptionLogger()
        {
            Application.ThreadException += new ThreadExceptionEventHandler(onThreadException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(onUnhandledException);
        }

        /// <summary>
        /// An exception in an event handler: reported, and the user is told; the program goes on.
        /// </summary>
        private void onThreadException(object sender, ThreadExceptionEventArgs e)
        {
            report(e.Exception);
            MessageBox.Show("An error occurred and has been reported:\n" + e.Exception.Message, "EasyLearn",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void onUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            report((Exception)e.ExceptionObject);
        }

        private void report(Exception exception)
        {
            string[] lines = File.ReadAllLines(Util.logFileName());
            int first = Math.Max(0, lines.Length - 20);
            string text = "Unhandled exception at " + DateTime.Now + ":\n" + exception + "\nLast log markers:\n"
                + String.Join("\n", lines, first, lines.Length - first);
            Util.log(text);
            if (logType != ExceptionLogType.Email)
                return;
            try
            {
                SmtpSection smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                MailMessage message = new MailMessage(smtp.From, ConfigurationManager.AppSettings["ExceptionReportTo"]);
                message.Subject = "EasyLearn error report: " + exception.GetType().Name;
                message.Body = text;
                SmtpClient client = new SmtpClient();
                // Mono's SmtpClient takes only the network settings from the configuration.
                client.DeliveryMethod = smtp.DeliveryMethod;
                client.PickupDirectoryLocation = smtp.SpecifiedPickupDirectory.PickupDirectoryLocation;
                client.Send(message);
                Util.log("EL.R/sent");
            }
            catch (Exception sendException)
            {
                Util.log("EL.R/not sent: " + sendException.Message);
            }
        }
    }
}
