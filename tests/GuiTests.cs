/*
 * xUnit tests drive live Windows Forms controls, finding each one by its Name. Host shows a
 * ScheduleControl on a per-test form and counts its OnScheduleChanged events. Click resets that
 * count and reports how many events one button press raised. Parallel runs are disabled because
 * the About test scans Application.OpenForms, which sees every open form in the process.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CYBEVIO.Controls;
using CYBEVIO.TimeController;
using CYBEVIO.TimeController.GUI;
using CYBEVIO.UtilityLibrary.WindowsControl.Utilities;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance for each test and calls Dispose afterwards, so each test gets its
/// own form and counter.
/// </summary>
public class GuiTests : IDisposable
{
    Form form = new Form();
    int changes;

    public void Dispose()
    {
        form.Dispose();
    }

    ScheduleControl Host(ScheduleControl grid)
    {
        form.Controls.Add(grid);
        form.Show();
        grid.OnScheduleChanged += delegate { changes++; };
        return grid;
    }

    int Click(ScheduleControl grid, string name)
    {
        // Resetting here makes the return value count only the events from this one press.
        changes = 0;
        ((Button)grid.Controls[name]).PerformClick();
        return changes;
    }

    static ButtonEx Cell(ScheduleControl grid, int day, int hour)
    {
        // Cells are named by their index in the week. For example, day 2, hour 3 is 2*24+3, which
        // gives "button51".
        return (ButtonEx)grid.Controls["button" + (day * 24 + hour)];
    }

    // Counts the restricted hours, checking that every cell shows its hour of the schedule.
    static int Restricted(ScheduleControl grid)
    {
        int count = 0;
        for(int day = 0; day < 7; day++)
            for(int hour = 0; hour < 24; hour++)
            {
                // Every one of the 168 cells must show the same state as the schedule.
                Assert.Equal(grid.Schedule[day, hour], Cell(grid, day, hour).Checked);
                if(grid.Schedule[day, hour])
                    count++;
            }
        return count;
    }

    static void WaitFor(Func<bool> condition)
    {
        // Pumps messages and polls every 20 ms for up to 20 seconds. The final assert fails if the
        // condition is still false.
        DateTime end = DateTime.Now.AddSeconds(20);
        while(!condition() && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
        Assert.True(condition());
    }

    [Fact]
    public void CellClickWritesScheduleAndRaisesOnce()
    {
        ScheduleControl grid = Host(new ScheduleControl());
        // "button51" is day 2, hour 3, and a single cell press raises exactly one event.
        Assert.Equal(1, Click(grid, "button51"));
        Assert.True(grid.Schedule[2, 3]);
        Assert.Equal(1, Restricted(grid));
    }

    [Theory]
    [InlineData("days1", 24)]
    [InlineData("hours10", 7)]
    [InlineData("btnAll", 168)]
    public void HeaderClearsMixedAndInvertsUniform(string header, int size)
    {
        ScheduleControl grid = Host(new ScheduleControl());
        Click(grid, "button34"); // day 1, hour 10: its day, its hour and the week are mixed
        // A header over a mix of states clears all of its cells and raises only one event, not one
        // per cell.
        Assert.Equal(1, Click(grid, header));
        Assert.Equal(0, Restricted(grid));
        // Now that all cells are clear, the same header restricts every one of them: 24 for a day,
        // 7 for an hour and 168 for the whole week.
        Assert.Equal(1, Click(grid, header));
        Assert.Equal(size, Restricted(grid));
        Assert.True(grid.Schedule[1, 10]);
    }

    [Fact]
    public void GridShowsGivenScheduleAndFollowsIt()
    {
        RestrictionSchedule given = new RestrictionSchedule();
        given[4, 20] = true;
        ScheduleControl built = new ScheduleControl(given);
        ScheduleControl set = new ScheduleControl();
        // The grid built with the schedule and the grid given it through the property both follow
        // later writes to that same schedule.
        set.Schedule = given;
        Assert.True(Cell(built, 4, 20).Checked);
        Assert.True(Cell(set, 4, 20).Checked);
        given[5, 6] = true;
        Assert.Equal(2, Restricted(built));
        Assert.Equal(2, Restricted(set));
    }

    [Fact]
    public void UpdateLanguageLoadsStringTable()
    {
        ScheduleControl grid = new ScheduleControl();
        // This is set before UpdateLanguage so that cell 0,1 gets the restricted tooltip.
        grid.Schedule[0, 1] = true;
        grid.UpdateLanguage();
        Assert.Equal("Mo", grid.Controls["days0"].Text);
        Assert.Equal("Su", grid.Controls["days6"].Text);
        Assert.Equal("All", grid.Controls["btnAll"].Text);
        ToolTip tips = (ToolTip)typeof(ScheduleControl).GetField("toolTipSchedule", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grid);
        Assert.Equal("Allowed hour", tips.GetToolTip(Cell(grid, 0, 0)));
        Assert.Equal("Restricted hour: the action runs", tips.GetToolTip(Cell(grid, 0, 1)));
        Assert.Equal("About Time Controller", new frmAbout().Text);
    }

    [Fact]
    public void ActionItemShowsItsLabel()
    {
        string[] labels = {"none", "shutdown", "shutdown warning", "logoff", "restart", "warning"};
        // ShutdownWarningOutLogon has enum value 3 but maps to label index 2. KillOutLogon has no
        // label, so it gives an empty string.
        Assert.Equal("shutdown warning", new ActionItem(RestartOptions.ShutdownWarningOutLogon, labels).ToString());
        Assert.Equal("", new ActionItem(RestartOptions.KillOutLogon, labels).ToString());
    }

    [Fact]
    public void AboutWithoutRegistrationOffersRegisterAndRejectsBadSerial()
    {
        frmAbout about = new frmAbout();
        about.Show();
        Button register = (Button)about.Controls["btnRegister"];
        // The Register button becomes visible only when no registration is found.
        WaitFor(() => register.Visible);

        string warning = null;
        // PerformClick blocks inside modal dialogs, but their message loops still run this timer.
        // Every 100 ms it fills in the register dialog and then closes the warning box.
        System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
        answer.Interval = 100;
        answer.Tick += delegate
        {
            // The open forms are copied first because closing a form during the loop would change
            // Application.OpenForms.
            foreach(Form dialog in new System.Collections.ArrayList(Application.OpenForms))
                if(dialog is frmRegister)
                {
                    dialog.Controls["txtUserName"].Text = "Parent";
                    dialog.Controls["txtSerial"].Text = "0123456789ABCDEF";
                    ((Button)dialog.Controls["btnOK"]).PerformClick();
                }
                else if(dialog.GetType().Name == "MessageBoxForm")
                {
                    // Reads the warning text from the message box form's private field by
                    // reflection.
                    warning = (string)dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                    dialog.Close();
                }
        };
        answer.Start();
        // This returns only after the timer has accepted the register dialog and closed the
        // warning that followed.
        register.PerformClick();
        answer.Dispose();
        about.Dispose();
        Assert.Equal("The user name or the serial is not valid.", warning);
    }
}
