/*
 * A WPF content control for one rover entry that shows a filter border while the pointer is over a
 * toggle border, and sends its button, double-click and right-click actions to the main window
 * when that window is a MainWindow2. Clicks inside the content grid are marked handled so they
 * don't reach those handlers.
 */
using System.Windows;
using System.Windows.Controls;
using TelraRix;

namespace Views
{
    /// <summary>
    /// Interaction logic for MainPanel.xaml
    /// </summary>
    public partial class MainPanel : ContentControl
    {
        public MainPanel()
        {
            // This must run first, because the handlers below use named elements it creates.
            InitializeComponent();

            this.ToggleBorder.MouseEnter += (s, e) =>
            {
                this.FilterBorder.Visibility = Visibility.Visible;
            };
            this.ToggleBorder.MouseLeave += (s, e) =>
            {
                this.FilterBorder.Visibility = Visibility.Collapsed;
            };

            this.ApplyButton.Click += (s, e) =>
            {
                // If the main window isn't a MainWindow2, the click does nothing but is still
                // marked handled.
                if ((System.Windows.Application.Current.MainWindow as MainWindow2) != null)
                {
                    (Application.Current.MainWindow as MainWindow2).RoverListBox2.SelectedItem = this.DataContext as RoverData;
                    (Application.Current.MainWindow as MainWindow2).DeleteSelectedRovers();
                }
                // Marking the click handled stops it from bubbling up to this control's own mouse
                // handlers.
                e.Handled = true;
            };

            this.MouseLeftButtonDown += (s, e) =>
            {
                // A ClickCount above one covers double and later clicks but not single clicks.
                if (e.ClickCount > 1)
                    if ((Application.Current.MainWindow as MainWindow2) != null)
                        (Application.Current.MainWindow as MainWindow2).OnResultsMouseDown(s, e);
            };
            this.MouseRightButtonUp += (s, e) =>
            {
                if ((Application.Current.MainWindow as MainWindow2) != null)
                    (Application.Current.MainWindow as MainWindow2).OnRoverGridContextMenu(s, e);
            };
            // Handling these events keeps clicks inside the grid from triggering the forwarding
            // above.
            this.ContentGrid.MouseLeftButtonUp += (s, e) =>
            {
                e.Handled = true;
            };
            this.ContentGrid.PreviewMouseRightButtonDown += (s, e) =>
            {
                e.Handled = true;
            };
            this.ContentGrid.PreviewMouseLeftButtonUp += (s, e) =>
            {
                e.Handled = true;
            };
            this.ContentGrid.PreviewMouseRightButtonUp += (s, e) =>
            {
                e.Handled = true;
            };
        }

        internal static int GetErrorCode(global::System.Exception exception, int key1, int key2)
        {
            // Returns the exception's HRESULT as an int.
            return global::System.Runtime.InteropServices.Marshal.GetHRForException(exception);
        }

        internal static global::System.Version GetVersion(global::System.Reflection.AssemblyName assemblyName, int key1, int key2)
        {
            return assemblyName.Version;
        }

        internal static string JoinThree(string first, string second, string third, int key1, int key2)
        {
            return string.Concat(first, second, third);
        }
    }
}
