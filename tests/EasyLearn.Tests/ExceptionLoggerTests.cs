/*
 * Checks that an exception raised on the UI thread is written to EasyLearn.log in the test config
 * folder and mailed as a file into MailFolder. It also checks that once that folder is gone, the
 * report is still logged, together with a not-sent note. The helper fail raises the exception
 * through Application.OnThreadException while a WinForms timer finds and closes the message box
 * titled "EasyLearn" that reports it.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace EasyLearn.Tests
{
    public class ExceptionLoggerTests
    {
        private const string MailFolder = "/tmp/EasyLearnTests-mail";

        /// <summary>
        /// Raises the exception as an event handler would, and answers the message box that tells
        /// the user.
        /// </summary>
        private static void fail(string message)
        {
            // Set by the timer when it finds the visible box; it stays false if no report box was
            // shown, and the assertion after the call then fails.
            bool told = false;
            // A WinForms timer ticks on this thread through the message loop of the shown box, so
            // it can close the box before OnThreadException returns.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open.Text == "EasyLearn" && open.Visible)
                    {
                        told = true;
                        open.Close();
                        // Stopped once the box is closed, so it cannot close a later form.
                        timer.Stop();
                        return;
                    }
                }
            };
            timer.Start();
            Application.OnThreadException(new InvalidOperationException(message));
            Assert.True(told);
        }

        [Fact]
        public void ThreadExceptionIsLoggedAndMailedAndStaysLoggedWhenTheMailFails()
        {
            TestFolders.Reset();
            if (Directory.Exists(MailFolder))
                Directory.Delete(MailFolder, true);
            Directory.CreateDirectory(MailFolder);
            ExceptionLogger logger = new ExceptionLogger();
            logger.LogType = ExceptionLogType.Email;
            // Logged before the failure; finding it in the mail shows that the report carries
            // earlier log lines.
            Util.log("MARKER/1");

            fail("first failure");
            string log = File.ReadAllText(Path.Combine(TestFolders.Config, "EasyLearn.log"));
            Assert.Contains("first failure", log);
            // Assert.Single fails unless the first failure wrote exactly one file into the emptied
            // mail folder.
            string mail = File.ReadAllText(Assert.Single(Directory.GetFiles(MailFolder)));
            Assert.Contains("To: support@localhost", mail);
            Assert.Contains("first failure", mail);
            Assert.Contains("MARKER/1", mail);

            // Nowhere to deliver to: the report is still logged.
            Directory.Delete(MailFolder, true);
            fail("second failure");
            log = File.ReadAllText(Path.Combine(TestFolders.Config, "EasyLearn.log"));
            Assert.Contains("second failure", log);
            Assert.Contains("EL.R/not sent", log);
        }
    }
}
