namespace RaltaLia.Instrument
{
    /// <summary>
    /// Refresh requests raised by the View menu and toolbar. The instruments name the same three
    /// events in different words, so each has several names.
    /// </summary>
    public enum RefreshEvents
    {
        SingleRefresh = 0,
        SingleRefreshStarted = 0,
        SingleRefreshEvent = 0,
        ContinuousRefreshOn = 1,
        ContinueRefresh = 1,
        ContRefreshStarted = 1,
        ContRefreshEvent = 1,
        ContinuousRefreshOff = 2,
        StopRefresh = 2,
        ContRefreshEnded = 2,
        StopContRefreshEvent = 2
    }
}
