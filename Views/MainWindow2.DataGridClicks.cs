/*
 * Handles mouse input on two grids. On the torrent grid, a double-click queues HandleDoubleClick
 * and a plain click narrows the selection to the clicked row. On the rovers grid, a right-click
 * shows either a row menu or a column chooser. Both click handlers walk up the visual tree from
 * the event source to find what was hit, then act on its data context. Toggling a column-chooser
 * item updates the stored hidden-column list, then ApplyColumnVisibility2 reloads that list so the
 * grid's columns match what was saved.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using TelraRix;

namespace Views
{
    public partial class MainWindow2 : MainWindow5
    {
        #region DataGrid Events

        void OnTorrentGridMouseDown(object sender, MouseButtonEventArgs e)
        {
            #region Data Collection

            DependencyObject source = (DependencyObject)UpdateProgress.GetEventSource(e, 478, 490);

            // The event source is usually an element inside a row, so parents are walked until the
            // row itself; a click outside any row ends at null and is ignored.
            while (source != null && !(source is Microsoft.Windows.Controls.DataGridRow))
                source = VisualTreeHelper.GetParent(source);

            if (source == null)
                return;

            #endregion

            Microsoft.Windows.Controls.DataGridRow row = source as Microsoft.Windows.Controls.DataGridRow;
            // torrent is null when the row's data context is not a TorrentData.
            var torrent = row.DataContext as TorrentData;

            if (e.ClickCount == 2)
            {
                // Keeps an existing multi-selection intact when the double-clicked row is already
                // part of it; otherwise the selection becomes just that row.
                if (!TorrentGrid.SelectedItems.Contains(torrent))
                    TorrentGrid.SelectedItem = torrent;

                // BeginInvoke runs HandleDoubleClick later on the dispatcher rather than inside
                // this mouse handler, so the selection set above is already applied.
                if (Application.Current != null)
                    Application.Current.Dispatcher.BeginInvoke(new Action(HandleDoubleClick), new object[0]);

                // Marking the event handled stops further routing of the double-click.
                e.Handled = true;
                return;
            }

            #region If user holds down shift or ctrl and clicks a row

            // Only a click on the grid's current item is handled here; with Ctrl or Shift held,
            // the grid's own multi-select behaviour is left alone.
            if (TorrentGrid.CurrentCell.Item != (object)torrent)
                return;

            if (Keyboard.IsKeyDown(Key.LeftCtrl))
                return;
            if (Keyboard.IsKeyDown(Key.RightCtrl))
                return;
            if (Keyboard.IsKeyDown(Key.LeftShift))
                return;
            if (Keyboard.IsKeyDown(Key.RightShift))
                return;

            #endregion

            #region If user doesn't hold down shift or ctrl and clicks a row

            // A plain click replaces any multi-selection with this single row.
            TorrentGrid.SelectedItem = torrent;

            #endregion
        }

        public void OnRoverGridContextMenu(object sender, MouseButtonEventArgs e)
        {
            #region Data collection

            DependencyObject source = (DependencyObject)UpdateProgress.GetEventSource(e, 586, 638);

            // The walk stops at the first row, MainPanel or column header, and which of these is
            // found chooses the menu shown below.
            while (source != null
                && !(source is Microsoft.Windows.Controls.DataGridRow)
                && !(source is MainPanel)
                && !(source is Microsoft.Windows.Controls.Primitives.DataGridColumnHeader))
                source = VisualTreeHelper.GetParent(source);

            if (source == null)
                return;

            #endregion

            if (source is Microsoft.Windows.Controls.DataGridRow || source is MainPanel)
            {
                #region If click was on a RoverData item

                RoverData rover = (source as FrameworkElement).DataContext as RoverData;

                // selectedRover keeps its previous value when the hit element's data context is
                // not a RoverData.
                if (rover != null)
                    selectedRover = rover;

                #endregion

                ContextMenu menu = (ContextMenu)SearchFilterWindow.FindResourceByKey(this, TrackerData.DecodeString5(30271592), 128, 250);

                Separator separator = null;
                MenuItem firstItem = null;
                MenuItem secondItem = null;

                #region Foreach object in ContextMenu items

                // Finds the optional separator and two items by name so their visibility can be
                // switched together.
                foreach (FrameworkElement item in menu.Items)
                {
                    if (item is MenuItem)
                    {
                        if (item.Name == TrackerData.DecodeString5(30271595))
                            firstItem = item as MenuItem;
                        else if (item.Name == TrackerData.DecodeString5(30271594))
                            secondItem = item as MenuItem;
                    }
                    else if (item is Separator)
                    {
                        if (item.Name == TrackerData.DecodeString6(2142990228))
                            separator = item as Separator;
                    }
                }

                #endregion

                #region show or hide optional items if necessary

                if ((separator != null && firstItem != null) || secondItem != null)
                {
                    // With TorrentsViewMenuItem checked, the optional entries are hidden;
                    // otherwise they are shown.
                    if (TorrentsViewMenuItem.IsChecked)
                    {
                        separator.Visibility = Visibility.Collapsed;
                        firstItem.Visibility = Visibility.Collapsed;
                        secondItem.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        separator.Visibility = Visibility.Visible;
                        firstItem.Visibility = Visibility.Visible;
                        secondItem.Visibility = Visibility.Visible;
                    }
                }

                menu.IsOpen = true;

                #endregion
            }
            else if (source is Microsoft.Windows.Controls.Primitives.DataGridColumnHeader)
            {
                #region Adds Columns to ColumnsAvailable

                // The menu is rebuilt on each right-click, so its check marks always reflect the
                // columns' current visibility.
                var columnsMenu = new ContextMenu();
                columnsMenu.Placement = PlacementMode.MousePoint;

                foreach (var column in RoversDataGrid.Columns)
                {
                    // One column, matched by header text, is left out of the chooser so it cannot
                    // be hidden from here.
                    if ((string)column.Header == TrackerData.DecodeString6(2142990231))
                        continue;

                    MenuItem columnItem = new MenuItem();
                    columnItem.Header = column.Header;
                    columnItem.IsCheckable = true;

                    if (column.Visibility == Visibility.Visible)
                        columnItem.IsChecked = true;
                    else
                        columnItem.IsChecked = false;

                    // The handler runs on the preview of mouse-up, before the checkable item
                    // toggles itself, so IsChecked still holds the state from before the click.
                    columnItem.PreviewMouseLeftButtonUp += OnColumnMenuItemClick;

                    columnsMenu.Items.Add(columnItem);
                }

                #endregion

                columnsMenu.IsOpen = true;
            }

            if (e != null)
                e.Handled = true;
        }

        void OnColumnMenuItemClick(object sender, MouseButtonEventArgs e)
        {
            #region Update hidden columns

            string header = (string)(sender as MenuItem).Header;
            List<string> hiddenColumns = AppActions.LoadRightHiddenColumns();

            // A checked item means the column was visible, so clicking it adds its header to the
            // hidden list; an unchecked item removes the header, making the column visible again.
            if ((sender as MenuItem).IsChecked)
                hiddenColumns.Add(header);
            else if (hiddenColumns != null && hiddenColumns.Count > 0)
                hiddenColumns.Remove(header);

            // Saving before ApplyColumnVisibility2 matters because that method reloads the list
            // from storage rather than receiving it.
            AppActions.SaveRightHiddenColumns(hiddenColumns);

            #endregion

            ApplyColumnVisibility2();
        }

        void ApplyColumnVisibility2()
        {
            #region Apply hidden columns

            var hiddenColumns = AppActions.LoadRightHiddenColumns();

            foreach (Microsoft.Windows.Controls.DataGridColumn column in RoversDataGrid.Columns)
            {
                // Columns are matched by header text, and any column not in the list is made
                // visible, so the stored list alone decides every column's state.
                if (hiddenColumns.Contains((string)column.Header))
                    column.Visibility = Visibility.Collapsed;
                else
                    column.Visibility = Visibility.Visible;
            }

            #endregion
        }

        #endregion
    }
}
