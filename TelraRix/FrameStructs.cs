/*
 * Bundles the arguments of one operation into a single value, such as a ping, connect,
 * version-history query, definition check or fetch, e-mail or message send, source fetch, file
 * open, error send, save or search. Most of these structs carry an int Pass counter and a typed
 * delegate as Callback. Each member is a private field behind a get/set property with no checks,
 * so a default instance holds 0, false, null or the enum's zero value until a caller sets it.
 * Because these are structs, assigning one or passing it by value copies every field. Lists,
 * arrays and class instances inside are then shared between the copies, while ints, bools and
 * enums are not.
 */
using System;
using System.Collections.Generic;
using TelraRix.Definition;

namespace TelraRix
{
    /// <summary>
    /// A single-field struct. In default(PingVars), Pass is 0.
    /// </summary>
    public struct PingVars
    {
        private int _pass;
        public int Pass { get { return _pass; } set { _pass = value; } }
    }
    /// <summary>
    /// Two property names differ from their fields: IsStartup reads and writes _fromstartup, and
    /// DirectAppUpdateCheck reads and writes _direct.
    /// </summary>
    public struct ConnectVars
    {
        private bool _fromstartup;
        private bool _logoff;
        private int _pass;
        private bool _direct;
        private ConnectTypes _type;
        private string _method;
        /// <summary>
        /// In a default instance, Torrent and Callback are null, and Method is a null string.
        /// Reading them returns null unless a caller has set them.
        /// </summary>
        private TorrentData _torrent;
        private ConnectCallback _callBack;

        public bool IsStartup { get { return _fromstartup; } set { _fromstartup = value; } }
        public bool LogOff { get { return _logoff; } set { _logoff = value; } }
        public int Pass { get { return _pass; } set { _pass = value; } }
        public bool DirectAppUpdateCheck { get { return _direct; } set { _direct = value; } }
        public ConnectTypes ConnectType { get { return _type; } set { _type = value; } }
        public string Method { get { return _method; } set { _method = value; } }
        public TorrentData Torrent { get { return _torrent; } set { _torrent = value; } }
        public ConnectCallback Callback { get { return _callBack; } set { _callBack = value; } }
    }
    /// <summary>
    /// Type defaults to the zero value of VersionHistoryTypes when the struct is created with
    /// default or new.
    /// </summary>
    public struct GetAppVersionHistoryVars
    {
        private int _pass;
        private VersionHistoryTypes _type;
        private GetAppVersionHistoryCallback _callback;
        public int Pass { get { return _pass; } set { _pass = value; } }
        public VersionHistoryTypes Type { get { return _type; } set { _type = value; } }
        public GetAppVersionHistoryCallback Callback { get { return _callback; } set { _callback = value; } }
    }
    public struct CheckForDefinitionUpdatesVars
    {
        private int _pass;
        private CheckForDefinitionUpdatesCallback _callBack;
        /// <summary>
        /// Copies of this struct refer to the same List. Adding an item through one copy shows in
        /// the other, but assigning a new list to Updates on one copy leaves the other unchanged.
        /// </summary>
        private List<UpdateInfo> _updates;

        public int Pass { get { return _pass; } set { _pass = value; } }
        public CheckForDefinitionUpdatesCallback Callback { get { return _callBack; } set { _callBack = value; } }
        public List<UpdateInfo> Updates { get { return _updates; } set { _updates = value; } }
    }
    /// <summary>
    /// Update, Pass and Callback are independent. Nothing here ties Callback to Update or requires
    /// either to be set.
    /// </summary>
    public struct GetDefinitionVars
    {
        private UpdateInfo _update;
        private int _pass;
        private GetDefinitionCallback _callBack;

        public UpdateInfo Update { get { return _update; } set { _update = value; } }
        public int Pass { get { return _pass; } set { _pass = value; } }
        public GetDefinitionCallback Callback { get { return _callBack; } set { _callBack = value; } }
    }
    public struct GetSubscriptionOptionsVars
    {
        private int _pass;
        private GetSubscriptionOptionsCallback _callBack;

        public int Pass { get { return _pass; } set { _pass = value; } }
        public GetSubscriptionOptionsCallback Callback { get { return _callBack; } set { _callBack = value; } }
    }
    /// <summary>
    /// EmailInfo is backed by _email. Whether it is shared between copies depends on EmailRequest
    /// being a class or a struct.
    /// </summary>
    public struct SendEmailVars
    {
        private EmailRequest _email;
        private int _pass;
        private SendEmailCallback _callBack;

