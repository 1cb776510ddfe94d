/*
 * Displays and edits a weekly on/off schedule as a 7-by-24 grid of toggle buttons, one per day and
 * hour, backed by a RestrictionSchedule. CreateScheduleControl builds the grid, a column of day
 * buttons on the left, a row of hour buttons on top and an all button in the corner. Clicking a
 * header sets its whole row, its whole column or the whole grid in one pass. Cell changes flow
 * into the schedule through schdlButton_OnCheckedChanged, and slot changes the schedule reports
 * flow back into the cells through restrictionSchedule_scheduleChanged. The flags doUpdateRetArr
 * and launchSchChangeEvent keep those two directions from feeding each other and let bulk edits
 * raise OnScheduleChanged once.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using CYBEVIO.Controls;

namespace CYBEVIO.TimeController.GUI
{
    [DefaultEvent("OnScheduleChanged")]
    public class ScheduleControl : System.Windows.Forms.UserControl
    {

        [Description("Raised when the schedule displayed changes")]
        public event ScheduleChangedEventHandler OnScheduleChanged;
        /// <summary>
        /// When false, the cell handler still writes into the schedule but does not raise
        /// OnScheduleChanged; the header click handlers clear it during their bulk loops and raise
        /// a single event afterwards.
        /// </summary>
        bool launchSchChangeEvent = true;
        /// <summary>
        /// Backing data for the grid, indexed [day, hour] with day 0 labelled Mon and hours 0 to
        /// 23; the Schedule setter replaces it with another instance.
        /// </summary>
        RestrictionSchedule restrictionSchedule = new RestrictionSchedule();
        /// <summary>
        /// Grid cells indexed [day, hour]; a checked cell uses restrictedColor, an unchecked one
        /// unRestrictedColor.
        /// </summary>
        ButtonEx[,] btnArray = new ButtonEx[7, 24];
        Button[] daysArray = new Button[7];
        Button[] hoursArray = new Button[24];
        Color restrictedColor = Color.Black;
        Color unRestrictedColor = Color.White;
        Color daysColor = Color.Blue;
        Color hoursColor = Color.LightBlue;
        Color allColor = Color.Red;
        /// <summary>
        /// When false, cell OnCheckedChanged events are ignored entirely, so values copied from the
        /// schedule into the cells are not written back; cleared in
        /// restrictionSchedule_scheduleChanged and around the constructor's Schedule assignment.
        /// </summary>
        bool doUpdateRetArr = true;
        /// <summary>
        /// Tooltip texts for checked and unchecked cells, kept until UpdateLanguage loads the
        /// resource strings.
        /// </summary>
        string actionOn = "Action is On";
        string actionOff = "Action is Off";

        #region Form Designer Code

        private Button btnAll;
        private System.Windows.Forms.ToolTip toolTipSchedule;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
                if(components != null)
                    components.Dispose();
            base.Dispose( disposing );
        }

        /// <summary>
        /// Reloads localized texts: the day labels, the tooltip of every cell according to its
        /// current state, and the all button label; hour buttons carry no text. The empty catch
        /// means an exception stops the update midway, keeps whatever was already changed, and
        /// reports nothing.
        /// </summary>
        public void UpdateLanguage()
        {
            try
            {
                ResourceManager resgr = new ResourceManager("CYBEVIO.TimeController.GUI.TimeControllerString", typeof(ScheduleControl).Assembly);
                // Order must match daysArray, which CreateScheduleControl builds from Mon to Sun.
                string[] daysNames = new string[] {resgr.GetString("ScheduleControl.btnMon"),resgr.GetString("ScheduleControl.btnTue"),resgr.GetString("ScheduleControl.btnWed"),resgr.GetString("ScheduleControl.btnThu"),resgr.GetString("ScheduleControl.btnFri"),resgr.GetString("ScheduleControl.btnSat"),resgr.GetString("ScheduleControl.btnSun")};
                actionOn = resgr.GetString("ScheduleControl.ActionOn");
                actionOff = resgr.GetString("ScheduleControl.ActionOff");
                for(int i = 0; i < 7; i++)
                {
                    daysArray[i].Text = daysNames[i];
                }
                for(int i = 0; i < 7; i++)
                    for(int j = 0; j < 24; j++)
                    {
                    if(btnArray[i,j].Checked)
                        toolTipSchedule.SetToolTip(btnArray[i,j], actionOn);
                    else
                        toolTipSchedule.SetToolTip(btnArray[i,j], actionOff);
                    }
                btnAll.Text = resgr.GetString("ScheduleControl.btnAll");
                resgr.ReleaseAllResources();
            }
            catch
            {}
        }


        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTipSchedule = new ToolTip(components);
            this.Name = "ScheduleControl";
            this.Size = new System.Drawing.Size(377, 128);
        }
        #endregion
        //---------------------------------------------------------------------

        public ScheduleControl()
        {
            InitializeComponent();
            CreateScheduleControl();
            // Later slot changes the schedule reports update the matching cell through
            // restrictionSchedule_scheduleChanged.
            restrictionSchedule.scheduleChanged +=new RestrictionScheduleChanged(restrictionSchedule_scheduleChanged);
        }

        /// <summary>
        /// Builds the grid from the default schedule first and then swaps in the given one; the
        /// setter drops the subscription to the default schedule before subscribing to the new one.
        /// </summary>
        public ScheduleControl(RestrictionSchedule schedule)
        {
            InitializeComponent();
            CreateScheduleControl();

            restrictionSchedule.scheduleChanged+=new RestrictionScheduleChanged(restrictionSchedule_scheduleChanged);

            // With doUpdateRetArr false, the setter's copy into the cells skips the cell handler,
            // so nothing is written back, no tooltip is refreshed and no OnScheduleChanged is
            // raised during construction.
            doUpdateRetArr = false;
            Schedule = schedule;
            doUpdateRetArr = true;
        }

        //---------------------------------------------------------------------

        #region Range Control Creation
        public void CreateScheduleControl()
        {
            string[] labels = {"Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Sun"};
            // Pixel units: the left column is buttonSize wide, each hour column hourFrameSize wide
            // and every row buttonHeight tall. Width is 16 + 24*15 = 376 and height 8*16 = 128,
            // which fits the 377 by 128 size set in InitializeComponent.
            int buttonSize = 16;
            int hourFrameSize = 15;
            int buttonHeight = 16;
            // Tab order runs all button (0), day buttons (1-7), hour buttons (8-31), then cells
            // row by row (32-199).
            int tIndex = 0;
            int btnCounter = 0;

            // Layout is suspended while 200 controls are added (1 + 7 + 24 + 168) and resumed at
            // the end without forcing a layout pass.
            SuspendLayout();

            //****************
            //  Create Button
            //****************
            btnAll = new Button();
            btnAll.BackColor = allColor;
            btnAll.Location = new System.Drawing.Point(0, 0);
            btnAll.Name = "btnAll";
            btnAll.Size = new System.Drawing.Size(buttonSize, buttonHeight);
            btnAll.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            btnAll.TabIndex = tIndex;
            btnAll.Click +=new EventHandler(btnAll_Click);
            btnAll.Text = "All";
            this.Controls.Add(btnAll);
            tIndex++;

            for(int i = 0; i < 7; i++)
            {
                daysArray[i] = new Button();
                daysArray[i].BackColor = daysColor;
                daysArray[i].Location = new System.Drawing.Point(0, (i + 1) * buttonHeight);
                daysArray[i].Name = "days" + i.ToString();
                // Days_Click reads only the day field of this tag.
                daysArray[i].Tag = new ButtonDate(i, 0);
                daysArray[i].Size = new System.Drawing.Size(buttonSize, buttonHeight);
                daysArray[i].Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                daysArray[i].TabIndex = tIndex;
                daysArray[i].Click +=new EventHandler(Days_Click);
                daysArray[i].Text = labels[i];
                this.Controls.Add(daysArray[i]);
                tIndex++;
            }

            for(int i = 0; i <  24; i++)
            {
                hoursArray[i] = new Button();
                hoursArray[i].Font = new Font("Arial", 4.05f);
                hoursArray[i].TextAlign = ContentAlignment.MiddleLeft;
                hoursArray[i].BackColor = hoursColor;
                // Hour i starts at x = 16 + 15*i, so hour 23 sits at x = 361.
                hoursArray[i].Location = new System.Drawing.Point(buttonSize + i * hourFrameSize, 0);
                hoursArray[i].Name = "hours" + i.ToString();
                hoursArray[i].Size = new System.Drawing.Size(hourFrameSize, buttonHeight);
                hoursArray[i].Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
                hoursArray[i].TabIndex = tIndex;
                // Hours_Click reads only the hour field of this tag.
                hoursArray[i].Tag = new ButtonDate(0, i);
                hoursArray[i].Click +=new EventHandler(Hours_Click);
                this.Controls.Add(hoursArray[i]);
                tIndex++;
            }

            for(int day = 0; day < 7; day++)
                for(int hour = 0; hour <  24; hour++)
                {
                btnArray[day,hour] = new ButtonEx();
                btnArray[day,hour].CheckedColor = restrictedColor;
                btnArray[day,hour].UnCheckedColor = unRestrictedColor;
                // Initial state comes from the schedule held at this point, which in both
                // constructors is still the default one.
                btnArray[day,hour].Checked = restrictionSchedule[day,hour];
                if(btnArray[day,hour].Checked)
                    toolTipSchedule.SetToolTip(btnArray[day,hour], actionOn);
                else
                    toolTipSchedule.SetToolTip(btnArray[day,hour], actionOff);
                // Example: day 2, hour 3 lands at x = 16 + 3*15 = 61, y = (2+1)*16 = 48, the third
                // row below the hour headers.
                btnArray[day,hour].Location = new System.Drawing.Point(buttonSize + hour * hourFrameSize, (day + 1) * buttonHeight);
                // Names run row by row, so cell (day, hour) is named button(day*24 + hour); cell
                // (2, 3) is button51.
                btnArray[day,hour].Name = "button" + btnCounter.ToString();
                btnArray[day,hour].Size = new System.Drawing.Size(hourFrameSize, buttonHeight);
                btnArray[day,hour].Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                btnArray[day,hour].TabIndex = tIndex;
                btnArray[day,hour].Tag = new ButtonDate(day, hour);
                // All cells share one handler, which finds the cell's slot through its ButtonDate
                // tag.
                btnArray[day,hour].OnCheckedChanged +=new CYBEVIO.Controls.CheckedChangedEventHandler(schdlButton_OnCheckedChanged);
                this.Controls.Add(btnArray[day,hour]);
                tIndex++;
                btnCounter++;
            }

            ResumeLayout(false);
        }


        //*************
        //  All Click
        //*************
        private void btnAll_Click(object sender, EventArgs e)
        {
            // Compares every cell with cell (0,0). If all 168 share one state the grid is
            // inverted; if any differs the scan stops early and every cell is cleared. Example: a
            // grid with one checked cell ends fully unchecked, and a second click then checks
            // every cell.
            bool val = btnArray[0,0].Checked;
            bool diff = false;
                for(int i = 0; i < 7; i++)
                {
                    for(int j = 0; j < 24; j++)
                    {
                        if(btnArray[i,j].Checked != val)
                        {
                            val = false;
                            diff = true;
                            break;
                        }
                    }
                    if(diff) break;
                }
            if(!diff)
                if(val)
                    val = false;
                else
                    val = true;


            //disable events
            launchSchChangeEvent = false;

            // launchSchChangeEvent is false here, so the cell handler still writes each value into
            // the schedule and refreshes its tooltip but stays silent; listeners get the single
            // event below instead of up to 168.
            for(int i = 0; i < 7; i++)
                for(int j = 0; j < 24; j++)
                {
                    btnArray[i,j].Checked = val;
                }

            // Restored before the event is raised so that later single-cell changes notify again.
            launchSchChangeEvent = true;
                    //call event (all)
            if(OnScheduleChanged  != null)
                OnScheduleChanged(this, new System.EventArgs()); 
        }

        //***********
        //  Days Click
        //***********
        private void Days_Click(object sender, EventArgs e)
        {
            // Same rule as the all button, limited to one row: a day whose 24 cells match is
            // inverted, a mixed day is cleared. The day index comes from the header button's
            // ButtonDate tag.
            int day = ((ButtonDate)((Button)sender).Tag).day;
            bool val = btnArray[day, 0].Checked;
            bool diff = false;
                for(int j = 0; j < 24; j++)
                {
                    if(btnArray[day, j].Checked != val)
                    {
                        val = false;
                        diff = true;
                        break;
                    }
                }
            if(!diff)
                if(val)
                    val = false;
                else
                    val = true;


            //disable events
            launchSchChangeEvent = false;

            for(int j = 0; j < 24; j++)
                {
                    btnArray[day,j].Checked = val;
                }

            // Restored before the single event so that later cell clicks notify individually
            // again.
            launchSchChangeEvent = true;
                    //call event (all)
            if(OnScheduleChanged  != null)
                OnScheduleChanged(this, new System.EventArgs()); 
        }

        //**************
        //  Hours Click
        //**************
        private void Hours_Click(object sender, EventArgs e)
        {
            // Same rule for one hour across all seven days: if hour 9 is checked Monday to Friday
            // only, the column is mixed and all seven cells are cleared.
            int hour = ((ButtonDate)((Button)sender).Tag).hour;
            bool val = btnArray[0, hour].Checked;
            bool diff = false;
                for(int day = 0; day < 7; day++)
                {
                    if(btnArray[day, hour].Checked != val)
                    {
                        val = false;
                        diff = true;
                        break;
                    }
                }
            if(!diff)
                if(val)
                    val = false;
                else
                    val = true;


            //disable events
            launchSchChangeEvent = false;

            for(int i = 0; i < 7; i++)
            {
                btnArray[i,hour].Checked = val;
                if(btnArray[i,hour].Checked)
                    toolTipSchedule.SetToolTip(btnArray[i,hour], actionOn);
                else
                    toolTipSchedule.SetToolTip(btnArray[i,hour], actionOff);
            }

            launchSchChangeEvent = true;
                    //call event (all)
            if(OnScheduleChanged  != null)
                OnScheduleChanged(this, new System.EventArgs()); 
        }


        //********************
        //  Schedule Button Event 
        //********************
        private void schdlButton_OnCheckedChanged(object sender, EventArgs e)
        {
            // Skipped while doUpdateRetArr is false, that is while the value is being copied from
            // the schedule, so it is not written straight back into it.
            if(doUpdateRetArr)
            {
                // Stores the cell's new state at the cell's own [day, hour] slot in the current
                // schedule.
                restrictionSchedule[((ButtonDate)((ButtonEx)sender).Tag).day, ((ButtonDate)((ButtonEx)sender).Tag).hour] =((ButtonEx)sender).Checked;
                if(((ButtonEx)sender).Checked)
                    toolTipSchedule.SetToolTip((ButtonEx)sender, actionOn);
                else
                    toolTipSchedule.SetToolTip((ButtonEx)sender, actionOff);
                // Suppressed during header bulk updates, which raise one event themselves.
                if(launchSchChangeEvent && OnScheduleChanged != null)
                {
                    OnScheduleChanged(this, new System.EventArgs());
                }
            }
        }

        //*******************
        //  Schedule Changed 
        //*******************
        private void restrictionSchedule_scheduleChanged(int day, int hour) 
        {
            // Runs when the schedule reports one changed slot. Clearing doUpdateRetArr first keeps
            // the cell handler from writing the value back and from raising OnScheduleChanged, so
            // a change that starts in the schedule is not reported to this control's listeners.
            doUpdateRetArr = false;
            btnArray[day, hour].Checked = restrictionSchedule[day, hour];
            if(btnArray[day, hour].Checked)
                toolTipSchedule.SetToolTip(btnArray[day, hour], actionOn);
            else
                toolTipSchedule.SetToolTip(btnArray[day, hour], actionOff);
            doUpdateRetArr = true;
        }
        #endregion
        //---------------------------------------------------------------------


        #region Properties
        ///
        /// <value>The Schedule property contains the information about the Shedule</value> 
        /// <remarks>
        /// Set or Get the Schedule values
        /// </remarks>
        /// <returns>A <see cref="Schedule"/> containing the Schedule</returns>
        [Browsable(false)]
        public RestrictionSchedule Schedule
        {
            get
            {
                // Returns the live instance the grid is bound to, not a copy.
                return restrictionSchedule;
            }
            set
            {
                // Removing a newly built delegate works because delegates compare equal by target
                // and method. value must be non-null, since the line after the assignment
                // subscribes through it.
                restrictionSchedule.scheduleChanged -=new RestrictionScheduleChanged(restrictionSchedule_scheduleChanged);
                restrictionSchedule = value;
                // Subscribing keeps the grid in step with later changes made directly on the
                // assigned schedule. The previous schedule was let go above, so only this one
                // drives the grid, once.
                restrictionSchedule.scheduleChanged +=new RestrictionScheduleChanged(restrictionSchedule_scheduleChanged);
                // Copies every slot into the cells. Unless the caller cleared doUpdateRetArr, each
                // OnCheckedChanged a cell raises goes through schdlButton_OnCheckedChanged, which
                // writes the value back into the new schedule and may raise OnScheduleChanged.
                for(int i = 0; i < 7; i++)
                {
                    for(int j = 0; j < 24; j++)
                    {
                        btnArray[i,j].Checked = restrictionSchedule[i,j];
                    }
                }
            }
        }

        /// <summary>
        /// color for the restricted state
        /// </summary>
        [Browsable(true),
        Description("The Restricted color used to display graphics in the control")]
        public Color RestrictedColor
        {
            get{return restrictedColor;}
            set
            {
                // Pushed to every cell at once, since each cell took its own copy of the color
                // when it was built.
                restrictedColor = value;
                for(int i = 0; i < 7; i++)
                    for(int j = 0; j < 24; j++)
                        btnArray[i,j].CheckedColor = restrictedColor;
            }
        }

        /// <summary>
        /// color for the unrestricted state
        /// </summary>
        [Browsable(true),
        Description("The UnRestricted color used to display graphics in the control")]
        public Color UnRestrictedColor
        {
            get{return unRestrictedColor;}
            set
            {
                // Pushed to every cell at once, like RestrictedColor.
                unRestrictedColor = value;
                for(int i = 0; i < 7; i++)
                    for(int j = 0; j < 24; j++)
                        btnArray[i,j].UnCheckedColor = unRestrictedColor;
            }
        }

        /// <summary>
        /// color for the days
        /// </summary>
        [Browsable(true),
        Description("The Days color used to display graphics in the control")]
        public Color DaysColor
        {
            get{return daysColor;}
            set
            {
                // Applied to the seven existing day buttons right away.
                daysColor = value;
                for(int i = 0; i < 7; i++)
                    daysArray[i].BackColor = daysColor;
            }
        }

        /// <summary>
        /// color for the hours
        /// </summary>
        [Browsable(true),
        Description("The Hours color used to display graphics in the control")]
        public Color HoursColor
        {
            get{return hoursColor;}
            set
            {
                // Applied to the 24 existing hour buttons right away.
                hoursColor = value;
                for(int i = 0; i < 24; i++)
                    hoursArray[i].BackColor = hoursColor;
            }
        }

        /// <summary>
        /// color for the all button
        /// </summary>
        [Browsable(true),
        Description("The All color used to display graphics in the control")]
        public Color AllColor
        {
            get{return allColor;}
            set
            {
                allColor = value;
                // The all button is built in CreateScheduleControl, so it exists by the time this
                // setter can run.
                btnAll.BackColor = allColor;
            }
        }

        #endregion
        //---------------------------------------------------------------------

    }

    /// <summary>
    /// Stored in each button's Tag to give its position: cells use both fields, day buttons only
    /// day and hour buttons only hour.
    /// </summary>
    internal struct ButtonDate
    {
        public int day;
        public int hour;

        public ButtonDate(int day, int hour)
        {
            this.day = day;
            this.hour = hour;
        }
    }
}
