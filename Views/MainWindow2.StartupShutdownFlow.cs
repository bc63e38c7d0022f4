/*
 * Runs the main window's startup and shutdown sequences. On startup, Run checks that the app's
 * site and format-ending lists are non-empty and shuts down if any is empty. Otherwise it picks
 * the first panel to show, starts a one-second refresh timer and opens the active file through
 * DeferredLoad, whose Continuation logs a final timing checkpoint. Shutdown passes through three
 * stages, each queued with Dispatcher.BeginInvoke so it runs on a later pass: Watch tears down the
 * UI, BeginShutdown shows a ShuttingDown window, and SaveFlow.Execute follows.
 */
#region using statements

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Timers;
using System.Windows;
using TelraRix;
using TelraRix.Properties;

#endregion

namespace Views {
	public partial class MainWindow2 : MainWindow5, System.Windows.Markup.IComponentConnector {
		private sealed partial class ErrorHandler {
			private sealed partial class ErrorDispatch {
				public void Run() {
					DeferredLoad deferredLoad = new DeferredLoad();
					deferredLoad.Step = this;
					deferredLoad.Owner = Handler;
					// Nothing runs without a live application and main window, so a call made
					// during teardown is a no-op.
					if (Application.Current == null || Application.Current.MainWindow == null) {
						return;
					}
					AppActions.LogTimingCheckpoint(TrackerData.DecodeString2(306486446));
					TelraRixApp app = (TelraRixApp)Application.Current;
					MainWindow2 window = Handler.Owner;
					// Every list must exist and hold at least one item; any null or empty one
					// aborts startup through the shutdown flow.
					if (app.SearchSites == null || app.SearchSites.Count < 1
						|| app.FormatEndings == null || app.FormatEndings.Count < 1
						|| app.GetOnceFormatEndings() == null || app.GetOnceFormatEndings().Count < 1
						|| app.GetDailyFormatEndings() == null || app.GetDailyFormatEndings().Count < 1
						|| app.GetWeeklyFormatEndings() == null || app.GetWeeklyFormatEndings().Count < 1) {
						window.RefreshTimer.Stop();
						MessageWindow.ShowDialog(null, TrackerData.DecryptString3(1354512616), TrackerData.DecodeString3(361327189), MessageBoxImage.Information, null, null, null, null, null, false);
						window.StartShutdownFlow(false, false);
						return;
					}
					if (Error != null) {
						MessageWindow.Show(window, TrackerData.DecryptString3(1354512623), TrackerData.DecodeString3(361327188), MessageBoxImage.Warning, null, null, null, null, null, false);
					}
					AppActions.TrySaveSettings();
					window.SuppressBrowserErrors();
					// With quick start enabled and a URL set, the help browser is tried only when
					// AppActions.IsProgIdRegistered returns true. A failed navigation collapses
					// the grid and records the failure.
					if (Settings.Default.ShowQuickStart && !TelraRix.Properties.Resources.IsStringEmpty(Settings.Default.QuickStartUrl, 710, 762)) {
						bool quickStartFailed = false;
						if (AppActions.IsProgIdRegistered()) {
							try {
								window.HelpBrowser.Navigate(new Uri(Settings.Default.QuickStartUrl, UriKind.Absolute));
								window.QuickStartGrid.Visibility = Visibility.Visible;
							} catch (Exception) {
								window.QuickStartGrid.Visibility = Visibility.Collapsed;
								quickStartFailed = true;
							}
						} else {
							quickStartFailed = true;
						}
						if (Settings.Default.ShowGettingPrepared) {
							window.showGettingPreparedNext = true;
							if (quickStartFailed) {
								// The checkbox handler is invoked directly with null sender and
								// arguments, so it must accept nulls.
								window.OnQuickStartCheckBoxChanged(null, null);
							}
						}
					} else if (Settings.Default.ShowGettingPrepared) {
						window.GettingPreparedGrid.Visibility = Visibility.Visible;
					}
					// Focus goes to the quick-start panel first, then the getting-prepared panel,
					// then the search box.
					if (window.QuickStartGrid.Visibility == Visibility.Visible) {
						window.QuickStartGrid.Focus();
					} else if (window.GettingPreparedGrid.Visibility == Visibility.Visible) {
						window.GettingPreparedGrid.Focus();
					} else {
						window.SearchTextBox.Focus();
					}
					window.BusyGrid.Visibility = Visibility.Collapsed;
					app.IsAutoStart = true;
					if (app.IsUpgradeRequired) {
						MessageWindow.ShowDialog(null, TrackerData.DecodeString3(361327191), TrackerData.DecryptString3(1354512432), MessageBoxImage.Information, null, null, null, null, null, false);
					}
					// The timer from the earlier check is replaced here. System.Timers.Timer
					// raises Elapsed off the UI thread every 1000 ms unless a synchronizing object
					// is set.
					window.RefreshTimer = new Timer();
					window.RefreshTimer.Elapsed += new ElapsedEventHandler(window.OnRefreshTimerElapsed);
					window.RefreshTimer.Interval = 1000d;
					window.RefreshTimer.Start();
					AppActions.LogTimingCheckpoint(TrackerData.DecryptString4(481312216));
					// The continuation delegate is created on first use and reused afterward.
					if (CachedAction == null) {
						CachedAction = new Action(LogStartup);
					}
					deferredLoad.Continuation = CachedAction;
					Action load = new Action(deferredLoad.Load);
					// One fixed active name aborts startup by throwing. A second one clears the
					// active file and offers the last entry of the recent list instead.
					if (app.GetActiveTrfName() == TrackerData.DecryptString(747579798)) {
						throw new Exception(TrackerData.DecodeString2(306486447));
					}
					if (app.GetActiveTrfName() == TrackerData.DecodeString3(361327190)) {
						app.ActivateTrf(null);
						List<string> recent = AppActions.LoadRecentList();
						if (recent.Count > 0) {
							string last = recent[recent.Count - 1];
							// Answering Yes activates and loads that entry. Any other answer, or
							// an empty list or entry, skips loading and runs only the
							// continuation.
							if (!string.IsNullOrEmpty(last) && MessageWindow.ShowDialog(window, string.Concat(TrackerData.DecodeString3(361327177), last), TrackerData.DecodeString4(1906302344), MessageBoxImage.Question, MessageBoxButton.YesNo, MessageBoxResult.Yes, null, null, null, false) == MessageResult.Yes) {
								app.ActivateTrf(last);
								load();
								return;
							}
						}
						deferredLoad.Continuation();
						return;
					}
					// With no active file there is nothing to open, so only the continuation runs.
					if (string.IsNullOrEmpty(app.GetActiveTrfName())) {
						deferredLoad.Continuation();
						return;
					}
					load();
				}

