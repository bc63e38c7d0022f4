/*
 * Serializable request and response classes for connect, version history, definition updates and
 * downloads, subscription and payment options, rewards, email, registration, log-in, password
 * reset and change, log-off and the definition manager. Most requests pair with a response of the
 * same stem, and outcome codes come from the enums in the same namespace. No TimeSpan is written
 * directly: each is marked XmlIgnore and carried by a companion string property that formats it on
 * write and parses it on read. Three requests repeat the same machine block of hardware strings
 * plus client version.
 */
using System;
using System.Collections.Generic;

namespace TelraRix.Definition
{
    #region Connect

    [Serializable]
    public class ConnectResponse
    {
        public Int64 MachineId { get; set; }
        public LogInStates LogInState { get; set; }

        public Int64 UserId { get; set; }
        public String Username { get; set; }

        public Version2 TRVersion { get; set; }

        /// <summary>
        /// XmlSerializer skips this TimeSpan. The string property below carries it instead, under
        /// the differently named element TimeBetweenPromotePopupsString.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan TimeBeforePromotePopup { get; set; }
        /// <summary>
        /// A zero span is written as null, which XmlSerializer omits, and a null or absent element
        /// leaves the span at zero. Otherwise the text is TimeSpan.ToString form, e.g. 1 h 30 min
        /// becomes "01:30:00" and parses back the same. Text that TimeSpan.Parse cannot read throws
        /// FormatException.
        /// </summary>
        public String TimeBetweenPromotePopupsString { get { return this.TimeBeforePromotePopup == new TimeSpan() ? null : this.TimeBeforePromotePopup.ToString(); } set { this.TimeBeforePromotePopup = value == null ? new TimeSpan() : TimeSpan.Parse(value); } }

        public Int32 DownloadsBeforePromotePopup { get; set; }
        public Int32 TrialDownloads { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan TrialLength { get; set; }
        /// <summary>
        /// Uses the same zero-to-null mapping; e.g. a 7-day trial is written as "7.00:00:00".
        /// </summary>
        public String TrialLengthString { get { return this.TrialLength == new TimeSpan() ? null : this.TrialLength.ToString(); } set { this.TrialLength = value == null ? new TimeSpan() : TimeSpan.Parse(value); } }

        public TrialModes TrialMode { get; set; }

        public Version2 LatestStableVersion { get; set; }
        public Version2 LatestBetaVersion { get; set; }
        public Version2 LatestAlphaVersion { get; set; }

        public Boolean VersionValid { get; set; }
        public Boolean CanDownload { get; set; }
        public Boolean CanUpdate { get; set; }

        public Subscription Subscription { get; set; }

        public Boolean ForceUpdate { get; set; }

        public Boolean ForceShutdown { get; set; }

        public Boolean EncryptDefinitions { get; set; }

        public String MachineGuid { get; set; }

        public DateTime DateAdded { get; set; }
        public DateTime DateSubscriptionExpires { get; set; }

        public Int32 DownloadsToday { get; set; }
        public Int32 DownloadsThisWeek { get; set; }
        public Int32 DownloadsThisMonth { get; set; }
        public Int32 DownloadsThisYear { get; set; }
        public Int32 Downloads { get; set; }

        #region Hard Coded Information

        public Boolean HidePaymentStuff { get; set; }

        public String QuickStartVideoUrl { get; set; }
        public String TitleEnding { get; set; }
        public String AppIcon { get; set; }
        public String HelpUrl { get; set; }
        public String Telrarix101Url { get; set; }
        public String FaqUrl { get; set; }
        public String VersionHistoryUrl { get; set; }
        public String HomePageUrl { get; set; }
        public String ContactUrl { get; set; }
        public String ForumsUrl { get; set; }
        public String PurchaseUrl { get; set; }
        public String RecoveryPurchaseUrl { get; set; }
        public String DonateUrl { get; set; }
        public String BugReportUrl { get; set; }
        public String FeatureRequestUrl { get; set; }
        public String FacebookUrl { get; set; }
        public String TwitterUrl { get; set; }
        public String YoutubeUrl { get; set; }
        public String AlternativeToUrl { get; set; }
        public String AnonPrefix { get; set; }
        public String AnonIpPrefix { get; set; }
        public String UpdateBeta { get; set; }
        public String UpdateStable { get; set; }

        #endregion

        #region SvcInformation

        /// <summary>
        /// These service settings are plain Int32 and String values, so any a sender leaves out
        /// read back as 0 or null.
        /// </summary>
        public List<Int32> DisabledErrorCodes { get; set; }
        public String SvcContract { get; set; }
        public Int32 SvcMaxBufferPoolSize { get; set; }
        public Int32 SvcMaxReceivedMessageSize { get; set; }
        public Int32 SvcMaxBufferSize { get; set; }
        public Int32 SvcMaxDepth { get; set; }
        public Int32 SvcMaxStringContentLength { get; set; }
        public Int32 SvcMaxArrayLength { get; set; }
        public Int32 SvcMaxBytesPerRead { get; set; }
        public String SvcEndpointAddressPrimary { get; set; }
        public String SvcEndpointAddressSecondary { get; set; }

        #endregion

        public String Urls { get; set; }
        /// <summary>
        /// It has no access modifier, so it is private. XmlSerializer writes only public members,
        /// so this list never appears in the serialized message.
        /// </summary>
        List<FacebookPost> FacebookPosts { get; set; }

        public Boolean ShowUserLogin { get; set; }
    }

