namespace TelraRix
{
    /// <summary>
    /// Location names given to the events the application raises for its own background tasks.
    /// </summary>
    public static class NotificationService
    {
        /// <summary>
        /// The location of events from background work such as parsing a site's pages.
        /// </summary>
        public const string SystemTaskChannel = "SystemTaskChannel";
    }
}
