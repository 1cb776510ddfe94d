namespace CYBEVIO.TimeController
{
    /// <summary>
    /// The restricted hours of a week: 7 days (Monday at 0) by 24 hours, true where restricted.
    /// </summary>
    public class RestrictionSchedule
    {
        public event RestrictionScheduleChanged scheduleChanged;
        bool[,] restricted = new bool[7, 24];

        public bool this[int day, int hour]
        {
            get { return restricted[day, hour]; }
            set
            {
                restricted[day, hour] = value;
                if(scheduleChanged != null)
                    scheduleChanged(day, hour);
            }
        }
    }
}