    [Serializable]
    public class FacebookPost
    {
        public String Title { get; set; }
        /// <summary>
        /// XmlSerializer uses property names as written for element names, so these go out in lower
        /// case while Title does not.
        /// </summary>
        public String message { get; set; }
        public String name { get; set; }
        public String description { get; set; }
        public String picture { get; set; }
        public String caption { get; set; }
        public String type { get; set; }
    }

    #endregion

    #region AppVerionHistory

    [Serializable]
    public class GetAppVersionHistoryRequest
    {
        #region MachineId

        /// <summary>
        /// Identifies the machine by hardware strings plus client version. The same block is
        /// repeated separately in CheckForDefinitionUpdatesRequest and GetDefinitionRequest, so a
        /// field added here is not added to them.
        /// </summary>
        public String Bios { get; set; }
        public String Mobo { get; set; }
        public String OsSerial { get; set; }
        public String ProcessorId { get; set; }
        public String Uuid { get; set; }
        public String Mac { get; set; }

        public Version2 TRVersion { get; set; }

        #endregion

        public String Language { get; set; }
        public String CultureCode { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan UtcOffset { get; set; }
        /// <summary>
        /// A zero offset, i.e. UTC itself, is sent as null and read back as zero, so it still
        /// round-trips. A negative offset formats with a leading minus, e.g. "-05:00:00".
        /// </summary>
        public String UtcOffsetString { get { return this.UtcOffset == new TimeSpan() ? null : this.UtcOffset.ToString(); } set { this.UtcOffset = value == null ? new TimeSpan() : TimeSpan.Parse(value); } }

        public Boolean WantToUseFeature { get; set; }

        public VersionHistoryTypes VersionHistoryType { get; set; }
    }

    [Serializable]
    public class GetAppVersionHistoryResponse
    {
        public String VersionHistory { get; set; }
    }

    #endregion

    #region Definition Updates

    [Serializable]
    public class CheckForDefinitionUpdatesRequest
    {
        #region MachineId

        public String Bios { get; set; }
        public String Mobo { get; set; }
        public String OsSerial { get; set; }
        public String ProcessorId { get; set; }
        public String Uuid { get; set; }
        public String Mac { get; set; }

        public Version2 TRVersion { get; set; }

        #endregion

        public String Language { get; set; }
        public String CultureCode { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan UtcOffset { get; set; }
        public String UtcOffsetString { get { return this.UtcOffset == new TimeSpan() ? null : this.UtcOffset.ToString(); } set { this.UtcOffset = value == null ? new TimeSpan() : TimeSpan.Parse(value); } }

        public Boolean WantToUseFeature { get; set; }

        /// <summary>
        /// These are the client's definitions, each with its OrigVersion and identifying fields.
        /// The response returns its own UpdateInfo list together with CanUpdate.
        /// </summary>
        public List<UpdateInfo> Updates { get; set; }
    }

    [Serializable]
    public class CheckForDefinitionUpdatesResponse
    {
        public Boolean CanUpdate { get; set; }
        public List<UpdateInfo> Updates { get; set; }
    }

    [Serializable]
    public class GetDefinitionRequest
    {
        #region MachineId

        public String Bios { get; set; }
        public String Mobo { get; set; }
        public String OsSerial { get; set; }
        public String ProcessorId { get; set; }
        public String Uuid { get; set; }
        public String Mac { get; set; }

        public Version2 TRVersion { get; set; }

        #endregion

        public String Language { get; set; }
        public String CultureCode { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan UtcOffset { get; set; }
        public String UtcOffsetString { get { return this.UtcOffset == new TimeSpan() ? null : this.UtcOffset.ToString(); } set { this.UtcOffset = value == null ? new TimeSpan() : TimeSpan.Parse(value); } }

        public Boolean WantToUseFeature { get; set; }

        /// <summary>
        /// Names the single definition wanted; the response returns it as one string in
        /// SerializedDefinition.
        /// </summary>
        public UpdateInfo Update { get; set; }
    }

    [Serializable]
    public class GetDefinitionResponse
    {
        public String SerializedDefinition { get; set; }
    }

    #endregion

    #region SubscriptionOptions

    /// <summary>
    /// Has no members, yet still serializes as an empty element.
    /// </summary>
    [Serializable]
    public class GetSubscriptionOptionsRequest
    { }

    [Serializable]
    public class GetSubscriptionOptionsResponse
    {
        public List<Subscription> Subscriptions { get; set; }
    }

    [Serializable]
    public class GetPaymentOptionsRequest
    {
        public Int64 MachineId { get; set; }