        public EmailRequest EmailInfo { get { return _email; } set { _email = value; } }
        public int Pass { get { return _pass; } set { _pass = value; } }
        public SendEmailCallback Callback { get { return _callBack; } set { _callBack = value; } }
    }
    /// <summary>
    /// Method and Message are separate plain strings, both null by default.
    /// </summary>
    public struct SendMessageVars
    {
        private int _pass;
        private SendMessageCallback _callBack;
        private string _method;
        private string _message;

        public int Pass { get { return _pass; } set { _pass = value; } }
        public SendMessageCallback Callback { get { return _callBack; } set { _callBack = value; } }
        public string Method { get { return _method; } set { _method = value; } }
        public string Message { get { return _message; } set { _message = value; } }
    }

    /// <summary>
    /// The Torrent property reads and writes _torrents, which holds a single TorrentData rather
    /// than a collection. Points starts at 0.
    /// </summary>
    public struct GetTorrentPointStruct
    {
        private TorrentData _torrents;
        private int _points;

        public TorrentData Torrent { get { return _torrents; } set { _torrents = value; } }
        public int Points { get { return _points; } set { _points = value; } }
    }
    /// <summary>
    /// Copying shows the value semantics. For var a = new GetSourceStruct { Pass = 1 }; var b = a;
    /// b.Pass = 2;, a.Pass stays 1. After b.MultiPass = true, a.MultiPass is still false.
    /// </summary>
    public struct GetSourceStruct
    {
        private string _address;
        private ProxySite _proxy;
        private SearchSite _site;
        private bool _multiPass;
        private int _pass;
        private ThreadPoolTypes _threadPoolType;
        private PostGetSource _callback;

        public string Address { get { return _address; } set { _address = value; } }
        public ProxySite Proxy  { get { return _proxy; } set { _proxy = value; } }
        public SearchSite Site { get { return _site; } set { _site = value; } }
        public bool MultiPass { get { return _multiPass; } set { _multiPass = value; } }
        public int Pass { get { return _pass; } set { _pass = value; } }
        /// <summary>
        /// ThreadPoolType stores a ThreadPoolTypes enum value as given. Nothing in this struct
        /// checks it against Callback or Pass.
        /// </summary>
        public ThreadPoolTypes ThreadPoolType { get { return _threadPoolType; } set { _threadPoolType = value; } }
        public PostGetSource Callback { get { return _callback; } set { _callback = value; } }
    }
    /// <summary>
    /// FileNames exposes _filePaths. The array is shared between copies, so changing an element
    /// through one copy changes it for all of them. StartRank defaults to 0.
    /// </summary>
    public struct OpenTrfStruct
    {
        private string[] _filePaths;
        private int _startRank;
        private OpenTrfFileDelegate _callback;

        public string[] FileNames { get { return _filePaths; } set { _filePaths = value; } }
        public int StartRank { get { return _startRank; } set { _startRank = value; } }
        public OpenTrfFileDelegate Callback { get { return _callback; } set { _callback = value; } }
    }
    /// <summary>
    /// Pairs a torrent with a DirectUserAction flag that defaults to false.
    /// </summary>
    public struct DownloadTorrentStruct
    {
        private TorrentData _torrent;
        private bool _direct;

        public TorrentData Torrent { get { return _torrent; } set { _torrent = value; } }
        public bool DirectUserAction { get { return _direct; } set { _direct = value; } }
    }
    /// <summary>
    /// FilePath and URL are independent strings. Either, both or neither may be set.
    /// </summary>
    public struct OpenTorrentFileStruct
    {
        private TorrentData _torrent;
        private string _filePath;
        private string _url;

        public TorrentData Torrent { get { return _torrent; } set { _torrent = value; } }
        public string FilePath { get { return _filePath; } set { _filePath = value; } }
        public string URL { get { return _url; } set { _url = value; } }
    }
    /// <summary>
    /// SendUserSettingsFile reads and writes _sendUsrSett. Crash, Forced and SendUserSettingsFile
    /// all default to false.
    /// </summary>
    public struct SendErrorStruct
    {
        private Event _event;
        private bool _crash;
        private bool _forced;
        private bool _sendUsrSett;

