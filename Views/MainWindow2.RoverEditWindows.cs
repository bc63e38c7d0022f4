/*
 * Command handlers on the main window open search-filter windows for the rovers chosen in
 * RoversDataGrid and decide when those commands are enabled. Each open path first scans
 * Application.Current.Windows for a SearchFilterWindow whose Tag matches the request, and
 * activates that window instead of opening a second one. Before creating a window, it checks that
 * the app has at least one search site and at least one format ending; if not, it shows an
 * information message. The CanExecute handlers enable commands based on IsAutoStart and on how
 * many grid rows are selected.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Input;
using TelraRix;
using TelraRix.Extension;

namespace Views
{
    public partial class MainWindow2 : MainWindow5
    {
        #region Commands
        /// <summary>
        /// Proceeds only when neither the advanced-search purchase check nor the rovers-per-file
        /// purchase check returns true. If either returns true, no window opens, but the event is
        /// still marked handled.
        /// </summary>
        private void OnAdvancedSearchExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            bool duplicate = false;
            if (!AppActions.TryHandlePurchase(PurchaseReason.AdvancedSearch, this) && !AppActions.TryHandlePurchase(PurchaseReason.RoversPerFile, this))
            {
                duplicate = false;
                // The plain advanced-search window is the SearchFilterWindow with a null Tag.
                // Windows opened for rovers carry a string Tag, so they are not matched here.
                foreach (Window window in Application.Current.Windows)
                {
                    if (window is SearchFilterWindow)
                    {
                        if (window.Tag == null)
                        {
                            duplicate = true;
                            window.Activate();
                            break;
                        }
                    }
                }
                if (!duplicate)
                {
                    TelraRixApp app = (TelraRixApp)Application.Current;
                    // Both lists must be non-null and non-empty. For example, two sites with zero
                    // endings still shows the message instead of opening a window.
                    if (app.SearchSites == null || app.SearchSites.Count < 1 || app.FormatEndings == null || app.FormatEndings.Count < 1)
                    {
                        MessageWindow.Show(this, TrackerData.DecodeString3(361327223), TrackerData.DecryptString3(1354512696), MessageBoxImage.Information, null, null, null, null, null, false);
                    }
                    else
                    {
                        WindowExtension.Show(new SearchFilterWindow(), null);
                    }
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Enabled only when IsAutoStart is true and at least one row is selected. A null grid
        /// disables the command.
        /// </summary>
        private void OnSelectionCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (!((TelraRixApp)Application.Current).IsAutoStart)
            {
                e.CanExecute = false;
            }
            else if (RoversDataGrid == null || RoversDataGrid.SelectedItems.Count < 1)
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = true;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Opens one window per selected rover, so selecting three rovers can open up to three
        /// windows. The null check on e at the end allows a call with null arguments.
        /// </summary>
        private void OnOpenRoversExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            RoverData thisrover;
            bool duplicate = false;
            foreach (RoverData data in RoversDataGrid.SelectedItems)
            {
                thisrover = data;
                // Reset for each rover, so a match found for an earlier rover does not suppress
                // opening windows for later ones.
                duplicate = false;
                foreach (Window window in Application.Current.Windows)
                {
                    // A window counts as already open only when its title ends with the rover's
                    // Search text and its Tag equals the rover's GUID.
                    if (window is SearchFilterWindow && window.Title.EndsWith(thisrover.Search))
                    {
                        if (window.Tag != null && window.Tag is string)
                        {
                            if ((string)window.Tag == thisrover.GUID)
                            {
                                duplicate = true;
                                window.Activate();
                                break;
                            }
                        }
                    }
                }
                if (!duplicate)
                {
                    TelraRixApp app = (TelraRixApp)Application.Current;
                    if (app.SearchSites == null || app.SearchSites.Count < 1 || app.FormatEndings == null || app.FormatEndings.Count < 1)
                    {
                        MessageWindow.Show(this, TrackerData.DecryptString3(1354512703), TrackerData.DecodeString3(361327222), MessageBoxImage.Information, null, null, null, null, null, false);
                    }
                    else
                    {
                        WindowExtension.Show(new SearchFilterWindow(thisrover), null);
                    }
                }
            }
            if (e != null)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same gate as OnSelectionCanExecute, except it needs at least two selected rows; a single
        /// selection leaves it disabled.
        /// </summary>
        private void OnMultiSelectCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (!((TelraRixApp)Application.Current).IsAutoStart)
            {
                e.CanExecute = false;
            }
            else if (RoversDataGrid == null || RoversDataGrid.SelectedItems.Count < 2)
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = true;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Opens one window for the whole selection. The window's key is every selected GUID
        /// concatenated with no separator, in the grid's SelectedItems order, and it is passed to
        /// the new window with the list.
        /// </summary>
        private void OnEditSelectedRoversExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            StringBuilder builder = new StringBuilder();
            List<RoverData> list = new List<RoverData>();

            foreach (RoverData rover in RoversDataGrid.SelectedItems)
            {
                list.Add(rover);
                builder.Append(rover.GUID);
            }

            bool duplicate = false;
            foreach (Window window in Application.Current.Windows)
            {
                if (window is SearchFilterWindow)
                {
                    if (window.Tag != null && window.Tag is string)
                    {
                        // The match depends on order: the same rovers in a different selection
                        // order build a different key, so another window opens.
                        if ((string)window.Tag == builder.ToString())
                        {
                            duplicate = true;
                            window.Activate();
                            break;
                        }
                    }
                }
            }

            if (!duplicate)
            {
                TelraRixApp app = (TelraRixApp)Application.Current;
                if (app.SearchSites == null || app.SearchSites.Count < 1 || app.FormatEndings == null || app.FormatEndings.Count < 1)
                {
                    MessageWindow.Show(this, TrackerData.DecryptString4(481311783), TrackerData.DecryptString(747579464), MessageBoxImage.Information, null, null, null, null, null, false);
                }
                else
                {
                    WindowExtension.Show(new SearchFilterWindow(list, builder.ToString()), null);
                }
            }

            if (e != null)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Unlike the other CanExecute handlers, this checks only that at least one row is
        /// selected, not IsAutoStart.
        /// </summary>
        private void OnHasItemsCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (RoversDataGrid == null || RoversDataGrid.SelectedItems.Count < 1)
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = true;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Does nothing when the grid is null or nothing is selected; otherwise it calls
        /// DeleteRover with null sender and null arguments.
        /// </summary>
        public void DeleteSelectedRovers()
        {
            if (RoversDataGrid != null && RoversDataGrid.SelectedItems.Count >= 1)
            {
                DeleteRover(null, null);
            }
        }

        #endregion
    }
}
