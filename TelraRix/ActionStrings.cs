namespace TelraRix
{
    /// <summary>
    /// Method names passed to Services.SendMessage.
    /// </summary>
    public static class ActionStrings
    {
        public const string GetPaymentOptions = "GetPaymentOptions";
        public const string PostReward = "PostReward";
        public const string PostPreOrderSubscription = "PostPreOrderSubscription";
    }
}
