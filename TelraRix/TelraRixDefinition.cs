/*
 * Declares the callback delegates and enumerations shared across the TelraRix namespace. Most
 * delegates hand back their result together with an Exception argument, while MessageCallback and
 * PostGetTorrentPoints carry no Exception. Every enum uses implicit numbering from zero in
 * declaration order, so its first member is also the type's default value.
 */
namespace TelraRix
{
    using System;
    using System.Collections.Generic;

    public delegate void CheckForDefinitionUpdatesCallback(bool canUpdate, List<TelraRix.Definition.UpdateInfo> results, Exception Ex);
    public delegate void ConnectCallback(bool canUseFeature, string downloadUrl, Exception Ex);

    /// <summary>
    /// Members are numbered 0 (Debug) to 4 (Error) in order of increasing severity, so inserting or
    /// reordering members changes the stored numbers and any ordering comparison between levels.
    /// </summary>
    public enum EventLevels
    {
        Debug,
        Log,
        Information,
        Warning,
        Error
    }

    public enum EventTypes
    {
        None,
        Status,
        Message,
        ModalMessage
    }

    public delegate void GetAppVersionHistoryCallback(string VersionHistory, Exception Ex);
    public delegate void GetDefinitionCallback(Exception Ex);
    public delegate void GetSubscriptionOptionsCallback(System.Collections.ObjectModel.ObservableCollection<TelraRix.Definition.Subscription> options, Exception Ex);
    public delegate void GetTorrentDataCallBack(List<TorrentData> Torrents, SearchEngineInfo SiteInfo, Exception Ex);
    public delegate void GetTorrentFilesCallBack(System.Collections.ObjectModel.ObservableCollection<FileData> TorrentColl, Exception Ex);
    /// <summary>
    /// Once is 0, so a HowOftens that was never assigned reads as Once.
    /// </summary>
    public enum HowOftens
    {
        Once,
        Daily,
        Weekly
    }
    public enum LocationTypes
    {
        Unknown,
        LetteredDrive,
        UncPath,
        Other
    }
    public enum LogTypes
    {
        NONE,
        add,
        edit,
        update,
        getMore,
        delete,
        getDetails,
        download,
        serverEvent,
        UiEvent,
        Other
    }
    public delegate void MessageCallback(MessageResult result, bool DontShowChecked);
    /// <summary>
    /// Unknown is 0, so a MessageResult that was never assigned reads as Unknown rather than Ok.
    /// </summary>
    public enum MessageResult
    {
        Unknown,
        Ok,
        Cancel,
        Yes,
        No,
        Link
    }
    public delegate void OpenTrfFileDelegate(List<RoverData> Rovers, Exception Ex);
    public enum PaymentSites
    {
        PayPal,
        WePay
    }
    public delegate void PostGetSource(string Source, Exception Ex);
    public delegate void PostGetTorrentPoints(List<GetTorrentPointStruct> TorrentAndPoints);
    public enum PurchaseReason
    {
        AdvancedSearch,
        Automation,
        Details,
        DetailsLink,
        DownloadLimit,
        RoversPerFile,
        Manual
    }
    public delegate void QuickDelegate(Exception Ex);
    public delegate void SendEmailCallback(bool success, Exception Ex);
    public delegate void SendMessageCallback(string serializedObject, Exception Ex);
    public enum Statuses
    {
        Stopped,
        Started
    }
    public enum ThreadPoolTypes
    {
        SameThread,
        WorkerThread,
        SearchThread
    }
    /// <summary>
    /// Unknown is 0, so a TorrentStates value that was never set reads as Unknown.
    /// </summary>
    public enum TorrentStates
    {
        Unknown,
        Normal,
        Finished,
        Banned
    }
    public enum Timings
    {
        Finished,
        Waiting,
        New,
        Current,
        Late,
        VeryLate
    }
    public enum Browsers
    {
        Chrome,
        Firefox,
        Safari,
        Opera,
        IE,
        SystemDefault
    }
    /// <summary>
    /// None is the last member (3), so default(Actions) is Download, not None, and an unassigned
    /// Actions field means Download.
    /// </summary>
    public enum Actions
    {
        Download,
        Alert,
        Mark,
        None
    }
    /// <summary>
    /// Likewise default(AlertTypes) is Tray (0), not None.
    /// </summary>
    public enum AlertTypes
    {
        Tray,
        Popup,
        None
    }


}
