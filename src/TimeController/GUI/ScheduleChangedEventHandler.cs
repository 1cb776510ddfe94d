/*
 * Delegate signature for events raised when a schedule changes.
 */
using System;

namespace CYBEVIO.TimeController.GUI
{
    public delegate void ScheduleChangedEventHandler(object sender, EventArgs e);
}
