using System;

namespace CYBEVIO.Controls
{
    /// <summary>
    /// Raised when a ButtonEx changes its checked state.
    /// </summary>
    public delegate void CheckedChangedEventHandler(object sender, EventArgs e);
}
