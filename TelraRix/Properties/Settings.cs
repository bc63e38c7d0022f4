// The program's settings, as Visual Studio's settings designer writes them. The portable
// settings provider is attached at run time (AppActions.AttachSettingsProvider), so the class
// names no provider of its own.
using System.Configuration;
using System.Diagnostics;

namespace TelraRix.Properties
{
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// The one shared instance is built the first time the class is touched. Synchronized marks
        /// it so that reads and writes through the string indexer are serialized under a lock,
        /// which lets it be used from more than one thread. Synchronized hands back the same
        /// object, which is why the cast to Settings holds.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Every caller gets this same instance, so a value set in one place is seen everywhere at
        /// once. Values are fetched from the provider on the first access to a property and then
        /// kept in memory. Nothing is written back until Save is called. A provider attached after
        /// that first read does not replace values already loaded unless the settings are reloaded.
        /// </summary>
        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Each property is stored under its own name, and the indexer key must match that name
        /// exactly, case included, or the lookup throws. Renaming a property changes the stored
        /// key. A value saved under the old name is then no longer read, and the default comes
        /// back. The default "None" is plain text, so nothing at this layer rejects another
        /// spelling.
        /// </summary>
        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("None")]
        public string Action { get { return ((string)(this["Action"])); } set { this["Action"] = value; } }

        /// <summary>
        /// Each "Quick" member is a separate setting with its own stored value, so changing one
        /// never changes its partner. Every pair shown starts from the same default: Action,
        /// AddToTop, AutoActionManualPointLimit, DontStop, DownloadAll, OnceFormats, QueueRover and
        /// Resolution.
        /// </summary>
        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("None")]
        public string ActionQuick { get { return ((string)(this["ActionQuick"])); } set { this["ActionQuick"] = value; } }

        /// <summary>
        /// The cast unboxes the stored object, so the value must really be a bool. The text "False"
        /// or "True" is converted to bool by the settings layer before the getter sees it.
        /// </summary>
        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool AddToTop { get { return ((bool)(this["AddToTop"])); } set { this["AddToTop"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool AddToTopQuick { get { return ((bool)(this["AddToTopQuick"])); } set { this["AddToTopQuick"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string AlternativeToUrl { get { return ((string)(this["AlternativeToUrl"])); } set { this["AlternativeToUrl"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool AlwaysShowTray { get { return ((bool)(this["AlwaysShowTray"])); } set { this["AlwaysShowTray"] = value; } }

        /// <summary>
        /// Application-scoped settings get no setter, so code reads this value but cannot change it
        /// through the property. The same holds for every member here marked
        /// ApplicationScopedSetting.
        /// </summary>
        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string Anon { get { return ((string)(this["Anon"])); } }

        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string AnonIp { get { return ((string)(this["AnonIp"])); } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string Anonymouse { get { return ((string)(this["Anonymouse"])); } set { this["Anonymouse"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string AppIcon { get { return ((string)(this["AppIcon"])); } set { this["AppIcon"] = value; } }

        /// <summary>
        /// AppSize (default 1) and ButtonSize (default 32) are doubles, so they can hold fractional
        /// values.
        /// </summary>
        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("1")]
        public double AppSize { get { return ((double)(this["AppSize"])); } set { this["AppSize"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("10")]
        public int AutoActionManualPointLimit { get { return ((int)(this["AutoActionManualPointLimit"])); } set { this["AutoActionManualPointLimit"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("10")]
        public int AutoActionManualPointLimitQuick { get { return ((int)(this["AutoActionManualPointLimitQuick"])); } set { this["AutoActionManualPointLimitQuick"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool AutoGenerateAutoActionPointLimit { get { return ((bool)(this["AutoGenerateAutoActionPointLimit"])); } set { this["AutoGenerateAutoActionPointLimit"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool AutoOpenDownloadedTorrents { get { return ((bool)(this["AutoOpenDownloadedTorrents"])); } set { this["AutoOpenDownloadedTorrents"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool BanTorrentBidirectional { get { return ((bool)(this["BanTorrentBidirectional"])); } set { this["BanTorrentBidirectional"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string Browser { get { return ((string)(this["Browser"])); } set { this["Browser"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string BugReportUrl { get { return ((string)(this["BugReportUrl"])); } set { this["BugReportUrl"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("32")]
        public double ButtonSize { get { return ((double)(this["ButtonSize"])); } set { this["ButtonSize"] = value; } }

        /// <summary>
        /// This is an int, so only whole days can be stored. The default is 1, and zero or a
        /// negative number is not rejected here. The same holds for
        /// CheckForDefinitionUpdatesEveryXDays.
        /// </summary>
        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("1")]
        public int CheckForAppUpdatesEveryXDays { get { return ((int)(this["CheckForAppUpdatesEveryXDays"])); } set { this["CheckForAppUpdatesEveryXDays"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool CheckForAppUpdatesOnSchedule { get { return ((bool)(this["CheckForAppUpdatesOnSchedule"])); } set { this["CheckForAppUpdatesOnSchedule"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool CheckForBetaVersions { get { return ((bool)(this["CheckForBetaVersions"])); } set { this["CheckForBetaVersions"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool CheckForDefinitionUpdates { get { return ((bool)(this["CheckForDefinitionUpdates"])); } set { this["CheckForDefinitionUpdates"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("1")]
        public int CheckForDefinitionUpdatesEveryXDays { get { return ((int)(this["CheckForDefinitionUpdatesEveryXDays"])); } set { this["CheckForDefinitionUpdatesEveryXDays"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool CheckForDefinitionUpdatesOnSchedule { get { return ((bool)(this["CheckForDefinitionUpdatesOnSchedule"])); } set { this["CheckForDefinitionUpdatesOnSchedule"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool CheckForStableVersions { get { return ((bool)(this["CheckForStableVersions"])); } set { this["CheckForStableVersions"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string Chrome { get { return ((string)(this["Chrome"])); } set { this["Chrome"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool CloseToTray { get { return ((bool)(this["CloseToTray"])); } set { this["CloseToTray"] = value; } }

        /// <summary>
        /// Each color is held as text: '#' and eight hex digits, the alpha pair first, then red,
        /// green and blue. All six defaults begin with FF, so they are fully opaque. A malformed
        /// string is stored as given and only fails where it is parsed.
        /// </summary>
        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("#FF000000")]
        public string ColorCurrent { get { return ((string)(this["ColorCurrent"])); } set { this["ColorCurrent"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("#FF0000FF")]
        public string ColorFinished { get { return ((string)(this["ColorFinished"])); } set { this["ColorFinished"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("#FFFF8C00")]
        public string ColorLate { get { return ((string)(this["ColorLate"])); } set { this["ColorLate"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("#FF008000")]
        public string ColorNew { get { return ((string)(this["ColorNew"])); } set { this["ColorNew"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("#FFFF0000")]
        public string ColorVeryLate { get { return ((string)(this["ColorVeryLate"])); } set { this["ColorVeryLate"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("#FF808080")]
        public string ColorWaiting { get { return ((string)(this["ColorWaiting"])); } set { this["ColorWaiting"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool ConfirmOnDeleteRover { get { return ((bool)(this["ConfirmOnDeleteRover"])); } set { this["ConfirmOnDeleteRover"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool ConfirmOnDeleteRoverSearch { get { return ((bool)(this["ConfirmOnDeleteRoverSearch"])); } set { this["ConfirmOnDeleteRoverSearch"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool ConfirmOnExit { get { return ((bool)(this["ConfirmOnExit"])); } set { this["ConfirmOnExit"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool ConfirmOnUnfinishTorrent { get { return ((bool)(this["ConfirmOnUnfinishTorrent"])); } set { this["ConfirmOnUnfinishTorrent"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string ContactUrl { get { return ((string)(this["ContactUrl"])); } set { this["ContactUrl"] = value; } }

        /// <summary>
        /// The default 134217728 is 2^27. That is half of LowMemoryLimit (268435456, 2^28), which
        /// is a quarter of MaxMemoryUsage (1073741824, 2^30). Only the defaults keep the order
        /// Critical &lt; Low &lt; Max, and nothing here checks it when the values are changed in
        /// configuration.
        /// </summary>
        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("134217728")]
        public long CriticalMemoryLimit { get { return ((long)(this["CriticalMemoryLimit"])); } }

        /// <summary>
        /// The age defaults ascend: 3 for NewLessThanXHours, 24 here and 72 for LateLessThanXHours.
        /// Each is a separate int with its own stored value, so a change to one leaves the others
        /// as they were and can break that order.
        /// </summary>
        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("24")]
        public int CurrentLessThanXHours { get { return ((int)(this["CurrentLessThanXHours"])); } set { this["CurrentLessThanXHours"] = value; } }

        /// <summary>
        /// This is a double, so a fraction of an hour can be stored. See NewSearchEveryXHours for a
        /// worked value.
        /// </summary>
        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("1")]
        public double CurrentSearchEveryXHours { get { return ((double)(this["CurrentSearchEveryXHours"])); } set { this["CurrentSearchEveryXHours"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string CurrentVersion { get { return ((string)(this["CurrentVersion"])); } set { this["CurrentVersion"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string DailyFormats { get { return ((string)(this["DailyFormats"])); } set { this["DailyFormats"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string Definitions { get { return ((string)(this["Definitions"])); } set { this["Definitions"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string DonateUrl { get { return ((string)(this["DonateUrl"])); } set { this["DonateUrl"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool DontLoadLastTrfClosed { get { return ((bool)(this["DontLoadLastTrfClosed"])); } set { this["DontLoadLastTrfClosed"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool DontShowDontHavePeerBlockRunning { get { return ((bool)(this["DontShowDontHavePeerBlockRunning"])); } set { this["DontShowDontHavePeerBlockRunning"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool DontShowDontHaveTorrentClient { get { return ((bool)(this["DontShowDontHaveTorrentClient"])); } set { this["DontShowDontHaveTorrentClient"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool DontStop { get { return ((bool)(this["DontStop"])); } set { this["DontStop"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool DontStopQuick { get { return ((bool)(this["DontStopQuick"])); } set { this["DontStopQuick"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool DownloadAll { get { return ((bool)(this["DownloadAll"])); } set { this["DownloadAll"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool DownloadAllQuick { get { return ((bool)(this["DownloadAllQuick"])); } set { this["DownloadAllQuick"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string DownloadDirectory { get { return ((string)(this["DownloadDirectory"])); } set { this["DownloadDirectory"] = value; } }

        /// <summary>
        /// Both values are ints with defaults of 30 and 15, the same pair used by SearchTimeout and
        /// SearchTimeoutAddSeconds. The two pairs are stored separately.
        /// </summary>
        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("30")]
        public int DownloadTimeout { get { return ((int)(this["DownloadTimeout"])); } set { this["DownloadTimeout"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("15")]
        public int DownloadTimeoutAddSeconds { get { return ((int)(this["DownloadTimeoutAddSeconds"])); } set { this["DownloadTimeoutAddSeconds"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool ExpandAction { get { return ((bool)(this["ExpandAction"])); } set { this["ExpandAction"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool ExpandCategory { get { return ((bool)(this["ExpandCategory"])); } set { this["ExpandCategory"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool ExpandLeftBar { get { return ((bool)(this["ExpandLeftBar"])); } set { this["ExpandLeftBar"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool ExpandStatus { get { return ((bool)(this["ExpandStatus"])); } set { this["ExpandStatus"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool ExpandTiming { get { return ((bool)(this["ExpandTiming"])); } set { this["ExpandTiming"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string FacebookUrl { get { return ((string)(this["FacebookUrl"])); } set { this["FacebookUrl"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string FaqUrl { get { return ((string)(this["FaqUrl"])); } set { this["FaqUrl"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string FeatureRequestUrl { get { return ((string)(this["FeatureRequestUrl"])); } set { this["FeatureRequestUrl"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool FilterFileNames { get { return ((bool)(this["FilterFileNames"])); } set { this["FilterFileNames"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string FilterKeywords { get { return ((string)(this["FilterKeywords"])); } set { this["FilterKeywords"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool FilterPorn { get { return ((bool)(this["FilterPorn"])); } set { this["FilterPorn"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool FilterTitles { get { return ((bool)(this["FilterTitles"])); } set { this["FilterTitles"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("1")]
        public double FinishedSearchEveryXHours { get { return ((double)(this["FinishedSearchEveryXHours"])); } set { this["FinishedSearchEveryXHours"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string Firefox { get { return ((string)(this["Firefox"])); } set { this["Firefox"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string ForumsUrl { get { return ((string)(this["ForumsUrl"])); } set { this["ForumsUrl"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("1")]
        public int GetMoreResultsPagesPerClick { get { return ((int)(this["GetMoreResultsPagesPerClick"])); } set { this["GetMoreResultsPagesPerClick"] = value; } }

        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("google.com")]
        public string GoogleDomain { get { return ((string)(this["GoogleDomain"])); } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string GoogleSearchSetting { get { return ((string)(this["GoogleSearchSetting"])); } set { this["GoogleSearchSetting"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string HelpUrl { get { return ((string)(this["HelpUrl"])); } set { this["HelpUrl"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool HideBannedTorrents { get { return ((bool)(this["HideBannedTorrents"])); } set { this["HideBannedTorrents"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool HideFinishedTorrents { get { return ((bool)(this["HideFinishedTorrents"])); } set { this["HideFinishedTorrents"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool HidePeerlessTorrents { get { return ((bool)(this["HidePeerlessTorrents"])); } set { this["HidePeerlessTorrents"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool HideSeedlessTorrents { get { return ((bool)(this["HideSeedlessTorrents"])); } set { this["HideSeedlessTorrents"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool HighlightFiles { get { return ((bool)(this["HighlightFiles"])); } set { this["HighlightFiles"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool HighlightFilesWeighted { get { return ((bool)(this["HighlightFilesWeighted"])); } set { this["HighlightFilesWeighted"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool HighlightTorrents { get { return ((bool)(this["HighlightTorrents"])); } set { this["HighlightTorrents"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool HighlightTorrentsWeighted { get { return ((bool)(this["HighlightTorrentsWeighted"])); } set { this["HighlightTorrentsWeighted"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string HomePageUrl { get { return ((string)(this["HomePageUrl"])); } set { this["HomePageUrl"] = value; } }

        /// <summary>
        /// "Once" is plain text, not an enum. Any string can be stored, and only the code that
        /// reads it decides what each value means.
        /// </summary>
        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("Once")]
        public string HowOften { get { return ((string)(this["HowOften"])); } set { this["HowOften"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string IE { get { return ((string)(this["IE"])); } set { this["IE"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string IgnoreUpdateVersion { get { return ((string)(this["IgnoreUpdateVersion"])); } set { this["IgnoreUpdateVersion"] = value; } }

        /// <summary>
        /// This and the other IsVisible flags default to True, so those parts start out shown on a
        /// store with no saved entry.
        /// </summary>
        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("True")]
        public bool IsVisibleLeftSidebar { get { return ((bool)(this["IsVisibleLeftSidebar"])); } set { this["IsVisibleLeftSidebar"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("True")]
        public bool IsVisiblePluginsToolbar { get { return ((bool)(this["IsVisiblePluginsToolbar"])); } set { this["IsVisiblePluginsToolbar"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("True")]
        public bool IsVisibleStatusBar { get { return ((bool)(this["IsVisibleStatusBar"])); } set { this["IsVisibleStatusBar"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("True")]
        public bool IsVisibleToolsToolbar { get { return ((bool)(this["IsVisibleToolsToolbar"])); } set { this["IsVisibleToolsToolbar"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string Label { get { return ((string)(this["Label"])); } set { this["Label"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string LastSave { get { return ((string)(this["LastSave"])); } set { this["LastSave"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string LastTrfActivated { get { return ((string)(this["LastTrfActivated"])); } set { this["LastTrfActivated"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string LastTrfClosed { get { return ((string)(this["LastTrfClosed"])); } set { this["LastTrfClosed"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("72")]
        public int LateLessThanXHours { get { return ((int)(this["LateLessThanXHours"])); } set { this["LateLessThanXHours"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("6")]
        public double LateSearchEveryXHours { get { return ((double)(this["LateSearchEveryXHours"])); } set { this["LateSearchEveryXHours"] = value; } }

        /// <summary>
        /// The lower-case first letter is part of the stored key, as it is for rightMainTopHeight.
        /// Changing the case of the property name changes the key, so a saved width would no longer
        /// be found.
        /// </summary>
        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("200")]
        public double leftBarWidth { get { return ((double)(this["leftBarWidth"])); } set { this["leftBarWidth"] = value; } }

        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("268435456")]
        public long LowMemoryLimit { get { return ((long)(this["LowMemoryLimit"])); } }

        /// <summary>
        /// The text "NaN" converts to double.NaN, and every lvR and lvT number defaults to it. NaN
        /// is unequal to every value, itself included. A test written as value == double.NaN is
        /// therefore always false, and double.IsNaN is the check that works.
        /// </summary>
        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvRAction { get { return ((double)(this["lvRAction"])); } set { this["lvRAction"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvRActionLimit { get { return ((double)(this["lvRActionLimit"])); } set { this["lvRActionLimit"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvRAdded { get { return ((double)(this["lvRAdded"])); } set { this["lvRAdded"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvRCalcLimit { get { return ((double)(this["lvRCalcLimit"])); } set { this["lvRCalcLimit"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvRCategory { get { return ((double)(this["lvRCategory"])); } set { this["lvRCategory"] = value; } }

        /// <summary>
        /// The column-order, hidden-column and sort settings are plain strings that default to
        /// empty. Any structure inside them is up to the code that reads and writes them.
        /// </summary>
        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string lvRColumnOrder { get { return ((string)(this["lvRColumnOrder"])); } set { this["lvRColumnOrder"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvRFinished { get { return ((double)(this["lvRFinished"])); } set { this["lvRFinished"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvRFormats { get { return ((double)(this["lvRFormats"])); } set { this["lvRFormats"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string lvRHiddenColumns { get { return ((string)(this["lvRHiddenColumns"])); } set { this["lvRHiddenColumns"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvRHowOften { get { return ((double)(this["lvRHowOften"])); } set { this["lvRHowOften"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvRLastRan { get { return ((double)(this["lvRLastRan"])); } set { this["lvRLastRan"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvRNextRun { get { return ((double)(this["lvRNextRun"])); } set { this["lvRNextRun"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvRRank { get { return ((double)(this["lvRRank"])); } set { this["lvRRank"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvRReady { get { return ((double)(this["lvRReady"])); } set { this["lvRReady"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvRResolution { get { return ((double)(this["lvRResolution"])); } set { this["lvRResolution"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvRSearch { get { return ((double)(this["lvRSearch"])); } set { this["lvRSearch"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvRSites { get { return ((double)(this["lvRSites"])); } set { this["lvRSites"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string lvRSorts { get { return ((string)(this["lvRSorts"])); } set { this["lvRSorts"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvRStatus { get { return ((double)(this["lvRStatus"])); } set { this["lvRStatus"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvTAge { get { return ((double)(this["lvTAge"])); } set { this["lvTAge"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvTCategory { get { return ((double)(this["lvTCategory"])); } set { this["lvTCategory"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string lvTColumnOrder { get { return ((string)(this["lvTColumnOrder"])); } set { this["lvTColumnOrder"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvTComments { get { return ((double)(this["lvTComments"])); } set { this["lvTComments"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvTFiles { get { return ((double)(this["lvTFiles"])); } set { this["lvTFiles"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvTFinished { get { return ((double)(this["lvTFinished"])); } set { this["lvTFinished"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvTFormat { get { return ((double)(this["lvTFormat"])); } set { this["lvTFormat"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string lvTHiddenColumns { get { return ((string)(this["lvTHiddenColumns"])); } set { this["lvTHiddenColumns"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvTIsBest { get { return ((double)(this["lvTIsBest"])); } set { this["lvTIsBest"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvTLeechers { get { return ((double)(this["lvTLeechers"])); } set { this["lvTLeechers"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvTPoints { get { return ((double)(this["lvTPoints"])); } set { this["lvTPoints"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvTRank { get { return ((double)(this["lvTRank"])); } set { this["lvTRank"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvTRating { get { return ((double)(this["lvTRating"])); } set { this["lvTRating"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvTSeeders { get { return ((double)(this["lvTSeeders"])); } set { this["lvTSeeders"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvTSite { get { return ((double)(this["lvTSite"])); } set { this["lvTSite"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvTSize { get { return ((double)(this["lvTSize"])); } set { this["lvTSize"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvTSLRatio { get { return ((double)(this["lvTSLRatio"])); } set { this["lvTSLRatio"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string lvTSorts { get { return ((string)(this["lvTSorts"])); } set { this["lvTSorts"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvTTitle { get { return ((double)(this["lvTTitle"])); } set { this["lvTTitle"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvTUploaded { get { return ((double)(this["lvTUploaded"])); } set { this["lvTUploaded"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("NaN")]
        public double lvTVerified { get { return ((double)(this["lvTVerified"])); } set { this["lvTVerified"] = value; } }

        /// <summary>
        /// MainHeight and MainWidth are doubles with defaults of 768 and 1024.
        /// </summary>
        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("768")]
        public double MainHeight { get { return ((double)(this["MainHeight"])); } set { this["MainHeight"] = value; } }

        /// <summary>
        /// MainLeft and MainTop both default to -1. On a desktop with more than one monitor, window
        /// coordinates can be negative, so -1 is also a position a window can really occupy.
        /// </summary>
        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("-1")]
        public double MainLeft { get { return ((double)(this["MainLeft"])); } set { this["MainLeft"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("-1")]
        public double MainTop { get { return ((double)(this["MainTop"])); } set { this["MainTop"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("1024")]
        public double MainWidth { get { return ((double)(this["MainWidth"])); } set { this["MainWidth"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool MatchAllFilters { get { return ((bool)(this["MatchAllFilters"])); } set { this["MatchAllFilters"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool Maximized { get { return ((bool)(this["Maximized"])); } set { this["Maximized"] = value; } }

        /// <summary>
        /// The default 1073741824 is 2^30, four times LowMemoryLimit. As a long it can hold
        /// configured values above int.MaxValue.
        /// </summary>
        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("1073741824")]
        public long MaxMemoryUsage { get { return ((long)(this["MaxMemoryUsage"])); } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool MinimizeToTray { get { return ((bool)(this["MinimizeToTray"])); } set { this["MinimizeToTray"] = value; } }

        /// <summary>
        /// The default of 5 is below the default of 10 for AutoActionManualPointLimit. Nothing here
        /// keeps either value above or below the other.
        /// </summary>
        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("5")]
        public int MinManualActionLimit { get { return ((int)(this["MinManualActionLimit"])); } set { this["MinManualActionLimit"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool MultiSelectFiltersWOModifiers { get { return ((bool)(this["MultiSelectFiltersWOModifiers"])); } set { this["MultiSelectFiltersWOModifiers"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("3")]
        public int NewLessThanXHours { get { return ((int)(this["NewLessThanXHours"])); } set { this["NewLessThanXHours"] = value; } }

        /// <summary>
        /// 0.25 hours is 15 minutes. Default strings are converted with the invariant culture, so
        /// "0.25" reads the same on any locale, whatever its decimal separator. The interval
        /// defaults are 0.25 here, 1 for current, 6 for late, 12 for very late and 1 for finished.
        /// Nothing here keeps them positive or in any order.
        /// </summary>
        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("0.25")]
        public double NewSearchEveryXHours { get { return ((double)(this["NewSearchEveryXHours"])); } set { this["NewSearchEveryXHours"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string OnceFormats { get { return ((string)(this["OnceFormats"])); } set { this["OnceFormats"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string OnceFormatsQuick { get { return ((string)(this["OnceFormatsQuick"])); } set { this["OnceFormatsQuick"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string OpenTrfs { get { return ((string)(this["OpenTrfs"])); } set { this["OpenTrfs"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string Opera { get { return ((string)(this["Opera"])); } set { this["Opera"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("3")]
        public int PassLimit { get { return ((int)(this["PassLimit"])); } set { this["PassLimit"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool PrivateMode { get { return ((bool)(this["PrivateMode"])); } set { this["PrivateMode"] = value; } }

        /// <summary>
        /// "Never" is plain text, like Action and HowOften, so the settings layer accepts any
        /// spelling.
        /// </summary>
        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("Never")]
        public string Proxy { get { return ((string)(this["Proxy"])); } set { this["Proxy"] = value; } }

        /// <summary>
        /// The default is 0. As an application-scoped long it has no setter here.
        /// </summary>
        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("0")]
        public long ProxySeriesId { get { return ((long)(this["ProxySeriesId"])); } }

        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string ProxySite { get { return ((string)(this["ProxySite"])); } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string PurchaseUrl { get { return ((string)(this["PurchaseUrl"])); } set { this["PurchaseUrl"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool QueueRover { get { return ((bool)(this["QueueRover"])); } set { this["QueueRover"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool QueueRoverQuick { get { return ((bool)(this["QueueRoverQuick"])); } set { this["QueueRoverQuick"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string QuickSearchLabel { get { return ((string)(this["QuickSearchLabel"])); } set { this["QuickSearchLabel"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string QuickStartUrl { get { return ((string)(this["QuickStartUrl"])); } set { this["QuickStartUrl"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string RecentFiles { get { return ((string)(this["RecentFiles"])); } set { this["RecentFiles"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string RecoveryPurchaseUrl { get { return ((string)(this["RecoveryPurchaseUrl"])); } set { this["RecoveryPurchaseUrl"] = value; } }

        /// <summary>
        /// This int defaults to 1 and is stored separately from the two
        /// RemoveTorrentsLessThanXPoints flags.
        /// </summary>
        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("1")]
        public int RemoveTorrentsLessThanX { get { return ((int)(this["RemoveTorrentsLessThanX"])); } set { this["RemoveTorrentsLessThanX"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool RemoveTorrentsLessThanXPoints { get { return ((bool)(this["RemoveTorrentsLessThanXPoints"])); } set { this["RemoveTorrentsLessThanXPoints"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool RemoveTorrentsLessThanXPointsUnlessNoneLeft { get { return ((bool)(this["RemoveTorrentsLessThanXPointsUnlessNoneLeft"])); } set { this["RemoveTorrentsLessThanXPointsUnlessNoneLeft"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string Resolution { get { return ((string)(this["Resolution"])); } set { this["Resolution"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string ResolutionQuick { get { return ((string)(this["ResolutionQuick"])); } set { this["ResolutionQuick"] = value; } }

        /// <summary>
        /// The default is 0, while leftBarWidth starts at 200.
        /// </summary>
        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("0")]
        public double rightMainTopHeight { get { return ((double)(this["rightMainTopHeight"])); } set { this["rightMainTopHeight"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string Safari { get { return ((string)(this["Safari"])); } set { this["Safari"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool SaveOnClose { get { return ((bool)(this["SaveOnClose"])); } set { this["SaveOnClose"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool SaveOnRover { get { return ((bool)(this["SaveOnRover"])); } set { this["SaveOnRover"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool SaveOnSearch { get { return ((bool)(this["SaveOnSearch"])); } set { this["SaveOnSearch"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool SaveOnTorrent { get { return ((bool)(this["SaveOnTorrent"])); } set { this["SaveOnTorrent"] = value; } }

        /// <summary>
        /// This is stored separately from DownloadTimeout, although the defaults match, so changing
        /// one leaves the other as it was.
        /// </summary>
        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("30")]
        public int SearchTimeout { get { return ((int)(this["SearchTimeout"])); } set { this["SearchTimeout"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("15")]
        public int SearchTimeoutAddSeconds { get { return ((int)(this["SearchTimeoutAddSeconds"])); } set { this["SearchTimeoutAddSeconds"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string SelectedSites { get { return ((string)(this["SelectedSites"])); } set { this["SelectedSites"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string SelectedSitesAdvanced { get { return ((string)(this["SelectedSitesAdvanced"])); } set { this["SelectedSitesAdvanced"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string SelectedTab { get { return ((string)(this["SelectedTab"])); } set { this["SelectedTab"] = value; } }

        /// <summary>
        /// This is an application-scoped int with a default of 60. It can be changed only through
        /// the application's configuration, not through this property.
        /// </summary>
        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("60")]
        public int ServiceChannelTimeout { get { return ((int)(this["ServiceChannelTimeout"])); } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool ShowBalloonNotifications { get { return ((bool)(this["ShowBalloonNotifications"])); } set { this["ShowBalloonNotifications"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool ShowFrequentTRFsInJumpList { get { return ((bool)(this["ShowFrequentTRFsInJumpList"])); } set { this["ShowFrequentTRFsInJumpList"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("True")]
        public bool ShowGettingPrepared { get { return ((bool)(this["ShowGettingPrepared"])); } set { this["ShowGettingPrepared"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool ShowQuickLinkInJumpList { get { return ((bool)(this["ShowQuickLinkInJumpList"])); } set { this["ShowQuickLinkInJumpList"] = value; } }

        /// <summary>
        /// This defaults to True, as ShowGettingPrepared does, unlike the other Show flags.
        /// </summary>
        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("True")]
        public bool ShowQuickStart { get { return ((bool)(this["ShowQuickStart"])); } set { this["ShowQuickStart"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool ShowRecentTRFsInJumpList { get { return ((bool)(this["ShowRecentTRFsInJumpList"])); } set { this["ShowRecentTRFsInJumpList"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool ShowRoversFileInTitle { get { return ((bool)(this["ShowRoversFileInTitle"])); } set { this["ShowRoversFileInTitle"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool ShowRoversFileInTooltip { get { return ((bool)(this["ShowRoversFileInTooltip"])); } set { this["ShowRoversFileInTooltip"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool ShowSearchInTitle { get { return ((bool)(this["ShowSearchInTitle"])); } set { this["ShowSearchInTitle"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool ShowSearchInTooltip { get { return ((bool)(this["ShowSearchInTooltip"])); } set { this["ShowSearchInTooltip"] = value; } }

        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool ShowWeeklyTorrentsListOfEpisodes { get { return ((bool)(this["ShowWeeklyTorrentsListOfEpisodes"])); } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool SingleClickTrayToOpen { get { return ((bool)(this["SingleClickTrayToOpen"])); } set { this["SingleClickTrayToOpen"] = value; } }

        /// <summary>
        /// This is an application-scoped int with a default of 2, read-only through this class.
        /// </summary>
        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("2")]
        public int StatusEventLevel { get { return ((int)(this["StatusEventLevel"])); } }

        /// <summary>
        /// The default is text that names a type. It is stored and returned as a string, with
        /// nothing at this layer checking that the type exists.
        /// </summary>
        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("SVC.IServices")]
        public string SvcContract { get { return ((string)(this["SvcContract"])); } set { this["SvcContract"] = value; } }

        /// <summary>
        /// The primary and secondary endpoints have the same default, so they point to the same
        /// place until one of them is changed.
        /// </summary>
        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("http://127.0.0.1/Services.svc")]
        public string SvcEndpointAddressPrimary { get { return ((string)(this["SvcEndpointAddressPrimary"])); } set { this["SvcEndpointAddressPrimary"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("http://127.0.0.1/Services.svc")]
        public string SvcEndpointAddressSecondary { get { return ((string)(this["SvcEndpointAddressSecondary"])); } set { this["SvcEndpointAddressSecondary"] = value; } }

        /// <summary>
        /// The Svc size and depth limits are plain ints with defaults of 16384, 4096, 8192 and 32.
        /// Nothing here rejects zero or negative values.
        /// </summary>
        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("16384")]
        public int SvcMaxArrayLength { get { return ((int)(this["SvcMaxArrayLength"])); } set { this["SvcMaxArrayLength"] = value; } }

        /// <summary>
        /// The default 524288 is eight times the 65536 default of SvcMaxBufferSize.
        /// </summary>
        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("524288")]
        public int SvcMaxBufferPoolSize { get { return ((int)(this["SvcMaxBufferPoolSize"])); } set { this["SvcMaxBufferPoolSize"] = value; } }

        /// <summary>
        /// SvcMaxBufferSize and SvcMaxReceivedMessageSize both default to 65536 (2^16), so by
        /// default neither limit is smaller than the other. Each is stored separately and can drift
        /// apart from the other.
        /// </summary>
        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("65536")]
        public int SvcMaxBufferSize { get { return ((int)(this["SvcMaxBufferSize"])); } set { this["SvcMaxBufferSize"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("4096")]
        public int SvcMaxBytesPerRead { get { return ((int)(this["SvcMaxBytesPerRead"])); } set { this["SvcMaxBytesPerRead"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("32")]
        public int SvcMaxDepth { get { return ((int)(this["SvcMaxDepth"])); } set { this["SvcMaxDepth"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("65536")]
        public int SvcMaxReceivedMessageSize { get { return ((int)(this["SvcMaxReceivedMessageSize"])); } set { this["SvcMaxReceivedMessageSize"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("8192")]
        public int SvcMaxStringContentLength { get { return ((int)(this["SvcMaxStringContentLength"])); } set { this["SvcMaxStringContentLength"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string TelraRix101Url { get { return ((string)(this["TelraRix101Url"])); } set { this["TelraRix101Url"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string TelraRixOpen { get { return ((string)(this["TelraRixOpen"])); } set { this["TelraRixOpen"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string TorrentDoubleClickAction { get { return ((string)(this["TorrentDoubleClickAction"])); } set { this["TorrentDoubleClickAction"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string TrfToActivate { get { return ((string)(this["TrfToActivate"])); } set { this["TrfToActivate"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string TwitterUrl { get { return ((string)(this["TwitterUrl"])); } set { this["TwitterUrl"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string UpdateBeta { get { return ((string)(this["UpdateBeta"])); } set { this["UpdateBeta"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string UpdateStable { get { return ((string)(this["UpdateStable"])); } set { this["UpdateStable"] = value; } }

        /// <summary>
        /// This flag defaults to True, unlike most flags here. Any store that has no saved entry
        /// for it reads True.
        /// </summary>
        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("True")]
        public bool UpgradeRequired { get { return ((bool)(this["UpgradeRequired"])); } set { this["UpgradeRequired"] = value; } }

        /// <summary>
        /// UseAnonymouseIP, UseProxyIp and UseSearchEngineIP are all application-scoped and default
        /// to False. They cannot be switched through these properties at run time.
        /// </summary>
        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool UseAnonymouseIP { get { return ((bool)(this["UseAnonymouseIP"])); } }

        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool UseProxyIp { get { return ((bool)(this["UseProxyIp"])); } }

        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool UseSearchEngineIP { get { return ((bool)(this["UseSearchEngineIP"])); } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string VersionHistoryUrl { get { return ((string)(this["VersionHistoryUrl"])); } set { this["VersionHistoryUrl"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("12")]
        public double VeryLateSearchEveryXHours { get { return ((double)(this["VeryLateSearchEveryXHours"])); } set { this["VeryLateSearchEveryXHours"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string WeeklyFormats { get { return ((string)(this["WeeklyFormats"])); } set { this["WeeklyFormats"] = value; } }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string YoutubeUrl { get { return ((string)(this["YoutubeUrl"])); } set { this["YoutubeUrl"] = value; } }
    }
}
