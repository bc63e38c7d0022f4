namespace TelraRix
{
    /// <summary>
    /// Locations that events name.
    /// </summary>
    public static class AMessage
    {
        public const string Exception = "Exception";
    }
}
