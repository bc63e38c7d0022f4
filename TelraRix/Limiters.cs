namespace TelraRix
{
    /// <summary>
    /// Delimiters used when building URLs.
    /// </summary>
    public static class Limiters
    {
        /// <summary>
        /// Starts the query part of a URL.
        /// </summary>
        public const string Question = "?";
    }
}
