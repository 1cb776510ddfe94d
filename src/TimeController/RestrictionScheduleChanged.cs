namespace CYBEVIO.TimeController
{
    /// <summary>
    /// Raised when one hour of a RestrictionSchedule is set.
    /// </summary>
    public delegate void RestrictionScheduleChanged(int day, int hour);
}
