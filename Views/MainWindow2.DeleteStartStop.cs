/*
 * Handles the delete, start, stop and move-up commands for the rover list in the main window.
 * DeleteRover decides which rovers to act on, from either the grid selection or the context-menu
 * target. It can ask for confirmation, then passes them to RemoveRovers, which moves the list or
 * grid selection off each rover before removing it from the application model. The start and stop
 * handlers change Status on the selected rovers, and their CanExecute partners enable them only
 * when some selected rover is in the opposite state. Every path that changes rovers ends with
 * UpdateFilterCounts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TelraRix;
using TelraRix.Properties;

namespace Views {
    public partial class MainWindow2 : MainWindow5, System.Windows.Markup.IComponentConnector {

        void DeleteRover(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            bool areYouSure = false;

            // Holding either Shift key skips the confirmation dialog below, even when
            // ConfirmOnDeleteRover is on.
            if ((Keyboard.GetKeyStates(Key.LeftShift) & KeyStates.Down) > 0 || (Keyboard.GetKeyStates(Key.RightShift) & KeyStates.Down) > 0) {
                areYouSure = true;
            }

            List<RoverData> rovers;
            // ToList makes a separate list, so RemoveRovers can empty it without touching the
            // grid's own SelectedItems.
            List<RoverData> selected = RoversDataGrid.SelectedItems.Cast<RoverData>().ToList();

            // From the context menu, the right-clicked rover sets the scope. If it is part of the
            // grid selection, the whole selection is deleted; otherwise only that rover is.
            if (sender is System.Windows.Controls.ContextMenu && e.Source is MenuItem) {
                if (selectedRover == null) {
                    throw new Exception(TrackerData.DecryptString3(1354512702));
                }

                if (selected.Contains(selectedRover) == true) {
                    rovers = selected;
                }
                else {
                    rovers = new List<RoverData>();
                    rovers.Add(selectedRover);
                }
            }
            else {
                rovers = selected;
            }

            string labels = "";

            if (Settings.Default.ConfirmOnDeleteRover) {
                // Builds one label per line for the dialog, capped at 21 names. The break fires
                // after index 20 is added, so 30 rovers give 21 names followed by "...". Exactly
                // 21 rovers also get the "..." marker.
                for (int i = 0; i < rovers.Count; i++) {
                    labels = labels + rovers[i].Search + "\n";
                    if (i == 20) {
                        labels = labels + "...";
                        break;
                    }
                }
            }

            // labels stays empty when confirmation is off or no rovers were chosen, so the regex
            // pass is skipped in those cases.
            if (!string.IsNullOrEmpty(labels)) {
                labels = Regex.Replace(labels, TrackerData.DecodeString6(2142990222), TrackerData.DecodeString(1703544081));
            }

            if (Settings.Default.ConfirmOnDeleteRover) {
                if (areYouSure == false) {
                    var result = MessageWindow.ShowDialog(this, TrackerData.DecodeString4(1906302368) + labels, "", MessageBoxImage.Question, MessageBoxButton.YesNo, MessageBoxResult.Yes, null, null, null, false);
                    // Any answer other than Yes, including closing the dialog, cancels the delete
                    // but still marks the command handled.
                    if (result != MessageResult.Yes) {
                        if (e != null) {
                            e.Handled = true;
                        }
                        return;
                    }
                }
            }

            RemoveRovers(rovers);

            if (e != null) {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Removes each rover in p from the application model, logging a delete event first. p is
        /// emptied as it goes, so callers cannot reuse it afterward.
        /// </summary>
        private void RemoveRovers(List<RoverData> p) {
            if (p == null || p.Count < 1) { return; }

            bool structureChanged = false;

            // Each pass takes p[0] and removes it at the end, so the loop ends once p is empty.
            while (p.Count > 0) {
                RoverData rover = p[0];
                AppActions.LogRoverEvent(rover, LogTypes.delete, null);

                // The checked state of TorrentsViewMenuItem picks which control's selection is
                // adjusted: the list box when checked, otherwise the data grid.
                if (TorrentsViewMenuItem.IsChecked) {
                    // When the deleted rover is selected, selection moves to the next item, or to
                    // the previous one if the rover is last; a lone item keeps its selection.
                    // Example: deleting the selected item at index 4 of 5 sets SelectedIndex to 3.
                    if (RoverListBox2.SelectedItem == (object)rover) {
                        if ((object)rover == RoverListBox2.Items[RoverListBox2.Items.Count - 1]) {
                            if ((object)rover != RoverListBox2.Items[0]) {
                                RoverListBox2.SelectedIndex -= 1;
                                structureChanged = true;
                            }
                        }
                        else {
                            RoverListBox2.SelectedIndex += 1;
                            structureChanged = true;
                        }
                    }
                }
                else if (RoversDataGrid.SelectedItem == (object)rover) {
                    if ((object)rover == RoversDataGrid.Items[RoversDataGrid.Items.Count - 1]) {
                        if ((object)rover != RoversDataGrid.Items[0]) {
                            RoversDataGrid.SelectedIndex -= 1;
                            structureChanged = true;
                        }
                    }
                    else {
                        RoversDataGrid.SelectedIndex += 1;
                        structureChanged = true;
                    }
                }

                ((TelraRixApp)System.Windows.Application.Current).model.Rovers.Remove(rover);
                p.Remove(rover);
            }

            // SelectRover runs here only when no selection move happened above. It gets the
            // grid's current selection, which may be null.
            if (!structureChanged) {
                SelectRover(RoversDataGrid.SelectedItem as RoverData);
            }

            UpdateFilterCounts();

            // Saves only when at least one of the three save-on settings is enabled.
            if (Settings.Default.SaveOnRover || Settings.Default.SaveOnSearch || Settings.Default.SaveOnTorrent) {
                SaveRoversInBackground();
            }
        }

        /// <summary>
        /// Enables Start when at least one selected rover is Stopped. An empty or missing grid
        /// disables it.
        /// </summary>
        void CanStartRovers(object sender, CanExecuteRoutedEventArgs e) {
            if (RoversDataGrid == null || RoversDataGrid.SelectedItems.Count < 1) {
                e.CanExecute = false;
            }
            else {
                e.CanExecute = false;
                foreach (RoverData s in RoversDataGrid.SelectedItems) {
                    if (s.Status == Statuses.Stopped) {
                        e.CanExecute = true;
                        break;
                    }
                }
            }

            e.Handled = true;
        }

        void StartAllRovers(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            int ItemCount = 0;

            // Works on a snapshot of the selection, so the loop does not iterate SelectedItems
            // while rover statuses change.
            ObservableCollection<RoverData> oc = new ObservableCollection<RoverData>();

            foreach (RoverData item in RoversDataGrid.SelectedItems) {
                oc.Add(item);
            }

            for (ItemCount = 0; ItemCount < oc.Count; ItemCount++) {
                // Rovers already Started are skipped entirely, so they get no prompt.
                if (oc[ItemCount].Status == Statuses.Started) {
                    continue;
                }

                oc[ItemCount].Status = Statuses.Started;

                // The prompt appears only for rovers whose last search has finished and whose
                // DontStop flag is clear. One dialog is shown for each such rover.
                if (oc[ItemCount].LastRoverSearch.IsFinished == false) {
                    continue;
                }

                if (oc[ItemCount].DontStop == true) {
                    continue;
                }

                var result = MessageWindow.ShowDialog(this, TrackerData.DecodeString(1703543894), "", MessageBoxImage.Question, MessageBoxButton.YesNoCancel, MessageBoxResult.Yes, null, null, null, false);

                // Only Yes sets DontStop. No and Cancel leave it unchanged, and the rover stays
                // Started either way.
                if (result == MessageResult.Yes) {
                    oc[ItemCount].DontStop = true;
                }
            }
            UpdateFilterCounts();

            e.Handled = true;
        }

        /// <summary>
        /// Enables Stop when at least one selected rover is Started.
        /// </summary>
        void CanStopRovers(object sender, CanExecuteRoutedEventArgs e) {
            if (RoversDataGrid == null || RoversDataGrid.SelectedItems.Count < 1) {
                e.CanExecute = false;
            }
            else {
                e.CanExecute = false;
                foreach (RoverData s in RoversDataGrid.SelectedItems) {
                    if (s.Status == Statuses.Started) {
                        e.CanExecute = true;
                        break;
                    }
                }
            }

            e.Handled = true;
        }

        void StopAllRovers(object sender, ExecutedRoutedEventArgs e) {
            ObservableCollection<RoverData> oc = new ObservableCollection<RoverData>();

            foreach (RoverData item in RoversDataGrid.SelectedItems) {
                oc.Add(item);
            }

            int ItemCount = 0;

            // Every selected rover is set to Stopped, including ones that are already stopped.
            for (ItemCount = 0; ItemCount < oc.Count;) {
                oc[ItemCount].Status = Statuses.Stopped;
                ItemCount++;
            }
            UpdateFilterCounts();

            e.Handled = true;
        }

        /// <summary>
        /// Disabled while DetailsGrid2 is visible. Otherwise it is enabled when the number of
        /// selected rows is below the highest Rank among them. For example, ranks 1 and 3 give 2
        /// &lt; 3, so it is enabled; ranks 1 and 2 give 2 &lt; 2, so it is disabled.
        /// </summary>
        void MoveRoversUp_OnCanExecute(object sender, CanExecuteRoutedEventArgs e) {
            if (RoversDataGrid == null || RoversDataGrid.SelectedItems.Count < 1 || DetailsGrid2.Visibility == Visibility.Visible) {
                e.CanExecute = false;
            }
            else {
                int maxRank = -1;
                foreach (RoverData s in RoversDataGrid.SelectedItems) {
                    if (s.Rank > maxRank) {
                        maxRank = s.Rank;
                    }
                }

                e.CanExecute = RoversDataGrid.SelectedItems.Count < maxRank;
            }

            e.Handled = true;
        }
    }
}