        public Version2 TRVersion { get; set; }
    }

    [Serializable]
    public class GetPaymentOptionsResponse
    {
        public List<Subscription> Subscriptions { get; set; }

        public List<Reward> Rewards { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan NextFreeDownload { get; set; }
        /// <summary>
        /// Same mapping as the other TimeSpan pairs: zero goes out as null, and null or an absent
        /// element reads back as zero.
        /// </summary>
        public String NextFreeDownloadString { get { return NextFreeDownload == new TimeSpan() ? null : NextFreeDownload.ToString(); } set { NextFreeDownload = value == null ? new TimeSpan() : TimeSpan.Parse(value); } }
    }

    [Serializable]
    public class PostRewardRequest
    {
        public Int64 MachineId { get; set; }
        public Int64 RewardId { get; set; }
        public String PostInfo { get; set; }
    }

    [Serializable]
    public class PostRewardResponse
    {
        public Boolean Success { get; set; }
        public String FailureReason { get; set; }
    }

    [Serializable]
    public class PostPreOrderSubscriptionRequest
    {
        public Int64 MachineId { get; set; }
        public String PreOrderString { get; set; }
    }

    [Serializable]
    public class PostPreOrderSubscriptionResponse
    {
        public String ErrorMessage { get; set; }
        public Boolean CloseWindow { get; set; }
        public String SubscribeUrl { get; set; }
    }

    #endregion

    #region email

    [Serializable]
    public class EmailRequest
    {
        public String Subject { get; set; }
        public String Body { get; set; }

        public String From { get; set; }
        public String To { get; set; }

        public Boolean IsHtml { get; set; }

        public Int32 LastId { get; set; }

        public Boolean IsCrash { get; set; }
        public Boolean IsForced { get; set; }

        public Version2 TRVersion { get; set; }
    }

    #endregion

    [Serializable]
    public class SendMessage
    {
        public String Method { get; set; }
        public String Message { get; set; }
    }

    #region Register

    [Serializable]
    public class RegisterRequest
    {
        public Int64 MachineId { get; set; }
        public String Username { get; set; }
        public String Email { get; set; }
        public String Password { get; set; }
    }

    [Serializable]
    public class RegisterResponse
    {
        public RegisterResponses Response { get; set; }
    }

    #endregion

    #region LogIn

    [Serializable]
    public class LogInRequest
    {
        public Int64 MachineId { get; set; }

        public String UsernameOrEmail { get; set; }
        public String Password { get; set; }
        public Boolean KeepMeSignedIn { get; set; }
    }

    [Serializable]
    public class LogInResponse
    {
        public LogInResponses Response { get; set; }

        public Int64 UserId { get; set; }
        public String Username { get; set; }
    }

    #endregion

    #region ResetPassword

    [Serializable]
    public class ResetPasswordRequest
    {
        public String UsernameOrEmail { get; set; }
    }

    [Serializable]
    public class ResetPasswordResponse
    {
        public ResetPasswordResponses Response { get; set; }

        public Int64 UserId { get; set; }
    }

    #endregion

    #region ChangePassword

    [Serializable]
    public class ChangePasswordRequest
    {
        public Int64 UserId { get; set; }
        public String OldPassword { get; set; }
        public String NewPassword { get; set; }
    }

    [Serializable]
    public class ChangePasswordResponse
    {
        public ChangePasswordResponses Response { get; set; }
    }

    #endregion

    #region LogOff

    [Serializable]
    public class LogOffRequest
    {
        public Int64 MachineId { get; set; }
    }

    /// <summary>
    /// Has no members.
    /// </summary>
    [Serializable]
    public class LogOffResponse
    { }

    #endregion

    #region StartDefinitionManager

    [Serializable]
    public class StartDefinitionManagerRequest
    {
        public Int64 MachineId { get; set; }
    }

    [Serializable]
    public class StartDefinitionManagerResponse
    {
        /// <summary>
        /// Holds type names as strings rather than DefinitionTypes values.
        /// </summary>
        public List<String> DefinitionTypes { get; set; }

        public Boolean IsAdmin { get; set; }
    }

    #endregion

    #region GetInfoForType

    [Serializable]
    public class GetInfoForTypeRequest
    {
        public Int64 UserId { get; set; }
        public String TypeName { get; set; }
        public Boolean ShowAllUsers { get; set; }
        public Boolean ShowDeletedDeprecated { get; set; }
    }

    [Serializable]
    public class GetInfoForTypeResponse
    {
        public DefinitionEdit Definition { get; set; }
    }

    #endregion

    #region SubmitDefinition

    /// <summary>
    /// Inherits UserId, TypeName, ShowAllUsers and ShowDeletedDeprecated, so a submission carries
    /// the same selection as the info query plus the action and the row.
    /// </summary>
    [Serializable]
    public class SubmitDefinitionRequest : GetInfoForTypeRequest
    {
        public SubmitTypes SubmitType { get; set; }
        public DefinitionRow Row { get; set; }
    }

    #endregion
}
