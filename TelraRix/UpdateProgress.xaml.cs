/*
 * Shows a progress window for a known number of update steps. Each AddOneToProgress call sets the
 * bar to progress/total percent. When the count equals the total exactly, it queues a close on the
 * application dispatcher. FinishProgress instead jumps straight to 100 and queues a close whatever
 * the count. Both deferred closes do nothing when there is no application or main window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Views;

namespace TelraRix
{
    /// <summary>
    /// Interaction logic for UpdateProgress.xaml
    /// </summary>
    public partial class UpdateProgress
    {
        int progress;
        int totalUpdates;

        public UpdateProgress(int totalUpdates) : base(SizeToContent.Height, false, false)
        {
            AppActions.LogUiEvent("Update Register Log", null);

            this.Icon = AppActions.LoadDefaultImage();

            this.totalUpdates = totalUpdates;

            InitializeComponent();
        }

        public void AddOneToProgress()
        {
            progress++;

            // The double cast avoids integer division, which would show 0 until the end; with 4
            // updates, three calls give 75. A total of 0 divides to infinity, and progress never
            // equals it, so only FinishProgress closes the window.
            progressBar.Value = ((double)progress / totalUpdates) * 100;
                
            // The equality check means calls past the total queue no further close; BeginInvoke
            // runs the close later on the dispatcher rather than inside this call.
            if (Application.Current != null && progress == totalUpdates) Application.Current.Dispatcher.BeginInvoke(new Action(closeForm));
        }

        public void FinishProgress()
        {
            progressBar.Value = 100;

            if (Application.Current != null) Application.Current.Dispatcher.BeginInvoke(new Action(finishProgress));
        }

        void closeForm()
        {
            // Skips closing if the application or its main window has already gone while the close
            // was queued.
            if (Application.Current == null || Application.Current.MainWindow is null)
                return;

            Close();
        }

        void finishProgress()
        {
            if (Application.Current == null || Application.Current.MainWindow is null)
                return;

            Close();
        }

        internal static void AddGesture(global::System.Windows.Input.InputGestureCollection gestures, global::System.Windows.Input.InputGesture gesture, int key1, int key2)
        {
            gestures.Add(gesture);
        }

        internal static bool EndsWithSafe(string text, string ending, int key1, int key2)
        {
            return global::TelraRix.Extension.StringExtension.SafeEndsWith(text, ending);
        }

        internal static global::System.Windows.Media.Color GetAccentColor(int key1, int key2)
        {
            return global::System.Windows.Media.Colors.Orange;
        }

        internal static object GetEventSource(global::System.Windows.RoutedEventArgs e, int key1, int key2)
        {
            // OriginalSource is the element the event first hit, which may be inside the control
            // that raised it.
            return e.OriginalSource;
        }

        internal static global::System.Drawing.Icon GetInfoIcon(int key1, int key2)
        {
            return global::System.Drawing.SystemIcons.Information;
        }

        internal static bool IsDownloadable(global::TelraRix.Definition.ConnectResponse response, int key1, int key2)
        {
            return response.CanDownload;
        }

        internal static bool IsOnDispatcherThread(global::System.Windows.Threading.Dispatcher dispatcher, int key1, int key2)
        {
            // CheckAccess is true only when the calling thread is the dispatcher's own thread.
            return dispatcher.CheckAccess();
        }

        internal static string RegexReplace(string input, string pattern, string replacement, global::System.Text.RegularExpressions.RegexOptions options, int key1, int key2)
        {
            return global::System.Text.RegularExpressions.Regex.Replace(input, pattern, replacement, options);
        }
    }
}
