/*
 * Holds the app-wide helpers behind automatic rover scans, network-interface filtering and the
 * warning, notice and error prompts shown over the main window. ProcessRovers walks the model's
 * rovers and restarts searches that are due, limited by how busy the large worker pool is. Most
 * prompt methods return early when there is no application or main window, then show a
 * MessageWindow. Two prompts route their close result through cached callbacks that save a
 * don't-show-again choice to settings. ReportFatalError and ShowNotice call LogOff after their
 * modal dialog closes.
 */
using System;
using System.Management;
using System.Net.NetworkInformation;
using System.Windows;

using Amib.Threading;

using TelraRix;
using TelraRix.Definition;
using TelraRix.Properties;
using TelraRix.Extension;

namespace Views {
	public static partial class AppActions {
		// Created once on first use, then reused.
		private static MessageCallback statusMessageHandler;
		/// <summary>
		/// Paired with OnPeerBlockPromptClosed, as statusMessageHandler is with
		/// OnTorrentClientPromptClosed.
		/// </summary>
		private static MessageCallback errorMessageHandler;

		/// <summary>
		/// The object(object state) shape matches an Amib.Threading work item callback, and the
		/// method always returns null.
		/// </summary>
		static object ProcessRovers(object state) {
			if (Application.Current == null) {
				return null;
			}
			TelraRixApp app = (TelraRixApp)Application.Current;
			// Automatic searches run only when auto start is on and the app is not minimized;
			// otherwise nothing, IsScanningRovers included, is touched.
			if (!app.IsAutoStart || app.IsMinimized) {
				return null;
			}
			// IsScanningRovers stays true for the scan and is reset at the end; an exception inside the
			// loop would leave it set.
			app.IsScanningRovers = true;
			app.LastRoverScanTime = DateTime.Now;
			if (app.model.Rovers != null) {
				for (int i = 0; i < app.model.Rovers.Count; i++) {
					if (app.model.Rovers[i].LastRoverSearch != null) {
						// A rover is a candidate only when its Status is non-zero and its last
						// search is unfinished or marked DontStop.
						if (app.model.Rovers[i].Status != 0 && (!app.model.Rovers[i].LastRoverSearch.IsFinished || app.model.Rovers[i].DontStop)) {
							// A search that failed for lack of connectivity is retried only once
							// SitesReachable is true again.
							if (app.SitesReachable || !app.model.Rovers[i].LastRoverSearch.failedDueToInternetConnectivity) {
								// A search is due when its next run time has passed, when it never
								// ran (DateLastRan still equals default(DateTime)), or when it has
								// searches that are neither IsBack nor IsOut.
								if (app.model.Rovers[i].DateNextRun <= DateTime.Now
									|| app.model.Rovers[i].LastRoverSearch.DateLastRan == new DateTime()
									|| (app.model.Rovers[i].LastRoverSearch.Searches != null
										&& app.model.Rovers[i].LastRoverSearch.Searches.Count > 0
										&& !app.model.Rovers[i].LastRoverSearch.IsBack
										&& !app.model.Rovers[i].LastRoverSearch.IsOut)) {
									SmartThreadPool pool = app.LargeWorkerPool;
									// Reaching 20 busy threads ends the whole pass, not just this
									// rover. For example, if the pool is full at rover 3 of 10,
									// rovers 3 to 9 wait for the next call.
									if (pool.InUseThreads >= 20) {
										break;
									}
									//request a whole new search.
									ProcessLastSearch(app.model.Rovers[i], false);
								}
							}
						}
					}
				}
			}
			app.IsScanningRovers = false;
			return null;
		}
		public static bool IsMachineLoggedIn() {
			// This is an ordinal, case-sensitive match against the enum member's name, so any
			// other UpdateMessage text, including null, gives false.
			if (((TelraRixApp)Application.Current).UpdateMessage == LogInStates.MachineLoggedIn.ToString()) {
				return true;
			}
			return false;
		}
		static void DisposeResources() {
			TelraRixApp app = (TelraRixApp)Application.Current;
			if (app.GetTaskbarIcon() != null) {
				// Hiding comes before Dispose, and clearing the reference afterwards makes a
				// repeat call skip this block.
				app.GetTaskbarIcon().Visibility = System.Windows.Visibility.Collapsed;
				app.GetTaskbarIcon().Dispose();
				app.SetTaskbarIcon(null);
			}
		}
		static bool HasInterfaceName(NetworkInterface networkInterface) {
			// An interface whose address converts to empty or whitespace text counts as unnamed.
			if (networkInterface.GetPhysicalAddress() != null) {
				return !string.IsNullOrEmpty(StringExtension.SafeTrim(networkInterface.GetPhysicalAddress().ToString()));
			}
			return false;
		}
		static bool IsUsableInterface(NetworkInterface networkInterface) {
			// Loopback and tunnel adapters are rejected first. Then four case-matched text checks
			// on Name and Description can each reject the interface, and only an interface passing
			// all of them returns true.
			if (networkInterface.NetworkInterfaceType == NetworkInterfaceType.Loopback) {
				return false;
			}
			if (networkInterface.NetworkInterfaceType == NetworkInterfaceType.Tunnel) {
				return false;
			}
			if (StringExtension.SafeContains(networkInterface.Name, TrackerData.DecodeString4(1906302353), true)) {
				return false;
			}
			if (StringExtension.SafeContains(networkInterface.Description, TrackerData.DecodeString3(361327527), true)) {
				return false;
			}
			if (StringExtension.SafeContains(networkInterface.Name, TrackerData.DecodeString5(30271905), true)) {
				return false;
			}
			return !StringExtension.SafeContains(networkInterface.Description, TrackerData.DecodeString6(2142989910), true);
		}
		static string GetInterfaceKey(NetworkInterface networkInterface) {
			// This uses the same trimmed address text that HasInterfaceName tests, so an interface
			// passing that check yields a non-empty key.
			return StringExtension.SafeTrim(networkInterface.GetPhysicalAddress().ToString());
		}
		static void ReportFatalError() {
			TelraRixApp app = (TelraRixApp)Application.Current;
			// ShowDialog is modal, so the event is dispatched and the session logged off only
			// after the user closes the warning.
			MessageWindow.ShowDialog(app.MainWindow, TrackerData.DecodeString2(306486608), TrackerData.DecodeString5(30271904), MessageBoxImage.Warning, null, null, null, TrackerData.DecryptString3(1354512615), null, false);
			// The detail text joins the current search query, filter text, save path, proxy host,
			// user name and email, each preceded by its own separator string.
			DispatchEvent(new Event(9088, TrackerData.DecodeString(1703544225), EventLevels.Debug, TrackerData.DecodeString5(30271862), TrackerData.DecodeString2(306486609), null, null, null, null, null,
				TrackerData.DecodeString2(306486610) + app.SearchQuery
				+ TrackerData.DecodeString3(361327526) + app.FilterText
				+ TrackerData.DecryptString2(1140769294) + app.SavePath
				+ TrackerData.DecryptString(747579777) + app.ProxyHost
				+ TrackerData.DecodeString6(2142989905) + app.UserName
				+ TrackerData.DecryptString2(1140769295) + app.UserEmail), true, false, true);
			LogOff(true);
		}
		static void ShowNotice() {
			MessageWindow.ShowDialog(Application.Current.MainWindow, TrackerData.DecryptString3(1354512614), TrackerData.DecodeString3(361327193), MessageBoxImage.Warning, null, null, null, TrackerData.DecryptString2(1140769292), null, false);
			LogOff(false);
		}
		static void ValidateProxySettings() {
			if (Application.Current == null || Application.Current.MainWindow == null) {
				return;
			}
			// Background work is started before the reachability checks. The error appears only
			// when general sites respond but the proxy site does not, so a full outage produces no
			// proxy message here.
			StartBackgroundWork(false);
			if (!((TelraRixApp)Application.Current).SitesReachable) {
				return;
			}
			if (IsHostReachable(Settings.Default.ProxySite)) {
				return;
			}
			MessageWindow.Show(Application.Current.MainWindow, TrackerData.DecryptString2(1140769293), TrackerData.DecodeString4(1906302352), MessageBoxImage.Error, null, null, null, null, null, false);
		}
		static void CheckProxySite() {
			if (Application.Current == null || Application.Current.MainWindow == null) {
				return;
			}
			// This follows the same steps as ValidateProxySettings but shows a different message
			// pair.
			StartBackgroundWork(false);
			if (!((TelraRixApp)Application.Current).SitesReachable) {
				return;
			}
			if (IsHostReachable(Settings.Default.ProxySite)) {
				return;
			}
			MessageWindow.Show(Application.Current.MainWindow, TrackerData.DecryptString4(481312222), TrackerData.DecryptString(747579778), MessageBoxImage.Error, null, null, null, null, null, false);
		}
		static void ShowWarningDialog() {
			if (Application.Current == null || Application.Current.MainWindow == null) {
				return;
			}
			MessageWindow.Show(Application.Current.MainWindow, TrackerData.DecodeString6(2142989904), TrackerData.DecodeString(1703544230), MessageBoxImage.Error, null, null, null, null, null, false);
		}
		static void ShowTorrentClientPrompt() {
			if (Application.Current == null || Application.Current.MainWindow == null) {
				return;
			}
			if (statusMessageHandler == null) {
				statusMessageHandler = new MessageCallback(OnTorrentClientPromptClosed);
			}
			MessageWindow.Show(Application.Current.MainWindow, TrackerData.DecodeString5(30271907), TrackerData.DecodeString2(306486611), MessageBoxImage.Warning, MessageBoxButton.OK, MessageBoxResult.OK, statusMessageHandler, TrackerData.DecryptString(747579779), null, true);
		}
		static void ShowFilterPrompt() {
			if (Application.Current == null || Application.Current.MainWindow == null) {
				return;
			}
			(Application.Current.MainWindow as MainWindow2).GettingPreparedGrid.Visibility = System.Windows.Visibility.Visible;
			MessageWindow.ShowDialog(null, TrackerData.DecryptString4(481312223), TrackerData.DecryptString(747579804), MessageBoxImage.Warning, null, null, null, null, null, false);
		}
		static void ShowPeerBlockPrompt() {
			if (Application.Current == null || Application.Current.MainWindow == null) {
				return;
			}
			if (errorMessageHandler == null) {
				errorMessageHandler = new MessageCallback(OnPeerBlockPromptClosed);
			}
			MessageWindow.Show(Application.Current.MainWindow, TrackerData.DecodeString4(1906302351), TrackerData.DecryptString2(1140769290), MessageBoxImage.Warning, MessageBoxButton.OK, MessageBoxResult.OK, errorMessageHandler, TrackerData.DecodeString2(306486612), null, true);
		}
		static void OnTorrentClientPromptClosed(MessageResult result, bool dontShowAgain) {
			// Only a true flag is saved. Closing without it leaves the stored setting unchanged,
			// and result is not consulted.
			if (dontShowAgain) {
				Settings.Default.DontShowDontHaveTorrentClient = true;
				SaveSettings();
			}
		}
		static void OnPeerBlockPromptClosed(MessageResult result, bool dontShowAgain) {
			if (dontShowAgain) {
				Settings.Default.DontShowDontHavePeerBlockRunning = true;
				SaveSettings();
			}
		}
		static void OnLogOffResponse(string message, Exception exception) {
			// The handler is posted asynchronously to the UI dispatcher so error handling runs on
			// the UI thread. Without an application the exception is dropped, and message is never
			// read.
			ErrorHandler2 handler = new ErrorHandler2();
			handler.error = exception;
			if (Application.Current != null) {
				Application.Current.Dispatcher.BeginInvoke(new Action(handler.Handle), new object[0]);
			}
		}
		static void ShowOfflineWarning() {
			if (Application.Current == null || Application.Current.MainWindow == null) {
				return;
			}
			// Unlike the error prompts, this one uses the Information icon, and it returns without
			// waiting for the user.
			MessageWindow.Show(Application.Current.MainWindow, TrackerData.DecryptString3(1354512613), TrackerData.DecodeString3(361327192), MessageBoxImage.Information, null, null, null, null, null, false);
		}
		static void ShowErrorNotice() {
			if (Application.Current == null || Application.Current.MainWindow == null) {
				return;
			}
			MessageWindow.Show(Application.Current.MainWindow, TrackerData.DecryptString2(1140769291), TrackerData.DecodeString4(1906302350), MessageBoxImage.Information, null, null, null, null, null, false);
		}
	}
}
