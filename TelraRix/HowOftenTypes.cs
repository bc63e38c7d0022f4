namespace TelraRix
{
    /// <summary>
    /// Names for the HowOftens values that the result filter compares a rover's HowOften with.
    /// </summary>
    public static class HowOftenTypes
    {
        /// <summary>
        /// The rover does not repeat: the same value as HowOftens.Once.
        /// </summary>
        public const HowOftens None = HowOftens.Once;
    }
}
