namespace TelraRix
{
    /// <summary>
    /// Names for the Statuses values that the download scheduling compares a rover's Status with.
    /// </summary>
    public static class SearchStatus
    {
        public const Statuses Stopped = Statuses.Stopped;
    }
}
