/*
 * Nested helper classes for MainWindow2 carry captured state into callbacks that run later.
 * StartupChecks dispatches one of two information events, depending on Enabled, and may then show
 * a message. UpdateStarter starts the first DownloadDefinitions call. UpdateCompletionHandler then
 * receives each download result and queues a CompletionStep on the application dispatcher, which
 * either starts the next download with the same handler state or finishes the chain. The finish
 * step reloads filters, saves definitions, dispatches a result event and calls OnComplete. The
 * search classes set SearchComboBox.SelectedItem to a stored item, most of them only while the
 * current selection is still the captured Target, and SearchPathContext shows path-specific error
 * messages.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using TelraRix;
using TelraRix.Definition;

namespace Views
{
    public partial class MainWindow2 : MainWindow5, System.Windows.Markup.IComponentConnector
    {
        #region Update

        private sealed partial class StartupChecks
        {
            /// <summary>
            /// Does nothing unless both nested lookups return non-null. Enabled chooses between
            /// event 2047 and event 2046, and in either branch the event is dispatched before any
            /// message box, so a modal dialog never delays it.
            /// </summary>
            public void RunStartupChecks()
            {
                if (DoubleToStringConverter.GetCurrentApplication(188, 162) != null)
                {
                    if (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(912, 910), 508, 462) != null)
                    {
                        if (this.Enabled)
                        {
                            AppActions.DispatchEvent(new Event(2047, TrackerData.DecodeString5(30271893), EventLevels.Information, TrackerData.DecryptString3(1354512486), TrackerData.DecodeString3(361327178), TrackerData.DecryptString3(1354512659), null, null, null, TrackerData.DecodeString(1703544238), null), false, false, true);

                            // The message is shown only when IsQuiet is true; when IsQuiet is
                            // false, only the event is dispatched.
                            if (this.IsQuiet)
                            {
                                MessageWindow.Show(this.Dialog, TrackerData.DecodeString3(361327181), TrackerData.DecryptString3(1354512658), MessageBoxImage.Information, null, null, null, null, null, false);
                            }
                        }
                        else
                        {
                            AppActions.DispatchEvent(new Event(2046, TrackerData.DecryptString3(1354512657), EventLevels.Information, TrackerData.DecodeString4(1906302318), TrackerData.DecryptString2(1140769310), TrackerData.DecodeString4(1906302343), null, null, null, TrackerData.DecodeString5(30271892), null), false, false, true);

                            if (this.IsQuiet)
                            {
                                MessageWindow.Show(this.Dialog, TrackerData.DecodeString(1703544239), TrackerData.DecodeString6(2142989925), MessageBoxImage.Information, null, null, null, null, null, false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Holds the arguments for the first download of an update chain, so RunUpdate can be
        /// invoked later as a parameterless callback.
        /// </summary>
        private sealed class UpdateStarter
        {
            public MainWindow2 Host;
            public Window ParentWindow;
            public UpdateProgress Progress;
            public QuickDelegate OnComplete;
            public List<TelraRix.Definition.UpdateInfo> Updates;
            public bool IsManual;

            public void RunUpdate()
            {
                #region StartUpdate

                if (DoubleToStringConverter.GetCurrentApplication(188, 162) != null)
                {
                    if (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(912, 910), 508, 462) != null)
                    {
                        // The trailing null means no definition types have been collected yet;
                        // UpdateCompletionHandler creates that list on its first completion.
                        this.Host.DownloadDefinitions(this.ParentWindow, this.Progress, this.OnComplete, this.Updates, this.IsManual, null);
                    }
                }

                #endregion StartUpdate
            }
        }

        /// <summary>
        /// Holds the state of one update chain across repeated DownloadDefinitions calls. Updates
        /// is a queue whose head, Updates[0], is the update whose download has just completed.
        /// DefinitionTypes accumulates the type of each completed update, and CompletionStep passes
        /// it back into the next download.
        /// </summary>
        private sealed class UpdateCompletionHandler
        {
            public MainWindow2 Host;
            public Window ParentWindow;
            public UpdateProgress Progress;
            public QuickDelegate OnComplete;
            public List<TelraRix.Definition.UpdateInfo> Updates;
            public bool IsManual;
            public List<TelraRix.Definition.DefinitionTypes> DefinitionTypes;

            /// <summary>
            /// Needs Updates to be non-null and non-empty when called, because it reads Updates[0]
            /// before anything removes it. An empty list makes the indexer throw
            /// ArgumentOutOfRangeException.
            /// </summary>
            public void OnUpdateCompleted(Exception error)
            {
                // A new CompletionStep per call captures this call's error. Queued steps from
                // different completions therefore never share or overwrite one Error field.
                CompletionStep step = new CompletionStep();
                step.Parent = this;
                step.Error = error;

                #region CheckForErrors

                if (DoubleToStringConverter.GetCurrentApplication(188, 162) != null)
                {
                    // Created lazily because UpdateStarter passes null for the first download,
                    // while later downloads receive this same list back.
                    if (this.DefinitionTypes == null)
                    {
                        this.DefinitionTypes = new List<TelraRix.Definition.DefinitionTypes>();
                    }

                    // The Contains check keeps each definition type in the list at most once. For
                    // example, three queued updates of the same type leave a single entry, so
                    // ReloadFilters receives that type only once.
                    if (this.DefinitionTypes.Contains(PortableSettingsProvider.GetTypeOfUpdate(this.Updates[0], 912, 1000)) == false)
                    {
                        this.DefinitionTypes.Add(PortableSettingsProvider.GetTypeOfUpdate(this.Updates[0], 508, 388));
                    }

                    // BeginInvoke queues ReportUpdateResult on the application dispatcher and
                    // returns without waiting. If this lookup returns null, nothing is queued, so
                    // neither the next download nor OnComplete runs for this chain.
                    if (DoubleToStringConverter.GetCurrentApplication(326, 344) != null)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(step.ReportUpdateResult));
                    }
                }

                #endregion CheckForErrors
            }

            /// <summary>
            /// Pairs the shared handler (Parent) with one completion's error, so ReportUpdateResult
            /// can run as a parameterless Action on the dispatcher.
            /// </summary>
            private sealed class CompletionStep
            {
                public UpdateCompletionHandler Parent;
                public Exception Error;

                /// <summary>
                /// Advances or ends the chain. On success it drops the finished head and steps the
                /// progress; on error it drops the whole queue. Example: with three queued updates
                /// and no error, two remain, so DownloadDefinitions starts the next one and the
                /// method returns. Only after the last success, or after any error, does the
                /// finishing block below run.
                /// </summary>
                public void ReportUpdateResult()
                {
                    if (DoubleToStringConverter.GetCurrentApplication(188, 162) != null)
                    {
                        if (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(912, 910), 508, 462) != null)
                        {
                            var succeeded = true;

                            // Only an error-free completion removes its update, so Updates[0]
                            // stays the head that the next OnUpdateCompleted will read.
                            if (this.Error == null)
                            {
                                this.Parent.Updates.RemoveAt(0);
                                this.Parent.Progress.AddOneToProgress();
                            }
                            else
                            {
                                // Nulling the list stops the chain even if updates remained.
                                // FinishProgress replaces the per-item step because no further
                                // items will be counted.
                                this.Parent.Updates = null;
                                this.Parent.Progress.FinishProgress();
                                succeeded = false;
                            }

                            // Passes the accumulated DefinitionTypes rather than null, so types
                            // collected by earlier downloads survive into later completions.
                            if (this.Parent.Updates != null && this.Parent.Updates.Count > 0)
                            {
                                this.Parent.Host.DownloadDefinitions(this.Parent.ParentWindow, this.Parent.Progress, this.Parent.OnComplete, this.Parent.Updates, this.Parent.IsManual, this.Parent.DefinitionTypes);
                                // The return ensures the reload, save, event and OnComplete below
                                // run only once per chain, when it ends.
                                return;
                            }

                            #region Unlock Interactivity

                            // Filters are reloaded for every type collected so far, including on
                            // failure, with succeeded passed along. Definitions are saved
                            // afterwards, with IsManual forwarded to SaveDefinitions.
                            this.Parent.Host.ReloadFilters(this.Parent.DefinitionTypes, succeeded);
                            this.Parent.Host.SaveDefinitions(this.Parent.IsManual);

                            // The event is chosen after saving: 2048 at information level on
                            // success, 2061 at error level on failure.
                            if (succeeded)
                            {
                                AppActions.DispatchEvent(new Event(2048, TrackerData.DecodeString5(30271895), EventLevels.Information, TrackerData.DecryptString3(1354512486), TrackerData.DecodeString3(361327180), TrackerData.DecryptString3(1354512656), null, null, null, null, null), false, false, true);
                            }
                            else
                            {
                                AppActions.DispatchEvent(new Event(2061, TrackerData.DecryptString2(1140769311), EventLevels.Error, TrackerData.DecryptString(747579901), TrackerData.DecryptString4(481312209), null, null, null, null, null, null), false, false, true);
                            }

                            if (this.Parent.OnComplete != null)
                            {
                                // On success the callback receives null. On failure it receives a
                                // new Exception built from fixed text, not the Error that came
                                // from the download.
                                this.Parent.OnComplete(succeeded ? null : new Exception(TrackerData.DecodeString5(30271894)));
                            }

                            #endregion Unlock Interactivity
                        }
                    }
                }
            }
        }

        #endregion Update

        #region Search Selection

        /// <summary>
        /// Shared by several selection classes: Owner supplies SearchComboBox, and Target is the
        /// item the combo box must still have selected for the conditional setters to act.
        /// </summary>
        private sealed class SearchContext
        {
            public MainWindow2 Owner;
            public RoverSearch Target;
        }

        private sealed class SearchSelectionContext
        {
            public SearchContext Context;
            public RoverSearch Item;

            /// <summary>
            /// Replaces the selection with Item only when the combo box has a selection and that
            /// selection is still Context.Target. If the selection is empty or has changed to
            /// another item, nothing happens.
            /// </summary>
            public void SelectCurrentSearch()
            {
                #region Select

                if (DoubleToStringConverter.GetCurrentApplication(188, 162) != null)
                {
                    if (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(912, 910), 508, 462) != null)
                    {
                        if (RoverData.GetSelectedItem(this.Context.Owner.SearchComboBox, 326, 318) != null)
                        {
                            // Compares by reference with ==, so an equal-looking but different
                            // RoverSearch instance does not match.
                            if (RoverData.GetSelectedItem(this.Context.Owner.SearchComboBox, 293, 349) == this.Context.Target)
                            {
                                this.Context.Owner.SearchComboBox.SelectedItem = this.Item;
                            }
                        }
                    }
                }

                #endregion Select
            }
        }

        private sealed class SearchSelectionPrevious
        {
            public SearchContext Context;
            public RoverSearch Item;

            /// <summary>
            /// Same guarded compare-and-set as SelectCurrentSearch. The lookups here take different
            /// numeric arguments.
            /// </summary>
            public void SelectPreviousSearch()
            {
                #region Select

                if (DoubleToStringConverter.GetCurrentApplication(20, 10) != null)
                {
                    if (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(299, 309), 1005, 991) != null)
                    {
                        if (RoverData.GetSelectedItem(this.Context.Owner.SearchComboBox, 532, 620) != null)
                        {
                            if (RoverData.GetSelectedItem(this.Context.Owner.SearchComboBox, 60, 68) == this.Context.Target)
                            {
                                this.Context.Owner.SearchComboBox.SelectedItem = this.Item;
                            }
                        }
                    }
                }

                #endregion Select
            }
        }

        private sealed class SearchSelectionResult
        {
            public SearchContext Context;
            public RoverSearch Item;

            /// <summary>
            /// Unlike the conditional selectors, this sets SelectedItem whenever the two lookups
            /// succeed, whatever is currently selected.
            /// </summary>
            public void SelectSearchResult()
            {
                #region Select

                if (DoubleToStringConverter.GetCurrentApplication(20, 10) != null)
                {
                    if (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(299, 309), 1005, 991) != null)
                    {
                        this.Context.Owner.SearchComboBox.SelectedItem = this.Item;
                    }
                }

                #endregion Select
            }
        }

        /// <summary>
        /// Its methods take a RoverSearch and return bool, so either can serve as a predicate that
        /// compares an item's EpisodeDate with Date.
        /// </summary>
        private sealed class DateFilter
        {
            public SearchContext Context;
            public DateTime Date;

            public bool MatchesDate(RoverSearch search)
            {
                return IntValueConverter.AreDatesEqual(search.EpisodeDate, this.Date, 20, 32);
            }

            /// <summary>
            /// Makes the same AreDatesEqual call as MatchesDate on the same two dates; only the
            /// trailing numeric arguments differ.
            /// </summary>
            public bool MatchesDateRange(RoverSearch search)
            {
                return IntValueConverter.AreDatesEqual(search.EpisodeDate, this.Date, 299, 287);
            }
        }

        private sealed class SearchSelectionFiltered
        {
            public DateFilter DateFilter;
            public SearchContext Context;
            public RoverSearch Item;

            /// <summary>
            /// Sets Item only while the combo box still shows Context.Target.
            /// </summary>
            public void SelectFilteredSearch()
            {
                #region Select

                if (DoubleToStringConverter.GetCurrentApplication(20, 10) != null)
                {
                    if (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(299, 309), 1005, 991) != null)
                    {
                        if (RoverData.GetSelectedItem(this.Context.Owner.SearchComboBox, 532, 620) != null)
                        {
                            if (RoverData.GetSelectedItem(this.Context.Owner.SearchComboBox, 60, 68) == this.Context.Target)
                            {
                                this.Context.Owner.SearchComboBox.SelectedItem = this.Item;
                            }
                        }
                    }
                }

                #endregion Select
            }
        }

        private sealed class SearchSelectionAfterFilter
        {
            public DateFilter DateFilter;
            public SearchContext Context;
            public RoverSearch Item;

            /// <summary>
            /// Same compare-and-set rule as SelectFilteredSearch: Item replaces the selection only
            /// while it is still Context.Target.
            /// </summary>
            public void SelectSearchAfterFilter()
            {
                #region Select

                if (DoubleToStringConverter.GetCurrentApplication(20, 10) != null)
                {
                    if (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(299, 309), 1005, 991) != null)
                    {
                        if (RoverData.GetSelectedItem(this.Context.Owner.SearchComboBox, 532, 620) != null)
                        {
                            if (RoverData.GetSelectedItem(this.Context.Owner.SearchComboBox, 60, 68) == this.Context.Target)
                            {
                                this.Context.Owner.SearchComboBox.SelectedItem = this.Item;
                            }
                        }
                    }
                }

                #endregion Select
            }
        }

        private sealed class SearchSelectionByDate
        {
            public DateFilter DateFilter;
            public SearchContext Context;
            public RoverSearch Item;

            /// <summary>
            /// Sets SelectedItem after the two lookups alone, without checking the current
            /// selection.
            /// </summary>
            public void SelectSearchByDate()
            {
                #region Select

                if (DoubleToStringConverter.GetCurrentApplication(20, 10) != null)
                {
                    if (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(299, 309), 1005, 991) != null)
                    {
                        this.Context.Owner.SearchComboBox.SelectedItem = this.Item;
                    }
                }

                #endregion Select
            }
        }

        /// <summary>
        /// Same shape as SearchContext; the First to Fourth selection classes read Owner and Target
        /// from it.
        /// </summary>
        private sealed class SearchItemContext
        {
            public MainWindow2 Owner;
            public RoverSearch Target;
        }

        private sealed class FirstSearchSelection
        {
            public SearchItemContext Context;
            public RoverSearch Item;

            /// <summary>
            /// Selection changes only while the combo box holds Context.Target, compared by
            /// reference.
            /// </summary>
            public void SelectFirstSearch()
            {
                #region Select

                if (DoubleToStringConverter.GetCurrentApplication(20, 10) != null)
                {
                    if (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(299, 309), 1005, 991) != null)
                    {
                        if (RoverData.GetSelectedItem(this.Context.Owner.SearchComboBox, 532, 620) != null)
                        {
                            if (RoverData.GetSelectedItem(this.Context.Owner.SearchComboBox, 60, 68) == this.Context.Target)
                            {
                                this.Context.Owner.SearchComboBox.SelectedItem = this.Item;
                            }
                        }
                    }
                }

                #endregion Select
            }
        }

        private sealed class SecondSearchSelection
        {
            public SearchItemContext Context;
            public RoverSearch Item;

            /// <summary>
            /// Same guarded compare-and-set as SelectFirstSearch, using this instance's Item.
            /// </summary>
            public void SelectSecondSearch()
            {
                #region Select

                if (DoubleToStringConverter.GetCurrentApplication(20, 10) != null)
                {
                    if (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(299, 309), 1005, 991) != null)
                    {
                        if (RoverData.GetSelectedItem(this.Context.Owner.SearchComboBox, 532, 620) != null)
                        {
                            if (RoverData.GetSelectedItem(this.Context.Owner.SearchComboBox, 60, 68) == this.Context.Target)
                            {
                                this.Context.Owner.SearchComboBox.SelectedItem = this.Item;
                            }
                        }
                    }
                }

                #endregion Select
            }
        }

        private sealed class ThirdSearchSelection
        {
            public SearchItemContext Context;
            public RoverSearch Item;

            /// <summary>
            /// Same guarded compare-and-set as SelectFirstSearch, using this instance's Item.
            /// </summary>
            public void SelectThirdSearch()
            {
                #region Select

                if (DoubleToStringConverter.GetCurrentApplication(20, 10) != null)
                {
                    if (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(299, 309), 1005, 991) != null)
                    {
                        if (RoverData.GetSelectedItem(this.Context.Owner.SearchComboBox, 532, 620) != null)
                        {
                            if (RoverData.GetSelectedItem(this.Context.Owner.SearchComboBox, 60, 68) == this.Context.Target)
                            {
                                this.Context.Owner.SearchComboBox.SelectedItem = this.Item;
                            }
                        }
                    }
                }

                #endregion Select
            }
        }

        private sealed class FourthSearchSelection
        {
            public SearchItemContext Context;
            public RoverSearch Item;

            /// <summary>
            /// Same guarded compare-and-set as SelectFirstSearch, using this instance's Item.
            /// </summary>
            public void SelectFourthSearch()
            {
                #region Select

                if (DoubleToStringConverter.GetCurrentApplication(20, 10) != null)
                {
                    if (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(299, 309), 1005, 991) != null)
                    {
                        if (RoverData.GetSelectedItem(this.Context.Owner.SearchComboBox, 532, 620) != null)
                        {
                            if (RoverData.GetSelectedItem(this.Context.Owner.SearchComboBox, 60, 68) == this.Context.Target)
                            {
                                this.Context.Owner.SearchComboBox.SelectedItem = this.Item;
                            }
                        }
                    }
                }

                #endregion Select
            }
        }

        private sealed partial class SearchPathContext
        {
            public MainWindow2 Owner;
            /// <summary>
            /// Appended to the end of each error message text, so the dialog names the path
            /// involved.
            /// </summary>
            public string Path;

            // Each message shows the status message and source of the event HandleLoadError has
            // just dispatched for the same case.
            public void ShowDiskFullError()
            {
                // Without a current Application and a MainWindow the message is skipped silently,
                // and no dialog is created.
                if (Application.Current == null || Application.Current.MainWindow == null)
                    return;
                // Owner is passed as the dialog's owner window, so the error dialog belongs to
                // this MainWindow2.
                MessageWindow.Show(Owner, TrackerData.DecryptString2(1140769769) + Path, TrackerData.DecodeString4(1906302331), MessageBoxImage.Error, null, null, null, null, null, false);
            }

            public void ShowLoadError()
            {
                // Same silent skip as ShowDiskFullError when the application or its main window is
                // missing.
                if (Application.Current == null || Application.Current.MainWindow == null)
                    return;
                // Builds the message the same way as ShowDiskFullError, with fixed text followed
                // by Path, but with a different text and caption.
                MessageWindow.Show(Owner, TrackerData.DecryptString4(481311792) + Path, TrackerData.DecryptString(747579751), MessageBoxImage.Error, null, null, null, null, null, false);
            }
        }

        #endregion Search Selection
    }
}
