/*
 * Handles the main window's view switching, its website links and mouse clicks on the results
 * grid. The two view commands toggle opposite sets of grids, menu items and buttons. Each stores a
 * selected-tab value in Settings, saves the settings, then queues a focus call on the dispatcher.
 * The link handlers share one pattern: they need a running application with a main window, and
 * they open a URL from Settings only when it is non-empty. The results-grid handler walks the
 * visual tree to find the clicked row's RoverData, then opens or selects it.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Windows.Controls;
using TelraRix;
using TelraRix.Extension;
using TelraRix.Properties;

namespace Views
{
    public partial class MainWindow2 : MainWindow5
    {
        #region Command handlers

        /// <summary>
        /// Starts an update check through CheckForUpdates with this window as an argument. Marking
        /// the event handled stops it from bubbling to parent elements.
        /// </summary>
        private void OnCheckDefinitionUpdatesClick(object sender, RoutedEventArgs e)
        {
            CheckForUpdates(true, this, null, true, null);
            // The null check lets code call this handler directly with null event arguments.
            if (e != null)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The refresh command is always enabled. Setting Handled keeps ancestors from overriding
        /// CanExecute.
        /// </summary>
        private void CanExecuteRefresh(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        /// <summary>
        /// Shows the details grid and hides the search-only menu entries and buttons. Every
        /// visibility set here is the reverse of ExecuteShowSearchView, so switching back and forth
        /// restores each view's layout.
        /// </summary>
        private void ExecuteShowTorrentsView(object sender, ExecutedRoutedEventArgs e)
        {
            RoversGrid.Visibility = Visibility.Collapsed;
            DetailsGrid2.Visibility = Visibility.Visible;
            SearchViewMenuItem.IsChecked = false;
            TorrentsViewMenuItem.IsChecked = true;
            MenuSeparator2.Visibility = Visibility.Collapsed;
            ExportMenuItem.Visibility = Visibility.Collapsed;
            ImportMenuItem.Visibility = Visibility.Collapsed;
            MenuSeparator.Visibility = Visibility.Collapsed;
            ExitButton.Visibility = Visibility.Collapsed;
            ClearButton3.Visibility = Visibility.Collapsed;
            // SelectedTab and the list selection sync run before SaveSettings so that both are in
            // the saved state.
            Settings.Default.SelectedTab = TrackerData.DecryptString4(481311772);
            SyncListSelectionFromGrid();
            AppActions.SaveSettings();
            if (Application.Current != null)
            {
                // BeginInvoke queues the focus change to run after this command handler returns
                // rather than inside it.
                Application.Current.Dispatcher.BeginInvoke(new Action(FocusMainElement));
            }
            if (e != null)
            {
                e.Handled = true;
            }
        }

        private void CanExecuteShowSearch(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        /// <summary>
        /// Mirror of ExecuteShowTorrentsView: it shows the search grid and the export, import, exit
        /// and clear controls, and unchecks the torrents menu item.
        /// </summary>
        private void ExecuteShowSearchView(object sender, ExecutedRoutedEventArgs e)
        {
            DetailsGrid2.Visibility = Visibility.Collapsed;
            RoversGrid.Visibility = Visibility.Visible;
            TorrentsViewMenuItem.IsChecked = false;
            SearchViewMenuItem.IsChecked = true;
            MenuSeparator2.Visibility = Visibility.Visible;
            ExportMenuItem.Visibility = Visibility.Visible;
            ImportMenuItem.Visibility = Visibility.Visible;
            MenuSeparator.Visibility = Visibility.Visible;
            ExitButton.Visibility = Visibility.Visible;
            ClearButton3.Visibility = Visibility.Visible;
            // The tab value here comes from a different TrackerData call than the one in the
            // torrents view.
            Settings.Default.SelectedTab = TrackerData.DecodeString5(30271593);
            AppActions.SaveSettings();
            if (Application.Current != null)
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(FocusSecondaryElement));
            }
            if (e != null)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The settings command is always enabled, as with refresh.
        /// </summary>
        private void CanExecuteShowSettings(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        /// <summary>
        /// Passes null event arguments, so LoadServiceWindows skips its own Handled step, and this
        /// handler marks the command handled itself.
        /// </summary>
        private void ExecuteShowServices(object sender, ExecutedRoutedEventArgs e)
        {
            LoadServiceWindows(this, null);
            e.Handled = true;
        }

        /// <summary>
        /// Keeps the service window to a single instance: an open MainWindow4 is brought to the
        /// front, otherwise a new one is created and shown.
        /// </summary>
        private void LoadServiceWindows(object sender, RoutedEventArgs e)
        {
            bool found = false;
            // The loop stops at the first MainWindow4 in Application.Windows order, so any later
            // instances are left alone.
            foreach (Window window in Application.Current.Windows)
            {
                if (window is MainWindow4)
                {
                    found = true;
                    window.Activate();
                    break;
                }
            }
            if (!found)
            {
                WindowExtension.Show(new MainWindow4(), null);
            }
            if (e != null)
            {
                e.Handled = true;
            }
        }

        #endregion

        #region Link handlers

        /// <summary>
        /// When there is no application or main window, the handler returns before marking the
        /// event handled, so the click keeps routing.
        /// </summary>
        public void OnPayPalClick(object sender, MouseButtonEventArgs e)
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
            {
                return;
            }
            // Unlike the other link handlers, this one checks no URL in Settings before opening
            // the donate page.
            AppActions.OpenDonatePage(PaymentSites.PayPal, false, false);
            if (e != null)
            {
                e.Handled = true;
            }
        }

        public void OnHomePageClick(object sender, MouseButtonEventArgs e)
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
            {
                return;
            }
            // A null or empty HomePageUrl opens nothing, but the click is still marked handled.
            if (!string.IsNullOrEmpty(Settings.Default.HomePageUrl))
            {
                AppActions.OpenPageInBrowser(Settings.Default.HomePageUrl);
            }
            if (e != null)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same guard and empty-URL rule as the home page link, using ContactUrl.
        /// </summary>
        public void OnContactClick(object sender, MouseButtonEventArgs e)
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(Settings.Default.ContactUrl))
            {
                AppActions.OpenPageInBrowser(Settings.Default.ContactUrl);
            }
            if (e != null)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same pattern, using ForumsUrl.
        /// </summary>
        public void OnForumsClick(object sender, MouseButtonEventArgs e)
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(Settings.Default.ForumsUrl))
            {
                AppActions.OpenPageInBrowser(Settings.Default.ForumsUrl);
            }
            if (e != null)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same pattern, using FacebookUrl.
        /// </summary>
        public void OnFacebookClick(object sender, MouseButtonEventArgs e)
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(Settings.Default.FacebookUrl))
            {
                AppActions.OpenPageInBrowser(Settings.Default.FacebookUrl);
            }
            if (e != null)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same pattern, using TwitterUrl.
        /// </summary>
        public void OnTwitterClick(object sender, MouseButtonEventArgs e)
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(Settings.Default.TwitterUrl))
            {
                AppActions.OpenPageInBrowser(Settings.Default.TwitterUrl);
            }
            if (e != null)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same pattern, using YoutubeUrl.
        /// </summary>
        public void OnYoutubeClick(object sender, MouseButtonEventArgs e)
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(Settings.Default.YoutubeUrl))
            {
                AppActions.OpenPageInBrowser(Settings.Default.YoutubeUrl);
            }
            if (e != null)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same pattern, using AlternativeToUrl.
        /// </summary>
        public void OnAlternativeToClick(object sender, MouseButtonEventArgs e)
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(Settings.Default.AlternativeToUrl))
            {
                AppActions.OpenPageInBrowser(Settings.Default.AlternativeToUrl);
            }
            if (e != null)
            {
                e.Handled = true;
            }
        }

        #endregion

        #region Results grid

        /// <summary>
        /// Runs only when the application's IsAutoStart flag is true. Otherwise the grid's default
        /// mouse handling applies unchanged.
        /// </summary>
        public void OnResultsMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!((TelraRixApp)Application.Current).IsAutoStart)
            {
                return;
            }

            // Climbs from the clicked visual to the nearest DataGridRow or MainPanel. If it
            // reaches the tree root first, the result is null.
            DependencyObject source = (DependencyObject)e.OriginalSource;
            while (source != null && !(source is DataGridRow) && !(source is MainPanel))
            {
                source = VisualTreeHelper.GetParent(source);
            }
            // A click that is not inside a row or panel is ignored.
            if (source == null)
            {
                return;
            }

            FrameworkElement element = source as FrameworkElement;
            // The rover is null when the found element's DataContext is not a RoverData.
            RoverData rover = element.DataContext as RoverData;

            // On a double-click, the clicked row is made part of the selection and the selected
            // rovers are opened.
            if (e.ClickCount == 2)
            {
                // Example: if three rows are selected and one of them is double-clicked, all three
                // stay selected and open. Double-clicking an unselected row replaces the selection
                // with that row alone.
                if (!RoversDataGrid.SelectedItems.Contains(rover))
                {
                    RoversDataGrid.SelectedItem = rover;
                }
                // Null arguments call the open handler directly rather than through command
                // routing.
                OnOpenRoversExecuted(null, null);
                if (e != null)
                {
                    e.Handled = true;
                }
                return;
            }

            // A single click changes the selection only when the grid's current cell is already on
            // the clicked rover.
            DataGridCellInfo cell = RoversDataGrid.CurrentCell;
            if (cell.Item != (object)rover)
            {
                return;
            }
            // Ctrl or Shift clicks are left to the grid's own handling of extended selection.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl) ||
                Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
            {
                return;
            }
            // A plain click reduces a multi-row selection to the clicked rover.
            RoversDataGrid.SelectedItem = rover;
        }

        #endregion
    }
}
