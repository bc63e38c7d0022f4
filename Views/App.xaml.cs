/*
 * Runs the WPF application object: it holds the app-wide state, starts the program, and handles
 * both kinds of unhandled exception. The static constructor hooks a resolver that loads dependent
 * assemblies from this assembly's manifest resources. It also hooks a domain-wide exception
 * handler. The instance constructor wires up Startup, SessionEnding and the dispatcher exception
 * handler. App_Startup runs its steps in a fixed order: version check, argument cleanup, memory
 * check, command switches, network settings, settings upgrade, then file selection against other
 * running instances of the same owner (found through WMI). Those steps share the exitCode field,
 * which is checked after them and turns startup into a Shutdown with that code. HandleException
 * sorts exceptions into categories, and both exception handlers use it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Configuration;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Xml.Serialization;
using Amib.Threading;
using DalmeBex.WPF.TaskbarNotification;
using TelraRix;
using TelraRix.Definition;
using TelraRix.Extension;
using TelraRix.Properties;

namespace Views
{

    public partial class TelraRixApp : Application
    {
        /// <summary>
        /// The four pools differ only in their second constructor argument, the maximum
        /// worker-thread count: 10, 50, 5 and 10. The first and last arguments, idle timeout and
        /// minimum threads, are 0 in every pool.
        /// </summary>
        public SmartThreadPool WorkerPool = new SmartThreadPool(0, 10, 0);
        public SmartThreadPool LargeWorkerPool = new SmartThreadPool(0, 50, 0);
        public SmartThreadPool SmallWorkerPool = new SmartThreadPool(0, 5, 0);
        public SmartThreadPool BackgroundPool = new SmartThreadPool(0, 10, 0);

        /// <summary>
        /// GetTaskbarIcon creates this on first use, or SetTaskbarIcon sets it. It stays null when
        /// creation threw, so the next GetTaskbarIcon call tries again.
        /// </summary>
        private TaskbarIcon taskbarIcon;

        public bool ShutdownRequested;

        /// <summary>
        /// Captured once at construction. App_Startup kills it when the installed version is not
        /// supported. HandleCommandLineFiles uses its name to find other running instances.
        /// </summary>
        public Process CurrentProcess = Process.GetCurrentProcess();

        /// <summary>
        /// Assigned in the static constructor before the resolver is registered, because
        /// LoadAssemblyByName reads its manifest resources and returns it for two special names.
        /// </summary>
        public static Assembly LoadedAssembly;

        public ChannelFactory<TelraRix.SVC.IServices> ServiceChannelFactory;

        public List<DownloadTorrentStruct> ActiveDownloads = new List<DownloadTorrentStruct>();

        public string StartupPath = TrackerData.DecodeString6(2142989967);
        public string ConfigFileName = TrackerData.DecodeString5(30271857);
        public string ProductName = TrackerData.DecodeString3(361327433);
        public string CompanyName = TrackerData.DecodeString4(1906302289);
        public string UpdateUrl = TrackerData.DecryptString(747579745);
        public string ErrorLogPath = TrackerData.DecodeString(1703544141);

        private List<FacebookPost> facebookPosts;

        public string ProxyServerName = TrackerData.DecodeString4(1906302288);
        public string ProxyUserName = TrackerData.DecryptString(747579746);
        public string ProxyPassword = TrackerData.DecodeString(1703544146);
        public string DefaultSavePath = TrackerData.DecodeString2(306486694);
        public string DefaultSearchTerm = TrackerData.DecryptString3(1354512414);
        /// <summary>
        /// Both start from SubscriptionWindow.GetCurrentTime when the application object is built.
        /// The dispatcher exception handler reads the same time source for its ten-second repeat
        /// window.
        /// </summary>
        public DateTime LastCheckTime = SubscriptionWindow.GetCurrentTime(1023, 939);
        public DateTime LastUpdateTime = SubscriptionWindow.GetCurrentTime(721, 645);
        public DateTime NextCheckTime = default(DateTime);
        /// <summary>
        /// One day: 1 day, 0 hours, 0 minutes, 0 seconds.
        /// </summary>
        public TimeSpan CheckInterval = new TimeSpan(1, 0, 0, 0);
        public int RetryCount = 2;
        public string LastError;
        public bool IsTrialMode;
        public bool IsRegistered;
        public int SelectedIndex = -1;
        public List<int> DisabledEventIds = new List<int>();
        /// <summary>
        /// Built once when the application object is constructed, with one TrackerData decode call
        /// per entry; the order of the entries is the order of the calls.
        /// </summary>
        public List<string> SearchStopWords = new List<string>()
        {
            TrackerData.DecryptString4(481312049), TrackerData.DecodeString6(2142989961), TrackerData.DecodeString5(30271856), TrackerData.DecodeString3(361327432), TrackerData.DecodeString4(1906302287), TrackerData.DecryptString(747579747), TrackerData.DecodeString(1703544147), TrackerData.DecodeString2(306486695), TrackerData.DecryptString3(1354512413), TrackerData.DecryptString2(1140769519),
            TrackerData.DecryptString4(481312046), TrackerData.DecodeString6(2142989960), TrackerData.DecodeString5(30271859), TrackerData.DecodeString3(361327435), TrackerData.DecodeString4(1906302286), TrackerData.DecryptString(747579772), TrackerData.DecodeString(1703544144), TrackerData.DecodeString2(306486712), TrackerData.DecryptString3(1354512412), TrackerData.DecryptString2(1140769516),
            TrackerData.DecryptString4(481312047), TrackerData.DecodeString6(2142989963), TrackerData.DecodeString5(30271858), TrackerData.DecodeString3(361327434), TrackerData.DecodeString4(1906302285), TrackerData.DecryptString(747579773), TrackerData.DecodeString(1703544145), TrackerData.DecodeString2(306486713), TrackerData.DecryptString3(1354512387), TrackerData.DecryptString2(1140769517),
            TrackerData.DecryptString4(481312044), TrackerData.DecodeString6(2142989962), TrackerData.DecodeString5(30271853), TrackerData.DecodeString3(361327437), TrackerData.DecodeString4(1906302284), TrackerData.DecryptString(747579774), TrackerData.DecodeString(1703544150), TrackerData.DecodeString2(306486714), TrackerData.DecryptString3(1354512386), TrackerData.DecryptString2(1140769514),
            TrackerData.DecryptString4(481312045), TrackerData.DecodeString6(2142989973), TrackerData.DecodeString5(30271852), TrackerData.DecodeString3(361327436), TrackerData.DecodeString4(1906302283), TrackerData.DecryptString(747579775), TrackerData.DecodeString(1703544151), TrackerData.DecodeString2(306486715), TrackerData.DecryptString3(1354512385), TrackerData.DecryptString2(1140769515),
            TrackerData.DecryptString4(481312042), TrackerData.DecodeString6(2142989972), TrackerData.DecodeString5(30271855), TrackerData.DecodeString3(361327439), TrackerData.DecodeString4(1906302282), TrackerData.DecryptString(747579768), TrackerData.DecodeString(1703544148), TrackerData.DecodeString2(306486716), TrackerData.DecryptString3(1354512384), TrackerData.DecryptString2(1140769512),
            TrackerData.DecryptString4(481312043), TrackerData.DecodeString6(2142989975), TrackerData.DecodeString5(30271854), TrackerData.DecodeString3(361327438), TrackerData.DecodeString4(1906302281), TrackerData.DecryptString(747579769), TrackerData.DecodeString(1703544149), TrackerData.DecodeString2(306486717), TrackerData.DecryptString3(1354512391), TrackerData.DecryptString2(1140769513),
            TrackerData.DecryptString4(481312040), TrackerData.DecodeString6(2142989974), TrackerData.DecodeString5(30271849), TrackerData.DecodeString3(361327425), TrackerData.DecodeString4(1906302280), TrackerData.DecryptString(747579770), TrackerData.DecodeString(1703544154), TrackerData.DecodeString2(306486718), TrackerData.DecryptString3(1354512390), TrackerData.DecryptString2(1140769526),
            TrackerData.DecryptString4(481312041), TrackerData.DecodeString6(2142989969), TrackerData.DecodeString5(30271848), TrackerData.DecodeString3(361327424), TrackerData.DecodeString4(1906302279), TrackerData.DecryptString(747579771), TrackerData.DecodeString(1703544155), TrackerData.DecodeString2(306486719), TrackerData.DecryptString3(1354512389), TrackerData.DecryptString2(1140769527),
            TrackerData.DecryptString4(481312038), TrackerData.DecodeString6(2142989968), TrackerData.DecodeString5(30271851), TrackerData.DecodeString3(361327427), TrackerData.DecodeString4(1906302278), TrackerData.DecryptString(747579764), TrackerData.DecodeString(1703544152), TrackerData.DecodeString2(306486704), TrackerData.DecryptString3(1354512388), TrackerData.DecryptString2(1140769524),
            TrackerData.DecryptString4(481312039), TrackerData.DecodeString6(2142989971), TrackerData.DecodeString5(30271850), TrackerData.DecodeString3(361327426), TrackerData.DecodeString4(1906302277), TrackerData.DecryptString(747579765), TrackerData.DecodeString(1703544153), TrackerData.DecodeString2(306486705), TrackerData.DecryptString3(1354512395), TrackerData.DecryptString2(1140769525),
            TrackerData.DecryptString4(481312036), TrackerData.DecodeString6(2142989970), TrackerData.DecodeString5(30271845), TrackerData.DecodeString3(361327429), TrackerData.DecodeString4(1906302276), TrackerData.DecryptString(747579766), TrackerData.DecodeString(1703544158), TrackerData.DecodeString2(306486706), TrackerData.DecryptString3(1354512394), TrackerData.DecryptString2(1140769522),
            TrackerData.DecryptString4(481312037), TrackerData.DecodeString6(2142989981), TrackerData.DecodeString5(30271844), TrackerData.DecodeString3(361327428), TrackerData.DecodeString4(1906302275), TrackerData.DecryptString(747579767), TrackerData.DecodeString(1703544159), TrackerData.DecodeString2(306486707), TrackerData.DecryptString3(1354512393), TrackerData.DecryptString2(1140769523),
            TrackerData.DecryptString4(481312034), TrackerData.DecodeString6(2142989980), TrackerData.DecodeString5(30271847), TrackerData.DecodeString3(361327431), TrackerData.DecodeString4(1906302274), TrackerData.DecryptString(747579760), TrackerData.DecodeString(1703544156), TrackerData.DecodeString2(306486708), TrackerData.DecryptString3(1354512392), TrackerData.DecryptString2(1140769520),
            TrackerData.DecryptString4(481312035), TrackerData.DecodeString6(2142989983), TrackerData.DecodeString5(30271846), TrackerData.DecodeString3(361327430), TrackerData.DecodeString4(1906302273), TrackerData.DecryptString(747579761), TrackerData.DecodeString(1703544157), TrackerData.DecodeString2(306486709), TrackerData.DecryptString3(1354512399), TrackerData.DecryptString2(1140769521),
            TrackerData.DecryptString4(481312032), TrackerData.DecodeString6(2142989982), TrackerData.DecodeString5(30271841), TrackerData.DecodeString3(361327481), TrackerData.DecodeString4(1906302272), TrackerData.DecryptString(747579762), TrackerData.DecodeString(1703544162), TrackerData.DecodeString2(306486710), TrackerData.DecryptString3(1354512398), TrackerData.DecryptString2(1140769534),
            TrackerData.DecryptString4(481312033), TrackerData.DecodeString6(2142989977), TrackerData.DecodeString5(30271840), TrackerData.DecodeString3(361327480), TrackerData.DecodeString4(1906302335), TrackerData.DecryptString(747579763), TrackerData.DecodeString(1703544163), TrackerData.DecodeString2(306486711), TrackerData.DecryptString3(1354512397), TrackerData.DecryptString2(1140769535),
            TrackerData.DecryptString4(481312030), TrackerData.DecodeString6(2142989976), TrackerData.DecodeString5(30271843), TrackerData.DecodeString3(361327483)
        };
        public bool IsInitialized;
        public bool IsUpgradeRequired;
        /// <summary>
        /// Holds -1 while startup should go on. HandleCommandLineFiles or the running-instance
        /// prompt sets any value above -1 to make App_Startup call Shutdown with it. The codes are
        /// 1 (file already in the open list), 2 (Yes chosen and a new process started), 3 (No
        /// chosen), 4 (any other answer), 5 (file argument rejected by FileInfo) and 6 (only
        /// unrecognised arguments). The catch-all in App_Startup uses 11 directly.
        /// </summary>
        private int exitCode = -1;
        public bool IsAutoStart;
        public bool IsMinimized;
        public bool IsPaused;
        public bool IsEnabled;
        public bool IsScanningRovers;
        public bool AllowDownload;
        public bool EnableNotifications;
        public bool SitesReachable;
        public bool HostsReachable;
        public bool KeepHistory;
        public string SearchQuery;
        public string FilterText;
        public string SavePath;
        public string ProxyHost;
        public string UserName;
        public string UserEmail;
        public DateTime LastSearchTime = default(DateTime);
        public DateTime LastLoginTime = default(DateTime);
        public DateTime LastSyncTime = default(DateTime);
        public DateTime LastBackupTime = default(DateTime);
        public DateTime LastReportTime = default(DateTime);
        public DateTime LastPingTime = default(DateTime);
        public DateTime LastScanTime = default(DateTime);
        public DateTime LastRefreshTime = default(DateTime);
        public DateTime LastRoverScanTime = default(DateTime);
        public TimeSpan AlertDelay = default(TimeSpan);
        public int AlertCount = -1;
        public DateTime ExpiryDate = default(DateTime);
        /// <summary>
        /// All three versions start as 0.0.0 with VersionTypes.Unknown until other code assigns
        /// real values.
        /// </summary>
        public Version2 CurrentVersion = new Version2(0, 0, 0, VersionTypes.Unknown);
        public Version2 LatestVersion = new Version2(0, 0, 0, VersionTypes.Unknown);
        public Version2 MinimumVersion = new Version2(0, 0, 0, VersionTypes.Unknown);
        public bool IsUpdateEnabled = true;
        public long ContentLength = -1L;
        public string UpdateMessage = TrackerData.DecodeString(1703544160);
        public long TotalBytes = -1L;
        public string DownloadUrl;
        public Version2 PreviousVersion;
        public string ReleaseNotes;
        public DateTime DownloadStartTime = default(DateTime);
        public int MaxConnections;
        public int ActiveConnections;
        public int RetryLimit;
        public int TimeoutSeconds;
        public int Priority;
        public int Port;
        public int ProxyPort;
        public int WindowWidth;
        public string ProxyAddress;
        public bool UseProxy;
        public bool IsFirstRun = true;
        public Subscription CurrentSubscription;
        private BitmapFrame appIcon;
        /// <summary>
        /// Starts from a decoded value, not null. A first ActivateTrf(null) therefore still counts
        /// as a change and refreshes the window title.
        /// </summary>
        private string activeTrfName = TrackerData.DecodeString4(1906302334);
        /// <summary>
        /// Backing field of the model property below; the property's setter replaces this instance.
        /// </summary>
        public Model AppModel = new Model();
        private ObservableCollection<Alert> alertItems = new ObservableCollection<Alert>();
        private ObservableCollection<Event> eventItems = new ObservableCollection<Event>();

        /// <summary>
        /// Each XmlElement-marked list sits beside dictionaries keyed by name and/or id over the
        /// same kind of item. This class fills none of those dictionaries. Of the lists, it reads
        /// only FormatEndings, in the Get*FormatEndings filters.
        /// </summary>
        [XmlElement]
        public List<SearchSite> SearchSites = new List<SearchSite>();
        public Dictionary<string, SearchSite> SearchSitesByName = new Dictionary<string, SearchSite>();
        public Dictionary<long, SearchSite> SearchSitesById = new Dictionary<long, SearchSite>();

        [XmlElement]
        public List<FormatEnding> FormatEndings = new List<FormatEnding>();
        public Dictionary<string, FormatEnding> FormatEndingsByName = new Dictionary<string, FormatEnding>();
        public Dictionary<long, FormatEnding> FormatEndingsById = new Dictionary<long, FormatEnding>();

        [XmlElement]
        public List<PluginSite> PluginSites = new List<PluginSite>();
        public Dictionary<long, PluginSite> PluginSitesById = new Dictionary<long, PluginSite>();

        [XmlElement]
        public List<ProxySite> ProxySites = new List<ProxySite>();
        public Dictionary<long, ProxySite> ProxySitesById = new Dictionary<long, ProxySite>();

        /// <summary>
        /// default(DateTime) means no dispatcher exception seen yet. Otherwise it holds the time of
        /// the most recent one, silenced or not, for the ten-second repeat check.
        /// </summary>
        private DateTime lastDispatcherException = default(DateTime);

        /// <summary>
        /// Runs once, before the first instance exists. The assembly resolver and the domain-wide
        /// handler are therefore in place before App_Startup, or anything it calls, needs an
        /// embedded dependency.
        /// </summary>
        static TelraRixApp()
        {
            LoadedAssembly = Assembly.GetExecutingAssembly();
            AppDomain.CurrentDomain.AssemblyResolve += ResolveEventHandler;
            AppDomain.CurrentDomain.UnhandledException += AppDomain_UnhandledException;
        }

        /// <summary>
        /// Only subscribes handlers and logs a timing checkpoint; the startup work happens in
        /// App_Startup when WPF raises Startup. The one-element post list is built before anything
        /// else.
        /// </summary>
        public TelraRixApp()
        {
            FacebookPost post = new FacebookPost();
            TelraRix.Debug.SetPostMessage(post, TrackerData.DecodeString6(2142989966), 933, 897);
            facebookPosts = new List<FacebookPost> { post };

            AppActions.LogTimingCheckpoint(TrackerData.DecryptString(747579724));
            DispatcherUnhandledException += Dispatcher_UnhandledException;
            Startup += App_Startup;
            SessionEnding += App_SessionEnding;
        }

        private void App_SessionEnding(object sender, SessionEndingCancelEventArgs e)
        {
            // Cancelling the session end keeps the process alive so the main window's shutdown
            // flow can run. Without a main window the end is still cancelled and nothing further
            // happens here.
            e.Cancel = true;

            if (MainWindow != null)
            {
                ((MainWindow2)MainWindow).StartShutdownFlow(true, false);
            }
        }

        /// <summary>
        /// Loads the assemblies embedded as resources.
        /// </summary>
        static Assembly ResolveEventHandler(object sender, ResolveEventArgs args)
        {
            string tobeloaded = args.Name;
            Assembly assembly = LoadAssemblyByName(tobeloaded);
            return assembly;
        }

        /// <summary>
        /// Called for every failed assembly lookup in the domain. A non-empty name ending in a
        /// specific decoded suffix goes straight to the normal Assembly.Load. Any other name is
        /// matched against the manifest resources by its simple name plus a decoded suffix. A match
        /// is read as raw bytes and loaded together with its symbols resource when one exists.
        /// Returning null tells the runtime this resolver cannot supply the assembly.
        /// </summary>
        public static Assembly LoadAssemblyByName(string name)
        {
            AssemblyName assemblyName = new AssemblyName(name);
            if (!TelraRix.Properties.Resources.IsStringEmpty(name, 380, 320)
                && Services.EndsWithText(name, TrackerData.DecryptString(747579725), 457, 402))
            {
                return Assembly.Load(assemblyName);
            }

            string[] resourceNames = LoadedAssembly.GetManifestResourceNames();
            string expectedName = assemblyName.Name + TrackerData.DecodeString3(361327482);
            // SingleOrDefault throws when more than one resource name matches, so for any given
            // assembly only one resource may satisfy MainWindow3.ContainsOrMatch.
            string resourceName = resourceNames.SingleOrDefault(n => MainWindow3.ContainsOrMatch(n, expectedName, 915, 918));

            if (TelraRix.Properties.Resources.IsStringEmpty(resourceName, 709, 761))
            {
                // With no matching resource, two particular expected names are answered with the
                // running assembly itself. Every other unknown name returns null.
                if (expectedName == TrackerData.DecodeString3(361327485) || expectedName == TrackerData.DecodeString5(30271842))
                {
                    return LoadedAssembly;
                }
                return null;
            }

            // The resource is loaded only when MainWindow2.GetEnvironmentValue gives a non-empty
            // result for its name; an empty result makes the lookup fail with null.
            if (TelraRix.Properties.Resources.IsStringEmpty(MainWindow2.GetEnvironmentValue(resourceName, 926, 930), 698, 646))
            {
                return null;
            }

            byte[] assemblyBytes = ReadResourceBytes(LoadedAssembly, resourceName);
            string symbolsName = assemblyName.Name + TrackerData.DecryptString2(1140769532);
            // The symbols resource is looked up by the same rule, simple name plus a second
            // decoded suffix, and the same single-match requirement applies.
            string symbolsResourceName = resourceNames.SingleOrDefault(n => MainWindow3.ContainsOrMatch(n, symbolsName, 480, 485));

            // A symbols name that is only whitespace counts as missing, and the assembly is then
            // loaded from its bytes alone.
            if (string.IsNullOrEmpty(symbolsResourceName) || string.IsNullOrEmpty(symbolsResourceName.Trim()))
            {
                Trace.WriteLine(string.Format(TrackerData.DecryptString3(1354512396), expectedName, resourceName));
                return Assembly.Load(assemblyBytes);
            }

            byte[] symbolBytes = ReadResourceBytes(LoadedAssembly, symbolsResourceName);
            Trace.WriteLine(string.Format(TrackerData.DecodeString5(30271837), expectedName, resourceName, symbolsResourceName));
            // Assembly.Load with a second byte array loads the assembly together with its symbol
            // store.
            return Assembly.Load(assemblyBytes, symbolBytes);
        }

        /// <summary>
        /// Sizes the buffer from stream.Length and fills it with one Read call; the using block
        /// disposes the resource stream whatever the outcome.
        /// </summary>
        private static byte[] ReadResourceBytes(Assembly assembly, string resourceName)
        {
            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            {
                byte[] assemblyBytes = new byte[stream.Length];
                stream.Read(assemblyBytes, 0, assemblyBytes.Length);
                return assemblyBytes;
            }
        }

        /// <summary>
        /// Each check that can stop startup runs before the main window is created. The window
        /// appears only when none of them returned early. The final timing checkpoint is logged
        /// only on that successful path.
        /// </summary>
        private void App_Startup(object sender, StartupEventArgs e)
        {
            AppActions.LogTimingCheckpoint(TrackerData.DecodeString4(1906302333));

            // When AppActions reports no supported version installed, the user may open a page in
            // the browser. Either way the process is killed instead of going through Shutdown.
            if (!AppActions.IsSupportedVersionInstalled())
            {
                if (OptionsWindow.ShowMessage(null, TrackerData.DecodeString5(30271836), TrackerData.DecodeString2(306486664), MessageBoxButton.OKCancel, MessageBoxImage.Warning, MessageBoxResult.OK, 140, 230) == MessageBoxResult.OK)
                {
                    AppActions.OpenPageInBrowser(TrackerData.DecodeString4(1906302332));
                }
                CurrentProcess.Kill();
                return;
            }

            // The first launch argument is removed when the value
            // SubscriptionDialog.GetParentDirectory returns for it ends with either of two decoded
            // suffixes. The other arguments keep their order.
            List<string> args = RoverPanel2.GetLaunchArguments(571, 548).ToList();
            if (args != null && args.Count > 0)
            {
                if (UpdateProgress.EndsWithSafe(SubscriptionDialog.GetParentDirectory(args[0], 623, 632), TrackerData.DecodeString6(2142989979), 145, 182)
                    || UpdateProgress.EndsWithSafe(SubscriptionDialog.GetParentDirectory(args[0], 741, 754), TrackerData.DecryptString(747579726), 261, 290))
                {
                    args.RemoveAt(0);
                }
            }

            try
            {
                // 104857600 bytes is 100 × 1024 × 1024, which is 100 MiB. A machine reporting less
                // total physical memory gets an error dialog and AppActions.LogOff(false), and no
                // main window is created.
                if (AppActions.GetTotalPhysicalMemory() < 104857600L)
                {
                    MessageWindow.ShowDialog(null, TrackerData.DecryptString3(1354512435), TrackerData.DecodeString3(361327484), MessageBoxImage.Error, MessageBoxButton.OK, MessageBoxResult.OK, null, null, null, false);
                    AppActions.LogOff(false);
                    return;
                }

                try
                {
                    // When two marker files exist under the assembly's resolved folder and neither
                    // of two switches was passed, a third switch is added to the arguments. Any
                    // exception here is shown in a dialog and startup continues.
                    string folder = AppActions.ResolveFolderPath(LoadedAssembly.Location);
                    if (File.Exists(folder + TrackerData.DecryptString4(481312031))
                        && File.Exists(folder + TrackerData.DecryptString3(1354512434))
                        && !args.Contains(TrackerData.DecodeString(1703544161))
                        && !args.Contains(TrackerData.DecryptString2(1140769533)))
                    {
                        args.Add(TrackerData.DecodeString5(30271839));
                    }
                }
                catch (Exception ex)
                {
                    MessageWindow.ShowDialog(null, TrackerData.DecodeString(1703544166) + ex.ToString(), TrackerData.DecodeString5(30271838), MessageBoxImage.Error, null, null, null, null, null, false);
                }

                // Shuts down immediately if exitCode has already been raised above -1 before any
                // switch handling.
                if (exitCode > -1)
                {
                    Shutdown(exitCode);
                    return;
                }

                // Switches are handled before HandleCommandLineFiles because they set
                // IsUpgradeRequired, which the dialog after file handling reads.
                ProcessCommandSwitches(args);
                // With explicit shutdown mode, closing windows never ends the application; only a
                // Shutdown call or the process ending does.
                Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;
                // Enables TLS 1.2, 1.1 and 1.0 for every ServicePointManager connection the
                // process opens afterwards.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
                // Every later HTTPS connection in the process is validated by
                // ValidateServerCertificate.
                ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;
                // With Expect100Continue off, request bodies are sent at once instead of waiting
                // for a 100-Continue reply.
                ServicePointManager.Expect100Continue = false;
                // The boolean result is not checked; a false return only means the reflection path
                // was not found.
                EnableConnectionSettingsOverride();

                // Each upgrade step has its own try, so a failed Settings.Upgrade still clears
                // UpgradeRequired and saves the settings. A failure in either step is logged as a
                // debug event (1009 or 1010) and startup continues. ShutdownRequested is set
                // before either step runs.
                if (Settings.Default.UpgradeRequired)
                {
                    ShutdownRequested = true;
                    try
                    {
                        Settings.Default.Upgrade();
                    }
                    catch (Exception ex)
                    {
                        AppActions.DispatchEvent(new Event(1009, TrackerData.DecodeString5(30271833), EventLevels.Debug, TrackerData.DecryptString3(1354512433), TrackerData.DecodeString3(361327487), null, ex, null, null, null, null), true, false, false);
                    }
                    try
                    {
                        Settings.Default.UpgradeRequired = false;
                        AppActions.SaveSettings();
                    }
                    catch (Exception ex)
                    {
                        AppActions.DispatchEvent(new Event(1010, TrackerData.DecodeString(1703544167), EventLevels.Debug, TrackerData.DecodeString5(30271862), TrackerData.DecodeString2(306486665), null, ex, null, null, null, null), true, false, false);
                    }
                }

                // Decides which file to activate, or whether to hand off to another instance. Any
                // exitCode it sets is acted on by the check right after.
                HandleCommandLineFiles(args, CurrentProcess);

                if (exitCode > -1)
                {
                    Shutdown(exitCode);
                    return;
                }

                // The message is informational only; startup continues to the main window
                // afterwards.
                if (IsUpgradeRequired)
                {
                    MessageWindow.ShowDialog(null, TrackerData.DecodeString3(361327486), TrackerData.DecryptString3(1354512432), MessageBoxImage.Information, MessageBoxButton.OK, MessageBoxResult.OK, null, null, null, false);
                }

                // MainWindow2 is assigned to MainWindow, and later code casts MainWindow back to
                // MainWindow2 for title, tray and shutdown calls.
                MainWindow = new MainWindow2();
                MainWindow.Show();
            }
            catch (Exception ex)
            {
                // Any exception in the startup sequence becomes debug event 1011, dispatched with
                // its third flag set. The application then shuts down with exit code 11.
                AppActions.DispatchEvent(new Event(1011, TrackerData.DecryptString3(1354512439), EventLevels.Debug, TrackerData.DecodeString4(1906302331), TrackerData.DecryptString2(1140769530), null, ex, null, null, null, null), true, true, false);
                Shutdown(11);
                return;
            }

            AppActions.LogTimingCheckpoint(TrackerData.DecryptString(747579727));
        }

        /// <summary>
        /// Uses reflection on the assembly that defines SettingsSection. It looks up a type by a
        /// decoded name, reads a static non-public property to get an instance, and sets one
        /// non-public instance field on it to true. Each missing piece returns false without side
        /// effects. True means the field was written.
        /// </summary>
        public bool EnableConnectionSettingsOverride()
        {
            Assembly assembly = Assembly.GetAssembly(typeof(SettingsSection));
            if (assembly == null)
            {
                return false;
            }

            Type type = assembly.GetType(TrackerData.DecryptString(747579720));
            if (type == null)
            {
                return false;
            }

            object section = type.InvokeMember(TrackerData.DecryptString4(481312028), BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetProperty, null, null, new object[0]);
            if (section == null)
            {
                return false;
            }

            FieldInfo field = type.GetField(TrackerData.DecryptString3(1354512438), BindingFlags.Instance | BindingFlags.NonPublic);
            if (field == null)
            {
                return false;
            }

            field.SetValue(section, true);
            return true;
        }

        /// <summary>
        /// Filters processes down to those whose QueryWmiProperty string equals that of the given
        /// process. An array of one or fewer elements is returned as a list without any WMI query.
        /// The array comes from GetProcessesByName of the current process name, so the current
        /// process normally matches itself, and callers treat Count &gt; 1 as another instance.
        /// </summary>
        public List<Process> FindMatchingProcesses(Process process, Process[] processes)
        {
            List<Process> matching = new List<Process>();
            if (processes == null || processes.Length <= 1)
            {
                return processes.ToList();
            }

            string owner = QueryWmiProperty(process.Id);
            // When the reference owner string equals a specific decoded value, no candidate is
            // compared and the result is empty.
            if (owner != TrackerData.DecodeString5(30271832) && processes != null && processes.Length > 0)
            {
                foreach (Process candidate in processes)
                {
                    if (QueryWmiProperty(candidate.Id) == owner)
                    {
                        matching.Add(candidate);
                    }
                }
            }
            return matching;
        }

        /// <summary>
        /// Builds a WMI select query by appending the process id to a decoded prefix. For each
        /// result it invokes a method that fills a two-element string array, and returns element 1,
        /// a separator and element 0 for the first result whose return code is 0. No result,
        /// non-zero codes or an exception all yield the same decoded fallback string. An exception
        /// is also logged as event 1012.
        /// </summary>
        public string QueryWmiProperty(int processId)
        {
            try
            {
                SelectQuery query = new SelectQuery(TrackerData.DecodeString2(306486666) + processId.ToString());
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
                ManagementObjectCollection results = searcher.Get();
                if (results != null && results.Count > 0)
                {
                    foreach (ManagementObject item in results)
                    {
                        string[] ownerInfo = new string[2];
                        // InvokeMethod writes the method's output arguments back into ownerInfo,
                        // which is why a fresh two-slot array is passed for each result.
                        int returnCode = Convert.ToInt32(item.InvokeMethod(TrackerData.DecryptString3(1354512437), ownerInfo));
                        if (returnCode == 0)
                        {
                            return ownerInfo[1] + TrackerData.DecryptString(747579721) + ownerInfo[0];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppActions.DispatchEvent(new Event(1012, TrackerData.DecryptString(747579722), EventLevels.Debug, TrackerData.DecodeString6(2142989952), null, null, ex, null, null, null, null), true, false, false);
            }
            return TrackerData.DecryptString4(481312029);
        }

        /// <summary>
        /// Two pairs of equivalent switches. The first pair shows a dialog and sets
        /// IsUpgradeRequired. The second pair sets IsInitialized and attaches a settings provider
        /// to Settings.Default. The first pair is checked first, so the extra dialog under the
        /// second pair appears only when switches from both pairs were given.
        /// </summary>
        private void ProcessCommandSwitches(List<string> args)
        {
            if (args.Contains(TrackerData.DecryptString2(1140769531)) || args.Contains(TrackerData.DecodeString5(30271835)))
            {
                MessageWindow.ShowDialog(null, TrackerData.DecryptString(747579723), TrackerData.DecryptString4(481312026), MessageBoxImage.Information, MessageBoxButton.OK, MessageBoxResult.OK, null, null, null, false);
                IsUpgradeRequired = true;
            }

            if (args.Contains(TrackerData.DecodeString2(306486667)) || args.Contains(TrackerData.DecryptString4(481312027)))
            {
                IsInitialized = true;
                if (IsUpgradeRequired)
                {
                    MessageWindow.ShowDialog(null, TrackerData.DecryptString3(1354512436), TrackerData.DecodeString3(361327473), MessageBoxImage.Information, MessageBoxButton.OK, MessageBoxResult.OK, null, null, null, false);
                }
                AppActions.AttachSettingsProvider(Settings.Default);
            }
        }

        /// <summary>
        /// Works out what to open from the arguments and the count of same-owner instances. It ends
        /// in ActivateTrf, in PromptForRunningInstance, or in a raised exitCode (1, 5 or 6) that
        /// App_Startup turns into a shutdown.
        /// </summary>
        private void HandleCommandLineFiles(List<string> args, Process process)
        {
            Process[] processes = Process.GetProcessesByName(process.ProcessName);
            List<Process> matchingProcesses = FindMatchingProcesses(process, processes);

            // With no arguments left, the choice between this instance and an existing one goes to
            // the prompt.
            if (args.Count <= 0)
            {
                PromptForRunningInstance(process, matchingProcesses, args);
                return;
            }

            // Either of these two switches activates no file and ends handling, whatever other
            // arguments are present.
            if (args.Contains(TrackerData.DecodeString3(361327472)) || args.Contains(TrackerData.DecodeString(1703544164)))
            {
                ActivateTrf(null);
                return;
            }

            FileInfo trfFile = null;
            bool invalidArgument = false;
            // Empty arguments and four known switches are skipped. An argument accepted by the
            // directory-suffix test becomes the file, and the last such argument wins. Anything
            // else only marks that an unrecognised argument was seen.
            foreach (string arg in args)
            {
                if (TelraRix.Properties.Resources.IsStringEmpty(arg, 594, 622)
                    || arg == TrackerData.DecodeString(1703544161)
                    || arg == TrackerData.DecodeString3(361327475)
                    || arg == TrackerData.DecryptString4(481312024)
                    || arg == TrackerData.DecodeString4(1906302330))
                {
                    continue;
                }

                if (UpdateProgress.EndsWithSafe(SubscriptionDialog.GetParentDirectory(arg, 949, 930), TrackerData.DecodeString3(361327474), 532, 563))
                {
                    try
                    {
                        // FileInfo throws for malformed paths; the argument is then logged as
                        // event 1013 and startup ends with code 5.
                        trfFile = new FileInfo(arg);
                    }
                    catch (Exception ex)
                    {
                        AppActions.DispatchEvent(new Event(1013, TrackerData.DecodeString5(30271834), EventLevels.Debug, TrackerData.DecryptString3(1354512433), TrackerData.DecodeString3(361327477), null, ex, null, null, null, TrackerData.DecodeString4(1906302329) + arg + TrackerData.DecodeString(1703544165)), true, true, false);
                        exitCode = 5;
                        return;
                    }
                }
                else
                {
                    invalidArgument = true;
                }
            }

            // Exit code 6 applies only when no file was accepted and at least one unknown argument
            // was seen. A file together with unknown arguments still proceeds.
            if (trfFile == null && invalidArgument)
            {
                MessageWindow.ShowDialog(null, TrackerData.DecodeString(1703544170), TrackerData.DecodeString6(2142989978), MessageBoxImage.Information, null, null, null, null, null, false);
                exitCode = 6;
                return;
            }

            // Only skipped switches were given, so the prompt path runs as if there were no
            // arguments.
            if (trfFile == null)
            {
                PromptForRunningInstance(process, matchingProcesses, args);
                return;
            }

            // When another instance runs and already lists this file as open, the path is written
            // to Settings.TrfToActivate and saved, and this process exits with code 1. Otherwise
            // the file is activated here.
            if (matchingProcesses.Count > 1)
            {
                if (AppActions.LoadOpenList().SafeContains(trfFile.FullName, false))
                {
                    Settings.Default.TrfToActivate = trfFile.FullName;
                    AppActions.SaveSettings();
                    exitCode = 1;
                    return;
                }
                ActivateTrf(trfFile.FullName);
                return;
            }

            // As the only instance, any saved open list is cleared and saved before the file is
            // activated.
            if (AppActions.LoadOpenList().Count > 0)
            {
                AppActions.ResetOpenList();
                AppActions.SaveSettings();
            }
            ActivateTrf(trfFile.FullName);
        }

        /// <summary>
        /// With another same-owner instance it asks the user and records the answer in exitCode
        /// through the dialog callback. Otherwise it picks a file from the TelraRixOpen setting,
        /// the DontLoadLastTrfClosed flag or the recent list, in that order.
        /// </summary>
        private void PromptForRunningInstance(Process process, List<Process> matchingProcesses, List<string> args)
        {
            if (matchingProcesses.Count > 1)
            {
                MessageWindow.ShowDialog(null, TrackerData.DecryptString2(1140769528), TrackerData.DecodeString4(1906302328), MessageBoxImage.Question, MessageBoxButton.YesNo, MessageBoxResult.Yes, (result, remember) =>
                {
                    if (result == MessageResult.Yes)
                    {
                        exitCode = 2;
                        try
                        {
                            // The argument string is a decoded start value with each argument
                            // appended after a decoded separator. The same executable is started
                            // with it. A failure is logged as event 1002 and rethrown.
                            string pathList = TrackerData.DecryptString3(1354512405);
                            foreach (string path in args)
                            {
                                pathList = pathList + TrackerData.DecodeString2(306486703) + path;
                            }
                            Process.Start(process.MainModule.FileName, pathList);
                        }
                        catch (Exception ex)
                        {
                            AppActions.DispatchEvent(new Event(1002, TrackerData.DecryptString(747579754), EventLevels.Debug, TrackerData.DecodeString6(2142989952), TrackerData.DecodeString(1703544133), null, ex, null, null, null, TrackerData.DecodeString(1703544138) + process.MainModule.FileName), true, true, false);
                            throw;
                        }
                    }
                    else if (result == MessageResult.No)
                    {
                        // Answering No copies LastTrfActivated into TrfToActivate and saves before
                        // setting code 3.
                        Settings.Default.TrfToActivate = Settings.Default.LastTrfActivated;
                        AppActions.SaveSettings();
                        exitCode = 3;
                    }
                    else
                    {
                        // Any result other than Yes or No maps to code 4.
                        exitCode = 4;
                    }
                }, null, null, false);
                return;
            }

            if (AppActions.LoadOpenList().Count > 0)
            {
                AppActions.ResetOpenList();
                AppActions.SaveSettings();
            }

            // Two particular TelraRixOpen values select no file or a fixed decoded name; any other
            // value falls through to the next checks.
            if (Settings.Default.TelraRixOpen == TrackerData.DecodeString4(1906302327))
            {
                ActivateTrf(null);
                return;
            }

            if (Settings.Default.TelraRixOpen == TrackerData.DecodeString4(1906302326))
            {
                ActivateTrf(TrackerData.DecodeString2(306486668));
                return;
            }

            if (Settings.Default.DontLoadLastTrfClosed)
            {
                ActivateTrf(null);
                return;
            }

            // The last element of the recent list is treated as the most recent. For example, a
            // list of three names activates the third.
            List<string> recent = AppActions.LoadRecentList();
            if (recent != null && recent.Count > 0)
            {
                ActivateTrf(recent[recent.Count - 1]);
                return;
            }

            ActivateTrf(null);
        }

        /// <summary>
        /// Creates the icon only once it is first needed. A constructor exception is logged as
        /// event 1019 and null is returned, and because the field stays null a later call tries
        /// again.
        /// </summary>
        public TaskbarIcon GetTaskbarIcon()
        {
            if (taskbarIcon != null)
            {
                return taskbarIcon;
            }

            try
            {
                taskbarIcon = new TaskbarIcon();
            }
            catch (Exception ex)
            {
                taskbarIcon = null;
                AppActions.DispatchEvent(new Event(1019, TrackerData.DecodeString5(30271829), EventLevels.Debug, TrackerData.DecryptString3(1354512433), null, null, ex, null, null, null, null), true, false, true);
            }
            return taskbarIcon;
        }

        /// <summary>
        /// Replaces the cached icon outright; GetTaskbarIcon returns this instance from then on.
        /// </summary>
        public void SetTaskbarIcon(TaskbarIcon icon)
        {
            taskbarIcon = icon;
        }

        /// <summary>
        /// Decodes Settings.AppIcon once and caches the frame. An empty setting returns null
        /// without caching, so a later non-empty value is picked up. A cached frame is not rebuilt
        /// when the setting changes until RefreshAppIcon runs.
        /// </summary>
        public BitmapFrame GetTrayIconFrame()
        {
            if (appIcon != null)
            {
                return appIcon;
            }

            if (TelraRix.Properties.Resources.IsStringEmpty(Settings.Default.AppIcon, 529, 557))
            {
                return null;
            }

            appIcon = DetailsWindow.DecodeImage(Settings.Default.AppIcon, 579, 588);
            return appIcon;
        }

        /// <summary>
        /// Rebuilds the cached frame from the current setting with
        /// ImageExtensions.Base64StringToBitmapFrame, or clears it when the setting is empty.
        /// </summary>
        public void RefreshAppIcon()
        {
            if (TelraRix.Properties.Resources.IsStringEmpty(Settings.Default.AppIcon, 158, 162))
            {
                appIcon = null;
                return;
            }

            appIcon = ImageExtensions.Base64StringToBitmapFrame(Settings.Default.AppIcon);
        }

        public string GetActiveTrfName()
        {
            return activeTrfName;
        }

        /// <summary>
        /// Does nothing when the name equals the active one, null included. LastTrfActivated
        /// follows the change only if it matched the previous active name. For example, with active
        /// "a" and LastTrfActivated "a", ActivateTrf("b") sets both to "b". With LastTrfActivated
        /// "c", only the active name changes. The title refresh runs directly on the UI thread or
        /// is queued there otherwise.
        /// </summary>
        public void ActivateTrf(string trf)
        {
            if (activeTrfName == trf)
            {
                return;
            }

            if (Settings.Default.LastTrfActivated == activeTrfName)
            {
                Settings.Default.LastTrfActivated = trf;
                AppActions.SaveSettings();
            }

            activeTrfName = trf;

            // During very early startup or after exit there is no Application.Current; the name is
            // still stored but no window refresh is attempted.
            if (Application.Current == null)
            {
                return;
            }

            if (Application.Current.Dispatcher.CheckAccess())
            {
                if (MainWindow != null)
                {
                    ((MainWindow2)MainWindow).UpdateTitleAndTrayTooltip();
                }
                return;
            }

            Application.Current.Dispatcher.BeginInvoke(new Action(RefreshMainWindowState));
        }

        /// <summary>
        /// Runs later through the dispatcher queue, so it checks Application.Current and MainWindow
        /// again instead of relying on the caller's checks.
        /// </summary>
        private void RefreshMainWindowState()
        {
            if (Application.Current == null)
            {
                return;
            }

            if (MainWindow != null)
            {
                ((MainWindow2)MainWindow).UpdateTitleAndTrayTooltip();
            }
        }

        /// <summary>
        /// Exposes AppModel for XML serialization; assigning it replaces the AppModel field.
        /// </summary>
        [XmlElement]
        public Model model
        {
            get { return AppModel; }
            set { AppModel = value; }
        }

        /// <summary>
        /// Returns the same collection instance every time; there is no setter, so the collection
        /// itself is never replaced.
        /// </summary>
        [XmlElement]
        public ObservableCollection<Alert> alerts
        {
            get { return alertItems; }
        }

        [XmlElement]
        public ObservableCollection<Event> events
        {
            get { return eventItems; }
        }

        /// <summary>
        /// Builds a new collection on each read with events at Information level or above. Changes
        /// to the returned collection do not affect events.
        /// </summary>
        [XmlElement]
        public ObservableCollection<Event> VisibleEventsLog
        {
            get
            {
                ObservableCollection<Event> visible = new ObservableCollection<Event>();
                foreach (Event item in events)
                {
                    if (item.Level >= EventLevels.Information)
                    {
                        visible.Add(item);
                    }
                }
                return visible;
            }
        }

        /// <summary>
        /// Same as VisibleEventsLog, but the threshold is the integer Settings.StatusEventLevel,
        /// compared against the event level cast to int.
        /// </summary>
        [XmlElement]
        public ObservableCollection<Event> VisibleEvents
        {
            get
            {
                ObservableCollection<Event> visible = new ObservableCollection<Event>();
                foreach (Event item in events)
                {
                    if ((int)item.Level >= Settings.Default.StatusEventLevel)
                    {
                        visible.Add(item);
                    }
                }
                return visible;
            }
        }

        /// <summary>
        /// Scans from the newest event backwards and returns the first that meets StatusEventLevel.
        /// That is the same event VisibleEvents would list last. It returns null for an empty list
        /// or when none qualifies.
        /// </summary>
        public Event FindLastVisibleEvent()
        {
            if (events == null || events.Count <= 0)
            {
                return null;
            }

            for (int i = events.Count - 1; i >= 0; i--)
            {
                if ((int)events[i].Level >= Settings.Default.StatusEventLevel)
                {
                    return events[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the newest event regardless of its level, or null when there are none.
        /// </summary>
        public Event GetLastEvent()
        {
            if (events.Count > 0)
            {
                return events[events.Count - 1];
            }
            return null;
        }

        /// <summary>
        /// The three filters differ only in the HowOften value they compare. Each keeps the items
        /// whose OptionsWindow.GetHowOften string equals that value's name, in list order. An
        /// ending reported as Daily appears only in GetDailyFormatEndings, and one matching none of
        /// the three appears in none of them.
        /// </summary>
        public List<FormatEnding> GetWeeklyFormatEndings()
        {
            List<FormatEnding> result = new List<FormatEnding>();
            if (FormatEndings != null && FormatEndings.Count > 0)
            {
                foreach (FormatEnding formatEnding in FormatEndings)
                {
                    if (OptionsWindow.GetHowOften(formatEnding, 607, 619) == HowOftens.Weekly.ToString())
                    {
                        result.Add(formatEnding);
                    }
                }
            }
            return result;
        }

        public List<FormatEnding> GetDailyFormatEndings()
        {
            List<FormatEnding> result = new List<FormatEnding>();
            if (FormatEndings != null && FormatEndings.Count > 0)
            {
                foreach (FormatEnding formatEnding in FormatEndings)
                {
                    if (OptionsWindow.GetHowOften(formatEnding, 917, 929) == HowOftens.Daily.ToString())
                    {
                        result.Add(formatEnding);
                    }
                }
            }
            return result;
        }

        public List<FormatEnding> GetOnceFormatEndings()
        {
            List<FormatEnding> result = new List<FormatEnding>();
            if (FormatEndings != null && FormatEndings.Count > 0)
            {
                foreach (FormatEnding formatEnding in FormatEndings)
                {
                    if (OptionsWindow.GetHowOften(formatEnding, 151, 163) == HowOftens.Once.ToString())
                    {
                        result.Add(formatEnding);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Sorts an exception into categories, checked in order with the first match winning. Each
        /// category builds an Event into report, stores the dispatch result in reported, and sets
        /// notifyUser. A true return means the caller may treat the exception as handled. That
        /// happens only in the three text and CryptographicException branches and only when
        /// continueOnError is true. The null, memory, access-violation and Win32 branches and the
        /// default always return false.
        /// </summary>
        private static bool HandleException(Exception exception, out bool notifyUser, out bool reported, out Event report, bool continueOnError)
        {
            if (exception == null)
            {
                // A null exception is dispatched twice as event 1098. The first call uses the
                // caller's continueOnError; the second passes true and supplies reported.
                report = new Event(1098, TrackerData.DecodeString2(306486669), EventLevels.Debug, TrackerData.DecodeString3(361327449), TrackerData.DecryptString3(1354512443), null, null, null, null, null, null);
                AppActions.DispatchEvent(report, continueOnError, true, false);
                reported = AppActions.DispatchEvent(report, true, true, false);
                notifyUser = true;
                return false;
            }

            // Out-of-memory exceptions, and any exception whose text contains either of two
            // decoded fragments, show an information dialog and are reported as 1007 with
            // notifyUser false.
            if (exception is OutOfMemoryException
                || MainWindow5.ContainsText(exception.ToString(), TrackerData.DecryptString3(1354512442), true, 137, 178)
                || MainWindow5.ContainsText(exception.ToString(), TrackerData.DecodeString2(306486670), true, 465, 490))
            {
                MessageWindow.ShowDialog(null, TrackerData.DecodeString6(2142989989), TrackerData.DecodeString(1703544171), MessageBoxImage.Information, null, null, null, null, null, false);
                report = new Event(1007, TrackerData.DecodeString2(306486671), EventLevels.Debug, TrackerData.DecodeString3(361327449), null, null, exception, null, null, null, null);
                reported = AppActions.DispatchEvent(report, false, true, false);
                notifyUser = false;
                return false;
            }

            // Only an AccessViolationException whose text also contains a decoded fragment lands
            // here; other access violations continue to the later checks.
            if (exception is AccessViolationException
                && MainWindow5.ContainsText(exception.ToString(), TrackerData.DecodeString5(30271828), true, 820, 783))
            {
                MessageWindow.ShowDialog(null, TrackerData.DecodeString(1703544168), TrackerData.DecodeString6(2142989988), MessageBoxImage.Information, null, null, null, null, null, false);
                report = new Event(1008, TrackerData.DecodeString5(30271831), EventLevels.Debug, TrackerData.DecryptString3(1354512433), null, null, exception, null, null, null, null);
                reported = AppActions.DispatchEvent(report, false, true, false);
                notifyUser = false;
                return false;
            }

            if (MainWindow5.ContainsText(exception.ToString(), TrackerData.DecryptString2(1140769529), true, 279, 300))
            {
                MessageWindow.ShowDialog(null, TrackerData.DecodeString3(361327476), TrackerData.DecryptString3(1354512441), MessageBoxImage.Information, null, null, null, null, null, false);
                report = new Event(1003, TrackerData.DecodeString6(2142989991), EventLevels.Debug, TrackerData.DecodeString2(306486693), null, null, exception, null, null, null, null);
                reported = AppActions.DispatchEvent(report, false, true, false);
                notifyUser = false;
                return false;
            }

            // The Win32Exception dialog passes an extra decoded argument in its eighth parameter,
            // which the earlier dialogs leave null.
            if (exception is Win32Exception
                && MainWindow5.ContainsText(exception.ToString(), TrackerData.DecodeString(1703544169), true, 903, 956))
            {
                MessageWindow.ShowDialog(null, TrackerData.DecryptString4(481312025), TrackerData.DecryptString(747579716), MessageBoxImage.Warning, null, null, null, TrackerData.DecodeString3(361327479), null, false);
                report = new Event(1021, TrackerData.DecodeString5(30271830), EventLevels.Debug, TrackerData.DecryptString3(1354512433), null, null, exception, null, null, null, null);
                reported = AppActions.DispatchEvent(report, false, true, false);
                notifyUser = false;
                return false;
            }

            // For these two text matches and for CryptographicException the result is simply
            // continueOnError. The dispatcher handler passes true and keeps running; the domain
            // handler passes false and proceeds to shut down.
            if (MainWindow5.ContainsText(exception.ToString(), TrackerData.DecryptString2(1140769478), true, 680, 659))
            {
                report = new Event(1004, TrackerData.DecryptString3(1354512440), EventLevels.Debug, TrackerData.DecodeString4(1906302331), null, null, exception, null, null, null, null);
                reported = AppActions.DispatchEvent(report, continueOnError, true, false);
                notifyUser = true;
                return continueOnError;
            }

            if (MainWindow5.ContainsText(exception.ToString(), TrackerData.DecodeString2(306486656), true, 389, 446))
            {
                report = new Event(1005, TrackerData.DecodeString(1703544174), EventLevels.Debug, TrackerData.DecodeString5(30271862), null, null, exception, null, null, null, null);
                reported = AppActions.DispatchEvent(report, continueOnError, true, false);
                notifyUser = true;
                return continueOnError;
            }

            if (exception is CryptographicException)
            {
                report = new Event(1018, TrackerData.DecodeString3(361327478), EventLevels.Debug, TrackerData.DecryptString2(1140769479), null, null, exception, null, null, null, null);
                reported = AppActions.DispatchEvent(report, continueOnError, true, false);
                notifyUser = true;
                return continueOnError;
            }

            // Anything unmatched becomes event 1006, dispatched with continue set to true, and
            // never counts as handled.
            report = new Event(1006, TrackerData.DecodeString5(30271825), EventLevels.Debug, TrackerData.DecryptString3(1354512433), null, null, exception, null, null, null, null);
            reported = AppActions.DispatchEvent(report, true, true, false);
            notifyUser = true;
            return false;
        }

        /// <summary>
        /// Passes continueOnError false, so HandleException always returns false here. Event 1097
        /// is therefore dispatched for every exception object. Null or non-Exception objects get
        /// events 1095 or 1099 instead. Whichever branch runs, AppActions.LogOff(true) follows,
        /// unless Application.Current was already null.
        /// </summary>
        private static void AppDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            if (Application.Current == null)
            {
                return;
            }

            bool notifyUser = false;
            bool reported = false;
            Event report = null;

            if (e == null || e.ExceptionObject == null)
            {
                AppActions.DispatchEvent(new Event(1095, TrackerData.DecodeString2(306486659), EventLevels.Debug, TrackerData.DecodeString3(361327449), TrackerData.DecryptString3(1354512447), null, null, null, null, null, null), false, true, false);
            }
            else if (!(e.ExceptionObject is Exception))
            {
                AppActions.DispatchEvent(new Event(1099, TrackerData.DecodeString4(1906302325), EventLevels.Debug, TrackerData.DecryptString4(481312048), TrackerData.DecryptString(747579717), null, null, null, null, null, null), false, true, false);
            }
            else if (!HandleException(e.ExceptionObject as Exception, out notifyUser, out reported, out report, false))
            {
                AppActions.DispatchEvent(new Event(1097, TrackerData.DecodeString(1703544175), EventLevels.Debug, TrackerData.DecodeString5(30271862), TrackerData.DecodeString2(306486657), null, (Exception)e.ExceptionObject, null, null, null, TrackerData.DecodeString2(306486658) + e.ExceptionObject.GetType().FullName), false, true, false);
            }

            AppActions.LogOff(true);
        }

        /// <summary>
        /// Errors that recur within ten seconds of the previous one are marked handled and
        /// otherwise ignored. For example, exceptions at 0 s, 7 s and 15 s: the second is 7 s after
        /// the first and the third 8 s after the second, so both are silenced. The timestamp moves
        /// on each time. A new burst is handled normally only after a quiet gap of ten seconds or
        /// more.
        /// </summary>
        private void Dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            if (Application.Current == null)
            {
                return;
            }

            bool repeated = false;
            if (lastDispatcherException != default(DateTime)
                && SubscriptionWindow.GetCurrentTime(211, 135) - lastDispatcherException < new TimeSpan(0, 0, 10))
            {
                repeated = true;
            }
            lastDispatcherException = SubscriptionWindow.GetCurrentTime(757, 673);
            if (repeated)
            {
                if (e != null)
                {
                    e.Handled = true;
                }
                return;
            }

            bool notifyUser = true;
            bool reported = false;
            Event report = null;

            if (e != null && e.Exception != null)
            {
                // A true result comes only from the continue-on-error categories; the exception is
                // swallowed and the application keeps running.
                if (HandleException(e.Exception, out notifyUser, out reported, out report, true))
                {
                    e.Handled = true;
                    return;
                }

                // Queues an error report for anything HandleException could not report itself,
                // then marks the exception handled and asks the main window to start shutting
                // down.
                if (!reported)
                {
                    AppActions.QueueErrorReport(report, true, false, false, false);
                }

                e.Handled = true;
                if (MainWindow != null)
                {
                    ((MainWindow2)MainWindow).StartShutdownFlow(notifyUser, true);
                }
                return;
            }

            // Event arguments without an exception still end in the shutdown flow, with notifyUser
            // left at true.
            if (e != null)
            {
                e.Handled = true;
                if (MainWindow != null)
                {
                    ((MainWindow2)MainWindow).StartShutdownFlow(notifyUser, true);
                }
                return;
            }

            // Without event arguments there is nothing to mark handled, so event 1094 is
            // dispatched and the user is logged off.
            AppActions.DispatchEvent(new Event(1094, TrackerData.DecodeString2(306486659), EventLevels.Debug, TrackerData.DecodeString3(361327449), TrackerData.DecryptString3(1354512447), null, null, null, null, null, null), true, true, false);
            AppActions.LogOff(true);
        }

        /// <summary>
        /// Accepts a server certificate only when SslPolicyErrors is None. Any name mismatch, chain
        /// problem or missing certificate rejects the connection.
        /// </summary>
        private static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }
    }
}
