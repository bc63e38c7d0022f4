/*
 * Decides, by asking the user, whether new searches (rovers) may be added when their parent
 * directory matches that of a rover already in the app model. It also holds command handlers for
 * refreshing the rover views, opening a Debug window and reporting which commands are enabled.
 * RemoveMatchingRovers edits the caller's list in place and returns whether to go on.
 * ScheduleUiUpdate puts the window and the full-refresh flag into a UiUpdateClosure. It then
 * either runs the closure's Update at once through CryptoHelper.RunAction, or shows BusyGrid and
 * posts Dispatch, which runs Update and collapses BusyGrid again.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shell;
using System.Windows.Threading;
using TelraRix;
using TelraRix.Extension;
using TelraRix.SVC;

namespace Views
{
    public partial class MainWindow2 : MainWindow5
    {
        /// <summary>
        /// Asks about a new search whose parent directory matches an existing one. Returns true to
        /// go on adding it. The first match found decides the outcome. Yes adds anyway, No handles
        /// the existing rover through SelectRover instead, and Cancel adds nothing.
        /// </summary>
        private bool ConfirmRoverRemoval(RoverData rover)
        {
            RoverData existing = null;
            // Searches the whole app model, not only the caller's list, and stops at the first
            // saved rover whose parent directory matches.
            foreach (RoverData item in ((TelraRixApp)Application.Current).model.Rovers)
            {
                if (FilterItem.AreStringsEqual(SubscriptionDialog.GetParentDirectory(item.Search, 379, 364), SubscriptionDialog.GetParentDirectory(rover.Search, 348, 331), 777, 836))
                {
                    existing = item;
                    break;
                }
            }
            // With no saved match there is nothing to ask about, so no dialog is shown.
            if (existing == null)
            {
                return true;
            }
            // No is the default button. Any result other than Yes or No, such as closing the
            // dialog, falls through to the final branch and returns false.
            MessageResult message = MessageWindow.ShowDialog(this, TrackerData.DecryptString4(481311786), TrackerData.DecryptString(747579506), MessageBoxImage.Question, MessageBoxButton.YesNoCancel, MessageBoxResult.No, null, null, null, false);
            if (message == MessageResult.Yes)
            {
                return true;
            }
            else if (message == MessageResult.No)
            {
                // Returns false even after selecting the saved rover, so the new one is still not
                // added.
                SelectRover(existing);
                return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true when the caller may go on with the list as it now stands. When it returns
        /// false, the matching entries have already been removed from the list. Nothing is asked
        /// when the model has no rovers or a null rover collection.
        /// </summary>
        public bool RemoveMatchingRovers(List<RoverData> rovers)
        {
            bool result;
            if (((TelraRixApp)Application.Current).model.Rovers != null)
            {
                if (((TelraRixApp)Application.Current).model.Rovers.Count >= 1)
                {
                    // A single new rover gets the three-button dialog of ConfirmRoverRemoval. On
                    // false that rover is removed, which leaves the caller's list empty.
                    if (rovers.Count == 1)
                    {
                        result = ConfirmRoverRemoval(rovers[0]);
                        if (result == false)
                        {
                            rovers.Remove(rovers[0]);
                        }
                        return result;
                    }
                    List<RoverData> matches = new List<RoverData>();
                    // A saved rover is added once for each new rover it matches. It can therefore
                    // appear several times in matches, which repeats its name and raises
                    // matches.Count.
                    foreach (RoverData foundRover in ((TelraRixApp)Application.Current).model.Rovers)
                    {
                        foreach (RoverData rover in rovers)
                        {
                            if (FilterItem.AreStringsEqual(SubscriptionDialog.GetParentDirectory(foundRover.Search, 894, 873), SubscriptionDialog.GetParentDirectory(rover.Search, 302, 313), 62, 115))
                            {
                                matches.Add(foundRover);
                            }
                        }
                    }
                    if (matches.Count >= 1)
                    {
                        string names = TrackerData.DecryptString4(481312062);
                        // Caps the list of names. The check comes before each append and the
                        // decrement after it, so names are appended while remaining runs from 20
                        // down to 0. That makes 21 names, after which remaining is -1 and the next
                        // match appends the trailing string instead.
                        int remaining = 20;
                        foreach (RoverData rover in matches)
                        {
                            if (remaining < 0)
                            {
                                names = TelraRix.ChangePassword.ConcatStrings(names, TrackerData.DecryptString2(1140769779), 446, 460);
                                break;
                            }
                            // The first name goes in bare, while names is still empty by
                            // IsStringEmpty. Each later name is prefixed with a further decoded
                            // string before being appended.
                            names = TelraRix.ChangePassword.ConcatStrings(names, TelraRix.Properties.Resources.IsStringEmpty(names, 887, 843) ? rover.Search : TelraRix.ChangePassword.ConcatStrings(TrackerData.DecodeString(1703543886), rover.Search, 659, 737), 893, 783);
                            remaining--;
                        }
                        MessageResult question;
                        // matches.Count, duplicates included, picks which opening and closing text
                        // surrounds the names. Both dialogs default to No.
                        if (matches.Count == 1)
                        {
                            question = MessageWindow.ShowDialog(this, MainPanel.JoinThree(TrackerData.DecodeString6(2142990214), names, TrackerData.DecryptString3(1354512693), 41, 112), TrackerData.DecryptString3(1354512692), MessageBoxImage.Question, MessageBoxButton.YesNo, MessageBoxResult.No, null, null, null, false);
                        }
                        else
                        {
                            question = MessageWindow.ShowDialog(this, MainPanel.JoinThree(TrackerData.DecodeString6(2142990209), names, TrackerData.DecryptString3(1354512699), 525, 596), TrackerData.DecryptString3(1354512692), MessageBoxImage.Question, MessageBoxButton.YesNo, MessageBoxResult.No, null, null, null, false);
                        }
                        // Yes keeps the caller's list untouched, so every new rover goes ahead.
                        if (question == MessageResult.Yes)
                        {
                            return true;
                        }
                        // Removal compares the lowercased searches, as the matching above did, so
                        // a new rover that differs from a saved one only in case is dropped too.
                        foreach (RoverData rover in matches)
                        {
                            // Remove shifts later entries down, so i-- makes the loop look at slot
                            // i again. For example, removing A from [A, B] moves B to index 0, and
                            // i-- followed by i++ checks index 0 again instead of skipping B.
                            for (int i = 0; i < rovers.Count; i++)
                            {
                                if (FilterItem.AreStringsEqual(SubscriptionDialog.GetParentDirectory(rovers[i].Search, 302, 313), SubscriptionDialog.GetParentDirectory(rover.Search, 894, 873), 600, 533))
                                {
                                    rovers.Remove(rovers[i]);
                                    i--;
                                }
                            }
                        }
                        // Returns false even if non-matching rovers remain in the list. The caller
                        // must decide what to do with those.
                        return false;
                    }
                    return true;
                }
                return true;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// This command is never disabled, and marking the query handled stops it from routing
        /// further.
        /// </summary>
        private void OnRoverCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        /// <summary>
        /// Reuses the first open Debug window by activating it, and creates a new one only if none
        /// is open. When there is no application or main window, e.Handled stays false and the
        /// command keeps routing.
        /// </summary>
        private void OnShowDebugExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (Application.Current != null)
            {
                if (Application.Current.MainWindow != null)
                {
                    bool found = false;
                    foreach (Window win in Application.Current.Windows)
                    {
                        if (win is Debug)
                        {
                            found = true;
                            HowOftenToVisibilityConverter.ActivateWindow(win, 339, 302);
                            break;
                        }
                    }
                    if (found == false)
                    {
                        Debug debugWindow = new Debug();
                        WindowExtension.Show(debugWindow, null);
                    }
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Enabled only when the model holds at least one rover.
        /// </summary>
        private void OnRoverCountCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (((TelraRixApp)Application.Current).model.Rovers.Count >= 1)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
            e.Handled = true;
        }

        private void OnRefreshExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (((TelraRixApp)Application.Current).model.Rovers.Count >= 1)
            {
                // showLog true queues Dispatch behind BusyGrid, and fullRefresh true makes Update
                // reapply the filters and counts.
                ScheduleUiUpdate(true, true);
            }
            else
            {
                MessageWindow.Show(this, TrackerData.DecryptString4(481311787), TrackerData.DecryptString(747579507), MessageBoxImage.Information, null, null, null, null, null, false);
            }
            // e may be null, so the handler can also be called directly from code.
            if (e != null)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// With immediate set, the update action is handed to CryptoHelper.RunAction, and showLog is
        /// ignored. Otherwise nothing is queued unless showLog is true. In that case the log panel
        /// is shown and focused first, and Dispatch is then posted at normal priority so it runs
        /// after this handler returns.
        /// </summary>
        private void ScheduleUiUpdate(bool showLog, bool fullRefresh, bool immediate = false)
        {
            // The closure carries the window and the flag to the delegate, which may run after
            // this method has returned.
            UiUpdateClosure state = new UiUpdateClosure() { ps = this, pt = fullRefresh };
            if (Application.Current == null)
            {
                return;
            }
            // The log event is dispatched on every call that gets past the application check,
            // including calls where nothing is queued afterwards.
            AppActions.DispatchEvent(new Event(2034, TrackerData.DecodeString2(306486500), EventLevels.Log, TrackerData.DecodeString3(361327449), TrackerData.DecryptString3(1354512698), null, null, null, null, null, null), false, false, true);
            state.pr = new Action(state.Update);
            if (immediate == true)
            {
                if (state.pr != null)
                {
                    CryptoHelper.RunAction(state.pr, 46, 72);
                }
            }
            else
            {
                if (showLog == true)
                {
                    // BusyGrid is shown and focused before the update is posted, so it stays
                    // visible while the update waits. Dispatch collapses it when done.
                    RegisterLogIn.SetTextBlockText(BusyText, TrackerData.DecryptString4(481311784), 719, 716);
                    FilterItem.SetVisibility(BusyGrid, System.Windows.Visibility.Visible, 257, 376);
                    Event.FocusElement(BusyGrid, 57, 121);
                    if (Application.Current != null)
                    {
                        // BeginInvoke without a priority argument posts at Normal priority, so the
                        // update runs on the UI thread once the current work finishes.
                        Application.Current.Dispatcher.BeginInvoke(new Action(state.Dispatch), new object[0]);
                    }
                }
            }
        }

        private void OnEnabledCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled only when the app's IsAutoStart flag is true.
            if (((TelraRixApp)Application.Current).IsAutoStart == true)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
            e.Handled = true;
        }

        /// <summary>
        /// The state of ScheduleUiUpdate: the window, whether the refresh is full, and the
        /// queued update itself.
        /// </summary>
        private sealed class UiUpdateClosure
        {
            /// <summary>
            /// The window whose views are updated.
            /// </summary>
            public MainWindow2 ps;
            /// <summary>
            /// True for a full refresh. Update then also reapplies filters and filter counts.
            /// </summary>
            public bool pt;
            /// <summary>
            /// The Update delegate, created after the closure so that it binds to this instance.
            /// </summary>
            public Action pr;

            /// <summary>
            /// Redraws the rover views; a full refresh also reapplies the filters and their counts.
            /// </summary>
            public void Update()
            {
                // The update may run later from the dispatcher queue, so it checks again that the
                // app and the main window still exist.
                if (Application.Current == null || Application.Current.MainWindow == null)
                    return;
                // Selection is synced first, filtering comes next when pt is set, and the status
                // bar is updated last, after any filtering.
                ps.SyncListSelectionFromGrid();
                if (pt)
                {
                    ps.ApplyFilters();
                    ps.UpdateFilterCounts();
                }
                ps.UpdateStatusBar();
            }

            /// <summary>
            /// Runs the update, then hides the log panel shown while it was queued.
            /// </summary>
            public void Dispatch()
            {
                Update();
                // Collapses BusyGrid only after Update has finished, so it covers the entire
                // update.
                if (ps.BusyGrid != null)
                    ps.BusyGrid.Visibility = Visibility.Collapsed;
            }
        }
    }
}