				private static void LogStartup() {
					AppActions.LogTimingCheckpoint(TrackerData.DecryptString4(481312217));
				}

				private sealed class DeferredLoad {
					public ErrorDispatch Step;

					public ErrorHandler Owner;

					public Action Continuation;

					/// <summary>
					/// An access-denied failure un-minimizes the app and raises error event 2007
					/// naming the file. Any other exception propagates and skips the continuation.
					/// </summary>
					public void Load() {
						try {
							Owner.Owner.OpenFile(((TelraRixApp)Application.Current).GetActiveTrfName(), true, null);
						} catch (UnauthorizedAccessException ex) {
							((TelraRixApp)Application.Current).IsMinimized = false;
							AppActions.DispatchEvent(new Event(2007, TrackerData.DecodeString(1703544235), EventLevels.Error, TrackerData.DecodeString5(30271862), TrackerData.DecodeString2(306486444), null, ex, null, null, null, string.Concat(TrackerData.DecodeString2(306486445), ((TelraRixApp)Application.Current).GetActiveTrfName())), true, false, true);
						}
						Continuation();
					}
				}
			}
		}

		private sealed partial class ShutdownFlow {
			public MainWindow2 Owner;

			public bool Cancelled;

			public bool KeepWaiting;

			public void Watch() {
				if (Application.Current == null || Application.Current.MainWindow == null) {
					return;
				}
				try {
					Owner.Closing -= new CancelEventHandler(Owner.OnWindowClosing);
					// A cancelled close during auto-start only marks the window as closing, and
					// the refresh timer keeps running. Otherwise the timer is stopped when
					// present.
					if (Cancelled && Application.Current != null && ((TelraRixApp)Application.Current).IsAutoStart) {
						Owner.isClosing = true;
					} else if (Owner.RefreshTimer != null) {
						Owner.RefreshTimer.Stop();
					}
					AppActions.DisposeTrayIconOnUiThread();
					if (Application.Current != null && Application.Current.Windows != null && Application.Current.Windows.Count > 0) {
						// The main window is only hidden so it outlives the shutdown sequence,
						// while all other windows are closed.
						foreach (Window window in Application.Current.Windows) {
							if (window is MainWindow2) {
								window.Hide();
							} else {
								window.Close();
							}
						}
					}
					Owner.ShowInTaskbar = false;
					// The update warning appears only when KeepWaiting is set and an update is
					// available. Its text depends on IsAutoStart.
					if (KeepWaiting && AppActions.IsUpdateAvailable() && Application.Current != null) {
						if (((TelraRixApp)Application.Current).IsAutoStart) {
							MessageWindow.ShowDialog(null, TrackerData.DecryptString4(481312212), TrackerData.DecryptString(747579792), MessageBoxImage.Warning, null, null, null, null, null, false);
						} else {
							MessageWindow.ShowDialog(null, TrackerData.DecryptString(747579799), TrackerData.DecryptString4(481312215), MessageBoxImage.Warning, null, null, null, null, null, false);
						}
					}
				} catch (Exception ex) {
					// Any failure during teardown is logged as debug event 2077, and shutdown
					// still proceeds.
					AppActions.DispatchEvent(new Event(2077, TrackerData.DecryptString4(481312213), EventLevels.Debug, TrackerData.DecodeString(1703544280), null, null, ex, null, null, null, null), true, false, false);
				}
				if (Application.Current != null) {
					Application.Current.Dispatcher.BeginInvoke(new Action(BeginShutdown), new object[0]);
				}
			}

			public void BeginShutdown() {
				// The SaveFlow is built before the guard, so an early return leaves it unused.
				SaveFlow saveFlow = new SaveFlow();
				saveFlow.Owner = this;
				if (Application.Current == null || Application.Current.MainWindow == null) {
					return;
				}
				saveFlow.Shutdown = new ShuttingDown();
				NullableBoolToVisibilityConverter.ShowWindow(saveFlow.Shutdown, Owner, 800, 794);
				if (Application.Current != null) {
					// Execute is queued rather than called directly, so it runs on a later
					// dispatcher pass after the ShuttingDown window is shown.
					Application.Current.Dispatcher.BeginInvoke(new Action(saveFlow.Execute), new object[0]);
				}
			}

			private sealed partial class SaveFlow {
				/// <summary>
				/// Back-reference to the flow that created this object, set by BeginShutdown.
				/// </summary>
				public ShutdownFlow Owner;

				/// <summary>
				/// The ShuttingDown window that BeginShutdown shows before queuing Execute.
				/// </summary>
				public ShuttingDown Shutdown;
			}
		}
	}
}
