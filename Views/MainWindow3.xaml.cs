using System;
using System.Windows;
using System.Windows.Controls;
using TelraRix.Definition;
using TelraRix.Extension;

namespace Views
{
    /// <summary>
    /// Interaction logic for MainWindow3.xaml
    /// </summary>
    public partial class MainWindow3 : SizeRestoringWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MainWindow3"/> class.
        /// </summary>
        public MainWindow3()
            : base(SizeToContent.WidthAndHeight, false, false)
        {
            // Logging runs before InitializeComponent, so the event is recorded even if loading
            // the XAML throws.
            AppActions.LogUiEvent(TelraRix.TrackerData.DecodeString2(306486304), null);
            this.InitializeComponent();
            // The window icon is set after InitializeComponent, so it is applied on top of
            // whatever the XAML defines.
            this.Icon = AppActions.LoadDefaultImage();
            ((TelraRixApp)Application.Current).NextCheckTime = DateTime.Now;
        }

        /// <summary>
        /// Each link button passes the address it opens to AppActions.OpenPageInBrowser; only the
        /// forums button takes its address from settings, so it can change without a rebuild.
        /// </summary>
        private void LinkButton1_Click(object sender, RoutedEventArgs e)
        {
            AppActions.OpenPageInBrowser(TelraRix.TrackerData.DecryptString2(1140769719));
            // Marking the click handled stops it bubbling to parent elements of the button.
            e.Handled = true;
        }

        private void LinkButton2_Click(object sender, RoutedEventArgs e)
        {
            AppActions.OpenPageInBrowser(TelraRix.TrackerData.DecryptString4(481311844));
            e.Handled = true;
        }

        private void ForumsButton_Click(object sender, RoutedEventArgs e)
        {
            AppActions.OpenPageInBrowser(TelraRix.Properties.Settings.Default.ForumsUrl);
            e.Handled = true;
        }

        private void LinkButton4_Click(object sender, RoutedEventArgs e)
        {
            AppActions.OpenPageInBrowser(TelraRix.TrackerData.DecodeString5(30271538));
            e.Handled = true;
        }

        private void LinkButton5_Click(object sender, RoutedEventArgs e)
        {
            AppActions.OpenPageInBrowser(TelraRix.TrackerData.DecodeString3(361327152));
            e.Handled = true;
        }

        private void LinkButton6_Click(object sender, RoutedEventArgs e)
        {
            AppActions.OpenPageInBrowser(TelraRix.TrackerData.DecryptString(747579446));
            e.Handled = true;
        }

        private void LinkButton7_Click(object sender, RoutedEventArgs e)
        {
            AppActions.OpenPageInBrowser(TelraRix.TrackerData.DecodeString4(1906302050));
            e.Handled = true;
        }

        private void DonateImage_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Opens the donate message for PayPal; the image has no Click event, so the left
            // button release stands in for it.
            AppActions.OpenDonatePage(TelraRix.PaymentSites.PayPal, false, false);
            e.Handled = true;
        }

        internal static void AddTextChangedHandler(global::System.Windows.Controls.Primitives.TextBoxBase textBox, global::System.Windows.Controls.TextChangedEventHandler handler, int key1, int key2)
        {
            textBox.TextChanged += handler;
        }

        /// <summary>
        /// Two string tests share this helper: XOR 6 matches value as a regular expression against input,
        /// any other key pair (5 at the call sites) tests whether input contains value.
        /// </summary>
        internal static bool ContainsOrMatch(string input, string value, int key1, int key2)
        {
            return (key1 ^ key2) == 6 ? global::System.Text.RegularExpressions.Regex.IsMatch(input, value) : input.Contains(value);
        }

        /// <summary>
        /// Two site patterns share this helper: XOR 6 returns TrackersURLPattern, any other key pair (7 at
        /// the call site) CommentsURLPattern.
        /// </summary>
        internal static string GetUrlPattern(global::TelraRix.Definition.SearchSite site, int key1, int key2)
        {
            return (key1 ^ key2) == 6 ? site.TrackersURLPattern : site.CommentsURLPattern;
        }

        internal static void LockObject(object syncRoot, int key1, int key2)
        {
            global::System.Threading.Monitor.Enter(syncRoot);
        }

        internal static int ParseInt32(string text, int defaultValue, int key1, int key2)
        {
            return global::TelraRix.Extension.StringExtension.SafeToInt32(text, defaultValue);
        }

        internal static void SetAppJumpList(global::System.Windows.Application application, global::Microsoft.Windows.Shell.JumpList jumpList, int key1, int key2)
        {
            global::Microsoft.Windows.Shell.JumpList.SetJumpList(application, jumpList);
        }

        internal static void SetProtocolVersion(global::System.Net.HttpWebRequest request, global::System.Version version, int key1, int key2)
        {
            request.ProtocolVersion = version;
        }

        /// <summary>
        /// Two request flags share this helper: XOR 87 sets Portable, any other key pair (88 at the call
        /// site) LogOff.
        /// </summary>
        internal static void SetRequestFlag(global::TelraRix.Definition.ConnectRequest request, bool value, int key1, int key2)
        {
            if ((key1 ^ key2) == 87) request.Portable = value; else request.LogOff = value;
        }

        internal static void SetUseIP(global::TelraRix.Definition.SearchSite site, bool value, int key1, int key2)
        {
            site.UseIP = value;
        }

        internal static string ToLowerCase(string text, int key1, int key2)
        {
            return text.ToLower();
        }
    }
}
