namespace TelraRix
{
    /// <summary>
    /// Sources and addresses that the change-password events name.
    /// </summary>
    public static class CText
    {
        public const string ChangePasswordError = "ChangePasswordError";
        public const string ChangePasswordFailed = "ChangePasswordFailed";
    }
}
