namespace TelraRix
{
    /// <summary>
    /// Names for the Statuses values that the automation compares a rover's Status with.
    /// </summary>
    public static class TrackerStatus
    {
        public static class StatusEnum
        {
            /// <summary>
            /// The rover is done and runs no more actions: Statuses.Stopped.
            /// </summary>
            public const Statuses IsDone = Statuses.Stopped;
        }
    }
}
