namespace CYBEVIO.UtilityLibrary.WindowsControl.Utilities
{
    /// <summary>
    /// The action taken on the computer outside the allowed hours.
    /// </summary>
    public enum RestartOptions
    {
        NothingOutLogonNoAction,
        NothingOutLogonWarning,
        ShutdownOnLogon,
        ShutdownWarningOutLogon,
        RestartOutLogon,
        LogoffOutLogon,
        LogoffWarningOutLogon,
        LogoutKillOutLogon,
        KillOutLogon,
        KillWarningOutLogon
    }
}
