/*
 * Builds a demo window entirely in code, with no designer file. It places the allowed-hours grid
 * at the top, a list of the restart actions below it and an About button at the bottom right. The
 * About button opens the About dialog modally. Main runs the form as the application's main
 * window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CYBEVIO.TimeController.GUI;
using CYBEVIO.UtilityLibrary.WindowsControl.Utilities;

namespace CYBEVIO.TimeController.Example
{
    /// <summary>
    /// Example: the allowed-hours grid, the list of actions and the About dialog on one form.
    /// </summary>
    public class frmExample : System.Windows.Forms.Form
    {
        /// <summary>
        /// These labels are in the order ActionItem reads them, which is not enum order. The tests
        /// show this: ShutdownWarningOutLogon, whose enum value is 3, gets the third label.
        /// </summary>
        static string[] actionLabels = {"Do nothing", "Shut down", "Shut down after a warning", "Log off", "Restart", "Warn only"};
        /// <summary>
        /// This array holds one option for each label. Each ActionItem receives the whole label
        /// array and picks its own text, and an option it has no label for shows an empty string.
        /// </summary>
        static RestartOptions[] actions = {RestartOptions.NothingOutLogonNoAction, RestartOptions.ShutdownOnLogon, RestartOptions.ShutdownWarningOutLogon, RestartOptions.LogoffOutLogon, RestartOptions.RestartOutLogon, RestartOptions.NothingOutLogonWarning};

        public frmExample()
        {
            ScheduleControl schedule = new ScheduleControl();
            schedule.Location = new Point(8, 8);
            // This fills in the day and hour header texts and the cell tooltips, such as "Mo" and
            // "All", from the string table.
            schedule.UpdateLanguage();

            ListBox lstActions = new ListBox();
            lstActions.Location = new Point(8, 144);
            lstActions.Size = new Size(376, 95);
            foreach(RestartOptions option in actions)
                lstActions.Items.Add(new ActionItem(option, actionLabels));

            Button btnAbout = new Button();
            btnAbout.Location = new Point(304, 248);
            btnAbout.Size = new Size(80, 24);
            btnAbout.Text = "About...";
            btnAbout.Click += new EventHandler(btnAbout_Click);

            // The grid takes the top of the 392x280 client area, the list starts at y 144 and the
            // button at y 248.
            this.Controls.AddRange(new Control[] {schedule, lstActions, btnAbout});
            this.ClientSize = new Size(392, 280);
            this.Text = "Time Controller example";
        }

        private void btnAbout_Click(object sender, EventArgs e)
        {
            frmAbout about = new frmAbout();
            // ShowDialog blocks until the dialog closes. A form shown this way is not disposed
            // when it closes, so the next line disposes it.
            about.ShowDialog(this);
            about.Dispose();
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment for its dialogs and COM-based features.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new frmExample());
        }
    }
}
