namespace TelraRix
{
    /// <summary>
    /// Names for the HowOftens values that some code compares a rover's HowOften with.
    /// </summary>
    public static class HowOften
    {
        /// <summary>
        /// The rover searches once.
        /// </summary>
        public const HowOftens Once = HowOftens.Once;

        /// <summary>
        /// The rover does not repeat: the same value as Once.
        /// </summary>
        public const HowOftens No = HowOftens.Once;
    }
}
