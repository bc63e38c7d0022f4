namespace TelraRix
{
    /// <summary>
    /// Names for the Actions values the automation compares a rover's Action with.
    /// </summary>
    public static class AutoAction
    {
        /// <summary>
        /// The rover downloads the results that reach its action limit.
        /// </summary>
        public const Actions Download = Actions.Download;
    }
}
