/*
 * Holds helper objects that MainWindow2 uses for deferred work. They save the rovers grid's column
 * widths, selected index and display order into application settings. They cap the top row's
 * height to the space left beside the menu, button and footer areas, and reapply a saved state's
 * selections and filters. They also run the definitions load, and its error path either shuts the
 * window down or passes failures to the UI dispatcher. Each helper reaches its window through
 * Owner and returns early when there is no current application or main window.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using Microsoft.Windows.Controls;
using TelraRix;
using Properties = TelraRix.Properties;

namespace Views
{
    public partial class MainWindow2 : MainWindow5
    {
        private sealed partial class ColumnLoadState
        {
            /// <summary>
            /// Widths are saved only when IsInitialized is set, and display order only when
            /// IsCancelled is set. The selected index and the final settings save happen on every
            /// call that reaches them without an exception.
            /// </summary>
            public void SaveColumnOrder()
            {
                if (Application.Current == null || Application.Current.MainWindow == null) return;

                try
                {
                    if (IsInitialized)
                    {
                        foreach (DataGridColumn column in Owner.RoversDataGrid.Columns)
                        {
                            // The cast assumes every header is a string; a non-string header
                            // throws and lands in the catch below.
                            string header = (string)column.Header;

                            // Each header is matched against a string from a TrackerData lookup
                            // and its ActualWidth goes to the matching setting. A header that
                            // matches none of them throws, so the selected index, the column order
                            // and SaveSettings are all skipped for that call.
                            if (header == TrackerData.DecryptString(747579796)) Properties.Settings.Default.lvRRank = column.ActualWidth;
                            else if (header == TrackerData.DecodeString2(306486442)) Properties.Settings.Default.lvRSearch = column.ActualWidth;
                            else if (header == TrackerData.DecryptString2(1140769300)) Properties.Settings.Default.lvRCategory = column.ActualWidth;
                            else if (header == TrackerData.DecodeString6(2142989919)) Properties.Settings.Default.lvRResolution = column.ActualWidth;
                            else if (header == TrackerData.DecodeString3(361327187)) Properties.Settings.Default.lvRHowOften = column.ActualWidth;
                            else if (header == TrackerData.DecryptString(747579728)) Properties.Settings.Default.lvRStatus = column.ActualWidth;
                            else if (header == TrackerData.DecodeString2(306486443)) Properties.Settings.Default.lvRAction = column.ActualWidth;
                            else if (header == TrackerData.DecryptString2(1140769301)) Properties.Settings.Default.lvRCalcLimit = column.ActualWidth;
                            else if (header == TrackerData.DecodeString6(2142989918)) Properties.Settings.Default.lvRActionLimit = column.ActualWidth;
                            else if (header == TrackerData.DecodeString3(361327186)) Properties.Settings.Default.lvRReady = column.ActualWidth;
                            else if (header == TrackerData.DecodeString(1703544234)) Properties.Settings.Default.lvRSites = column.ActualWidth;
                            else if (header == TrackerData.DecryptString2(1140769298)) Properties.Settings.Default.lvRFormats = column.ActualWidth;
                            else if (header == TrackerData.DecodeString5(30271902)) Properties.Settings.Default.lvRAdded = column.ActualWidth;
                            else if (header == TrackerData.DecryptString(747579797)) Properties.Settings.Default.lvRLastRan = column.ActualWidth;
                            else if (header == TrackerData.DecryptString3(1354512617)) Properties.Settings.Default.lvRNextRun = column.ActualWidth;
                            else if (header == TrackerData.DecodeString6(2142989913)) Properties.Settings.Default.lvRFinished = column.ActualWidth;
                            else throw new Exception(TrackerData.DecodeString5(30271897));
                        }
                    }

                    ((TelraRixApp)Application.Current).model.lvRoversSelectedIndex = Owner.RoversDataGrid.SelectedIndex;

                    if (IsCancelled)
                    {
                        Properties.Settings.Default.lvRColumnOrder = "";
                        // The outer loop walks display positions 0 to Count-1 and the inner loop
                        // finds the column at each one. For example, columns A, B and C with
                        // DisplayIndex 2, 0 and 1 produce B, C and A, each followed by the
                        // separator.
                        int iColumn = 0;
                        while (iColumn < Owner.RoversDataGrid.Columns.Count)
                        {
                            foreach (DataGridColumn col in Owner.RoversDataGrid.Columns)
                            {
                                // A position that no column holds adds nothing to the string, and
                                // the outer loop moves on to the next position.
                                if (col.DisplayIndex != iColumn) continue;
                                Properties.Settings.Default.lvRColumnOrder += col.Header + TrackerData.DecryptString2(1140769436);
                                break;
                            }
                            iColumn++;
                        }

                        // Substring drops only the last character, so the trailing separator is
                        // removed cleanly only if it is one character long.
                        if (!String.IsNullOrEmpty(Properties.Settings.Default.lvRColumnOrder))  // remove the final separator
                            Properties.Settings.Default.lvRColumnOrder = Properties.Settings.Default.lvRColumnOrder.Substring(0, Properties.Settings.Default.lvRColumnOrder.Length - 1);
                    }

                    AppActions.SaveSettings();
                }
                catch (Exception ex)
                {
                    // Any failure, including an unknown header, is logged as event 2014 at Debug
                    // level and is not rethrown.
                    AppActions.DispatchEvent(new Event(2014, TrackerData.DecodeString4(1906302345), EventLevels.Debug, TrackerData.DecryptString4(481312048), null, null, ex, null, null, null, null), true, false, false);
                }
            }
        }

        private sealed class WindowHeightUpdater
        {
            public MainWindow2 Owner;
            public SizeChangedEventArgs SizeArgs;

            public void ApplyMaxHeight()
            {
                if (Application.Current == null || Application.Current.MainWindow == null) return;

                // Worked example: a main grid of 800 minus a menu of 20, buttons of 40 and a
                // footer of 30 gives 710. With AppSize 12 the cap is 710 - 48 = 662.
                double available = Owner.MainGrid.ActualHeight - Owner.MainMenu.ActualHeight - Owner.ButtonGrid.ActualHeight - Owner.FooterGrid.ActualHeight;
                double appSize = Properties.Settings.Default.AppSize;
                // A negative result is clamped to zero because MaxHeight must not be negative.
                double maxHeight = available - 4d * appSize >= 0d ? available - 4d * appSize : 0d;

                // A null SizeArgs means the call did not come from a SizeChanged event, so the cap
                // is always applied. A resize that changes only the width leaves it alone.
                if (SizeArgs == null || SizeArgs.HeightChanged)
                    Owner.TopRowDefinition.MaxHeight = maxHeight;
            }
        }

        private sealed class StateCompletion
        {
            public MainWindow2 Owner;
            public object State;

            public void CompleteState()
            {
                if (Application.Current == null || Application.Current.MainWindow == null) return;

                // Selections are restored from State first, so that ApplyFilters works on the
                // restored selection.
                Owner.UpdateListSelections(State);
                Owner.ApplyFilters();
            }
        }

        private sealed partial class ErrorHandler
        {
            public Exception Error;
            public MainWindow2 Owner;

            public void Run()
            {
                if (Application.Current == null || Application.Current.MainWindow == null) return;

                AppActions.LogTimingCheckpoint(TrackerData.DecryptString2(1140769299));

                // A non-null Error stops loading: the host-reachability prompt is shown and the
                // shutdown flow starts.
                if (Error != null)
                {
                    AppActions.PromptIfHostUnreachable(true);
                    Owner.StartShutdownFlow(false, false);
                    return;
                }

                // Definitions are loaded once with no callback, then BusyText is updated, then
                // they are loaded again with HandleError as the completion callback.
                Owner.LoadDefinitions();
                Owner.BusyText.Text = TrackerData.DecryptString4(481312214);
                Owner.LoadDefinitions(new QuickDelegate(HandleError));
            }

            /// <summary>
            /// The dispatch object is built before the checks, but Run is queued only while an
            /// application exists.
            /// </summary>
            private void HandleError(Exception error)
            {
                ErrorDispatch dispatch = new ErrorDispatch();
                dispatch.Handler = this;
                dispatch.Error = error;
                if (Application.Current == null) return;

                AppActions.LogTimingCheckpoint(TrackerData.DecryptString3(1354512622));

                if (Application.Current == null) return;
                // BeginInvoke queues dispatch.Run on the application's dispatcher and returns at
                // once, so the rest of the error handling runs later on the UI thread.
                Application.Current.Dispatcher.BeginInvoke(new Action(dispatch.Run), new object[0]);
            }

            private sealed partial class ErrorDispatch
            {
                public ErrorHandler Handler;
                public Exception Error;
                private static Action CachedAction;
            }
        }
    }
}
