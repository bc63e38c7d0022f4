/*
 * Shows a shutdown window that logs when it opens and refuses to close until its closing flag is
 * set, unless there is no application or main window. SavingTrf turns the progress bar from
 * indeterminate into a fill from 0 to 100, with a duration that grows with the torrent count. When
 * the value reaches 100, the ValueChanged handler makes the bar indeterminate again and shows
 * countText. The static helpers are thin wrappers around framework calls.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Animation;
using Views;

namespace TelraRix
{
    public partial class ShuttingDown : Window
    {
        /// <summary>
        /// Callers must set this to true before calling Close while an application and main window
        /// exist; otherwise Window_Closing cancels the close.
        /// </summary>
        public bool closing = false;

        public ShuttingDown()
        {
            AppActions.LogUiEvent("Shutting Down Loaded", null);

            InitializeComponent();

            Closing += Window_Closing;

            Icon = AppActions.LoadDefaultImage();
        }

        public void SavingTrf(int torrentsCount)
        {
            // With 2000 torrents, an initialized application gets 0.0005 * 2000 + 1 = 2 seconds
            // and an uninitialized one gets 1.5 seconds; zero torrents gives 1 second either way.
            Duration animationDuration = ((TelraRixApp)Application.Current).IsInitialized ?
                new Duration(System.TimeSpan.FromSeconds(0.0005 * torrentsCount + 1)) :
                new Duration(System.TimeSpan.FromSeconds(0.00025 * torrentsCount + 1));
            DoubleAnimation animation = new DoubleAnimation(100, animationDuration);

            headerText.Text = "Saving log...";

            savingProgress.IsIndeterminate = false;
            // Resetting to 0 first means the animation, which has no From value, fills up from 0.
            savingProgress.Value = 0;

            savingProgress.BeginAnimation(System.Windows.Controls.ProgressBar.ValueProperty, animation);
            // Each call adds another subscription, but the handler only sets the same values, so
            // repeated calls give the same result.
            savingProgress.ValueChanged += ProgressBar_ValueChanged;
        }

        void ProgressBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The exact comparison works because the animation holds its final To value of 100
            // when it ends.
            if (savingProgress.Value == 100)
            {
                savingProgress.IsIndeterminate = true;
                countText.Visibility = Visibility.Visible;
            }
        }

        void Window_Closing(object sender, CancelEventArgs e)
        {
            // Without an application or main window, the close is not cancelled, so the window can
            // always go away.
            if (Application.Current == null || Application.Current.MainWindow is null) return;

            AppActions.LogUiEvent("Closing Shut Down", null);
            if (closing) return;

            e.Cancel = true;
        }

        /// <summary>
        /// Draws the frame into a GDI icon by way of a PNG copy. A null frame gives null.
        /// </summary>
        internal static global::System.Drawing.Icon ConvertFrameToIcon(global::System.Windows.Media.Imaging.BitmapFrame frame, int key1, int key2)
        {
            if (frame == null)
            {
                return null;
            }
            var encoder = new global::System.Windows.Media.Imaging.PngBitmapEncoder();
            encoder.Frames.Add(global::System.Windows.Media.Imaging.BitmapFrame.Create(frame));
            using (var stream = new global::System.IO.MemoryStream())
            {
                encoder.Save(stream);
                // Rewinds the stream so the Bitmap decodes the PNG from its first byte.
                stream.Position = 0;
                using (var bitmap = new global::System.Drawing.Bitmap(stream))
                {
                    return global::System.Drawing.Icon.FromHandle(bitmap.GetHicon());
                }
            }
        }

        internal static void DemandPermission(global::System.Security.CodeAccessPermission permission, int key1, int key2)
        {
            permission.Demand();
        }

        internal static int GetOpenWindowCount(global::System.Windows.WindowCollection windows, int key1, int key2)
        {
            return windows.Count;
        }

        internal static string JoinStrings(string[] values, int key1, int key2)
        {
            // string.Concat treats null elements as empty strings.
            return string.Concat(values);
        }
    }
}
