/*
 * A diagnostic window that shows the application's content length and offers four buttons: queue
 * an error report, save definitions and options, save options only, or open the event log. Each
 * button handler returns early unless the application and its main window exist, then closes this
 * window before doing its work. Both save buttons pass a callback to AppActions, and the callback
 * posts the real work to the dispatcher, where a message is shown and settings are written through
 * the options windows. The static helpers at the end each wrap a single property access or call.
 */
using System;
using System.Windows;
using System.Windows.Input;
using TelraRix.Extension;
using Views;

namespace TelraRix
{
    public partial class Debug : SizeRestoringWindow
    {
        public Debug()
            : base(SizeToContent.WidthAndHeight, false, false)
        {
            AppActions.LogUiEvent(TrackerData.DecodeString2(306486576), null);
            InitializeComponent();
            Icon = AppActions.LoadDefaultImage();
            // The cast assumes the running application is a TelraRixApp and throws
            // InvalidCastException otherwise.
            OutputTextBox.Text = ((TelraRixApp)Application.Current).ContentLength.ToString();
            // Lets Escape close the window, handled by OnKeyUp below.
            KeyUp += OnKeyUp;
        }

        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                Close();
        }

        private void OnSendReportClick(object sender, RoutedEventArgs e)
        {
            // The result messages are owned by the main window, so without one there is nothing to
            // show them on and the button does nothing.
            if (Application.Current == null || Application.Current.MainWindow == null)
                return;

            // The window is closed first, so the result message appears after it has gone.
            Close();

            // The boolean result selects one of two information messages.
            if (AppActions.QueueErrorReport((Event)null, false, true, true, true))
            {
                MessageWindow.Show(Application.Current.MainWindow, TrackerData.DecryptString3(1354512514), TrackerData.DecodeString3(361327553),
                    MessageBoxImage.Information, null, null, null, null, null, false);
            }
            else
            {
                MessageWindow.Show(Application.Current.MainWindow, TrackerData.DecryptString2(1140769383), TrackerData.DecodeString4(1906302244),
                    MessageBoxImage.Information, null, null, null, null, null, false);
            }

            e.Handled = true;
        }

        private void OnSaveAllClick(object sender, RoutedEventArgs e)
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
                return;

            Close();
            // BeginSaveAll is only a callback. When AppActions invokes it, it re-posts SaveAll to
            // the dispatcher, so the message and saving always run on the UI thread.
            AppActions.ResetSettingsInBackground(new Action(BeginSaveAll));
            e.Handled = true;
        }

        private void OnSaveSettingsClick(object sender, RoutedEventArgs e)
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
                return;

            Close();
            AppActions.QueueSettingsReset(new Action(BeginSaveSettings), false, (Exception)null);
            e.Handled = true;
        }

        private void OnEventLogClick(object sender, RoutedEventArgs e)
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
                return;

            Close();

            bool found = false;
            // An existing event log window is reused by activating the first one found, so a
            // second one is not opened.
            foreach (Window window in Application.Current.Windows)
            {
                if (window is EventLogWindow)
                {
                    found = true;
                    window.Activate();
                    break;
                }
            }

            if (!found)
            {
                var eventLog = new EventLogWindow();
                // An auto-started application shows Information-level status events, and any other
                // start shows Log level.
                if (((TelraRixApp)Application.Current).IsAutoStart)
                    eventLog.StatusEventLevel = EventLevels.Information;
                else
                    eventLog.StatusEventLevel = EventLevels.Log;

                WindowExtension.Show(eventLog, null);
            }

            e.Handled = true;
        }

        private void BeginSaveAll()
        {
            if (Application.Current == null)
                return;

            // BeginInvoke queues SaveAll with no arguments and returns without waiting for it.
            Application.Current.Dispatcher.BeginInvoke(new Action(SaveAll), new object[0]);
        }

        private void SaveAll()
        {
            // This is checked again because the application or main window may be gone by the time
            // the queued call runs.
            if (Application.Current == null || Application.Current.MainWindow == null)
                return;

            MessageWindow.Show(Application.Current.MainWindow, TrackerData.DecryptString3(1354512513), TrackerData.DecodeString3(361327552),
                MessageBoxImage.Information, null, null, null, null, null, false);

            ((MainWindow2)Application.Current.MainWindow).SaveDefinitions(true);
            // Options are saved after the definitions, so one save-all writes both.
            SaveOptions();
        }

        private void BeginSaveSettings()
        {
            if (Application.Current == null)
                return;

            Application.Current.Dispatcher.BeginInvoke(new Action(SaveSettings), new object[0]);
        }

        private void SaveSettings()
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
                return;

            MessageWindow.Show(Application.Current.MainWindow, TrackerData.DecryptString4(481312173), TrackerData.DecryptString(747579877),
                MessageBoxImage.Information, null, null, null, null, null, false);

            SaveOptions();
        }

        private void SaveOptions()
        {
            bool found = false;
            // Every open OptionsWindow first reloads its controls and then saves with false. The
            // hidden window below instead saves with true.
            foreach (Window window in Application.Current.Windows)
            {
                var options = window as OptionsWindow;
                if (options != null)
                {
                    found = true;
                    options.LoadSettingsControls();
                    options.SaveSettings(false);
                }
            }

            if (found)
                return;

            // an invisible options window does the saving when none is open
            var hidden = new OptionsWindow
            {
                Width = 0d,
                Height = 0d,
                WindowStyle = WindowStyle.None,
                ShowInTaskbar = false,
                ShowActivated = false
            };

            // With zero size, no border, no taskbar entry and no activation, the temporary window
            // is never seen. It is owned by this window's Owner.
            WindowExtension.Show(hidden, Owner);
            // The window is only needed for the save, so it is closed right after saving.
            hidden.SaveSettings(true);
            hidden.Close();
        }

        internal static void EnsureDirectory(string path, int key1, int key2)
        {
            // Directory.CreateDirectory also creates missing parent folders and does nothing if
            // the folder already exists.
            global::System.IO.Directory.CreateDirectory(path);
        }

        internal static global::System.Windows.Controls.Primitives.GeneratorStatus GetGeneratorStatus(global::System.Windows.Controls.ItemContainerGenerator generator, int key1, int key2)
        {
            return generator.Status;
        }

        internal static int GetInUseThreads(global::Amib.Threading.SmartThreadPool pool, int key1, int key2)
        {
            // Returns the pool's count of threads currently in use.
            return pool.InUseThreads;
        }

        internal static bool GetUseIP(global::TelraRix.Definition.SearchSite site, int key1, int key2)
        {
            return site.UseIP;
        }

        internal static void SetJumpTaskTitle(global::Microsoft.Windows.Shell.JumpTask task, string title, int key1, int key2)
        {
            task.Title = title;
        }

        internal static void SetPostMessage(global::TelraRix.Definition.FacebookPost post, string message, int key1, int key2)
        {
            // Writes the message field directly on the post object.
            post.message = message;
        }

        internal static void StopTimer(global::System.Timers.Timer timer, int key1, int key2)
        {
            timer.Stop();
        }
    }
}