        public Event Event { get { return _event; } set { _event = value; } }
        public bool Crash { get { return _crash; } set { _crash = value; } }
        public bool Forced { get { return _forced; } set { _forced = value; } }
        public bool SendUserSettingsFile { get { return _sendUsrSett; } set { _sendUsrSett = value; } }
    }

    /// <summary>
    /// Carries six values. Torrents is a shared List reference, while GetMore, DirectUserAction and
    /// LastQueryBack are copied bools that start false.
    /// </summary>
    public struct PostGetTorrentsStruct
    {
        private List<TorrentData> _torrents;
        private SearchEngineInfo _sei;
        private RoverSearch _search;
        private bool _getMore;
        private bool _direct;
        private bool _lastQueryBack;

        public List<TorrentData> Torrents { get { return _torrents; } set { _torrents = value; } }
        public SearchEngineInfo Sei { get { return _sei; } set { _sei = value; } }
        public RoverSearch Search { get { return _search; } set { _search = value; } }
        public bool GetMore { get { return _getMore; } set { _getMore = value; } }
        public bool DirectUserAction { get { return _direct; } set { _direct = value; } }
        public bool LastQueryBack { get { return _lastQueryBack; } set { _lastQueryBack = value; } }
    }
    /// <summary>
    /// DirectUserAction reads and writes _saveTo. Callback is a parameterless System.Action, null
    /// unless set.
    /// </summary>
    public struct SerializeStruct
    {
        private List<RoverData> _rovers;
        private string _filePath;
        private bool _saveTo;
        private bool _savingCurrentTrf;
        private Action _callback;

        public List<RoverData> Rovers { get { return _rovers; } set { _rovers = value; } }
        public string FilePath { get { return _filePath; } set { _filePath = value; } }
        public bool DirectUserAction { get { return _saveTo; } set { _saveTo = value; } }
        public bool SavingCurrentTrf { get { return _savingCurrentTrf; } set { _savingCurrentTrf = value; } }
        public Action Callback { get { return _callback; } set { _callback = value; } }
    }
    /// <summary>
    /// Pairs one RoverData with a DirectUserAction flag. StartRoverSearchStruct below has the same
    /// shape for a RoverSearch.
    /// </summary>
    public struct StartRoverStruct
    {
        private RoverData _rover;
        private bool _direct;

        public RoverData Rover { get { return _rover; } set { _rover = value; } }
        public bool DirectUserAction { get { return _direct; } set { _direct = value; } }
    }
    public struct StartRoverSearchStruct
    {
        private RoverSearch _search;
        private bool _direct;

        public RoverSearch Search { get { return _search; } set { _search = value; } }
        public bool DirectUserAction { get { return _direct; } set { _direct = value; } }
    }
    /// <summary>
    /// Exception holds any System.Exception instance or null. ShowQuestion is false unless a caller
    /// sets it.
    /// </summary>
    public struct ForceResetSettingsStruct
    {
        private Action _callback;
        private bool _showQuest;
        private Exception _ex;

        public Action Callback { get { return _callback; } set { _callback = value; } }
        public bool ShowQuestion { get { return _showQuest; } set { _showQuest = value; } }
        public Exception Exception { get { return _ex; } set { _ex = value; } }
    }
    /// <summary>
    /// The SEI property exposes _sei. PostGetTorrentsStruct names the same SearchEngineInfo type
    /// Sei, so the spelling differs between the two structs.
    /// </summary>
    public struct GetTorrentsStruct
    {
        private RoverSearch _search;
        private SearchEngineInfo _sei;
        private bool _direct;
        private int _pass;
        private GetTorrentDataCallBack _callBack;

        public RoverSearch Search { get { return _search; } set { _search = value; } }
        public SearchEngineInfo SEI { get { return _sei; } set { _sei = value; } }
        public bool DirectUserAction { get { return _direct; } set { _direct = value; } }
        public int Pass { get { return _pass; } set { _pass = value; } }
        /// <summary>
        /// Callback is a GetTorrentDataCallBack delegate that stays null in a default instance.
        /// </summary>
        public GetTorrentDataCallBack Callback { get { return _callBack; } set { _callBack = value; } }
    }
}
