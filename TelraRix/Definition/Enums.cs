/*
 * Enumerations shared by the definition, account and message types. They cover definition kinds,
 * input controls and value types for editable fields, version channels, permissions, log-in
 * states, and the outcome codes of the register, log-in and password calls. They also cover
 * subscriptions, trials, news, searches and submissions. No member is given an explicit value, so
 * each takes its position counting from zero, and inserting or reordering members renumbers every
 * member after it.
 */
using System;

namespace TelraRix.Definition
{
    
    /// <summary>
    /// Kinds of definition; UpdateInfo.DefinitionType carries one of these in update requests and
    /// responses.
    /// </summary>
    public enum DefinitionTypes
    {
        SearchSite,
        FormatEnding,
        PluginSite,
        ProxySite,
        LanguagePack,
        LayoutScheme,
        ColorScheme,
        ScoringAlgorithm,
        Condition,

        Subscription,
        Discount
    }

    public enum InputFields
    {
        // Common
        CheckBox,
        ComboBox,
        DateTimePicker,
        TimeSpanUpDown,
        DecimalUpDown,
        SingleUpDown,
        DoubleUpDown,
        ShortUpDown,
        IntegerUpDown,
        LongUpDown,
        TextBox,
        TextArea,
        TextAreaLarge,
    }

    public enum ValueTypes
    {
        String,
        Bool,
        Int,
        Long,
        Double,
        Decimal,
        DateTime,
        TimeSpan,
    }

    public enum PrivacyTypes
    {
        Public,
        Private,
        Mixed,
    }


    // About
    public enum VersionTypes
    {
        Unknown,
        Dev,
        Alpha,
        Beta,
        Stable,
    }

    public enum VersionHistoryTypes
    {
        Current,
        Newer,
        Older,
        CurrentAndNewer,
        CurrentAndOlder,
        All,
    }


    // Machine and Users
    public enum PermissionTypes
    {
        None,
        Run,
        ReadCopy,
        WriteEdit,
        PermissionsAdmin,
        Admin,
    }

    public enum LogInStates
    {
        MachineHasNoUser,
        MachineUserNotActivated,
        MachineNotLoggedIn,
        MachineHasValidUserRememberUsername,
        MachineLoggedIn,
    }

    /// <summary>
    /// This and the other response-code enums below are marked [Serializable]. Each is carried as
    /// the Response value of the matching register, log-in or password response class.
    /// </summary>
    [Serializable]
    public enum RegisterResponses
    {
        UsernameExists,
        EmailExists,
        PasswordTooShort,
        PasswordNotComplexEnough,
        UserNotActivated,
        UserAlreadyRegistered,
        Success,
        Error
    }

    [Serializable]
    public enum LogInResponses
    {
        UserNotActivated,
        InvalidCredentials,
        UserLoggedIn,
        Error
    }

    [Serializable]
    public enum ResetPasswordResponses
    {
        UserNotActivated,
        NotValidUsernameOrEmail,
        Success,
        Error
    }

    [Serializable]
    public enum ChangePasswordResponses
    {
        InvalidCredentials,
        PasswordTooShort,
        PasswordNotComplexEnough,
        Success,
        Failed
    }

    // Connect, FindTorrents, Details, Plugins
    public enum ConnectTypes
    {
        Unknown,
        Connect,
        Download,
        Details,
    }

    // Subscriptions
    public enum SubscriptionTypes
    {
        Unknown,
        Free,
        Pro,
    }

    /// <summary>
    /// ConnectResponse.TrialMode holds one of these alongside its two trial limits, TrialDownloads
    /// and TrialLength.
    /// </summary>
    public enum TrialModes
    {
        BothMustBeSatisfiedToBeInTrial,
        EitherCanBeSatisfiedToBeInTrial,
    }

    public enum NewsTypes
    {
        News,
        ComingSoon,
        BugFix,
        Other,
    }

    /// <summary>
    /// The explicit int base is also the default, so the values stay 0 to 3 in the listed order.
    /// </summary>
    public enum SearchTypes : int
    {
        Documentary,
        Movie,
        TV,
        Other,
    }

    public enum SocialSiteTypes
    {
        Unknown,
        Facebook,
        Twitter,
    }

    /// <summary>
    /// SubmitDefinitionRequest.SubmitType carries one of these next to the DefinitionRow being
    /// submitted.
    /// </summary>
    public enum SubmitTypes
    {
        AddNewRow,
        EditSaveAsNewRow,
        EditUpdateExistingRow,
        DeprecateRow,
    }
}
