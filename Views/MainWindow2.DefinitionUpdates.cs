/*
 * Checks for definition updates and applies them. CheckForUpdates asks the service and passes its
 * answer to a handler. RunUpdateCheck sorts the reported updates into pending installs and
 * withdrawn definitions, then either opens the update flow or queues startup checks.
 * DownloadDefinitions fetches the first pending definition behind a progress window that can't be
 * closed before its bar reaches 100. ReloadFilters rebuilds the site and format panels of open
 * option and filter windows for the changed definition types. Several methods return early when
 * Application.Current is null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using TelraRix;
using TelraRix.Definition;

namespace Views
{
	public partial class MainWindow2
	{
		/// <summary>
		/// Asks the server which definitions have updates; UpdateCheckResultHandler takes the answer.
		/// </summary>
		public void CheckForUpdates(bool isQuiet, Window dialog, List<UpdateInfo> updates, bool installUpdates, QuickDelegate onComplete)
		{
			// isQuiet is stored as Silent and installUpdates as ShowPrompt, and the handler keeps
			// the dialog and onComplete for when the callback runs.
			var handler = new UpdateCheckResultHandler { Owner = this, Silent = isQuiet, Dialog = dialog, Callback = onComplete, ShowPrompt = installUpdates };
			TelraRix.Services.CheckForDefinitionUpdates(updates, new CheckForDefinitionUpdatesCallback(handler.HandleUpdateResult));
		}

		private void RunUpdateCheck(bool isQuiet, Window dialog, List<UpdateInfo> updates, bool installUpdates, QuickDelegate onComplete)
		{
			var startupChecks = new StartupChecks();
			startupChecks.IsQuiet = isQuiet;
			startupChecks.Dialog = dialog;

			// With no running application the method returns before doing anything else, and
			// onComplete is not called.
			if (Application.Current == null)
				return;

			// Enabled starts false and turns true below only when some update reports a
			// LatestVersion greater than its NewVersion.
			startupChecks.Enabled = false;
			var pendingUpdates = new List<UpdateInfo>();

			if (updates != null)
				if (updates.Count > 0)
				{
					foreach (var update in updates)
					{
						// An update is pending when it is new locally (no OrigVersion but a
						// NewVersion) or when both sides carry versions that compare unequal, such
						// as 1.2 against 1.3. An entry with a null Version on either side is not
						// pending.
						if ((update.OrigVersion == null && update.NewVersion != null)
							|| (update.OrigVersion != null && update.OrigVersion.Version != null
								&& update.NewVersion != null && update.NewVersion.Version != null
								&& update.OrigVersion.Version != update.NewVersion.Version))
						{
							pendingUpdates.Add(update);
						}
						else if (update.IsMissing)
						{
							// the definition was withdrawn, so the local copy is marked deprecated
							if (update.DefinitionType == DefinitionTypes.SearchSite)
							{
								// Only the first entry with a matching SeriesId gets the current
								// time as its DeprecatedDate. The other branches do the same for
								// their own collections, and other definition types are left
								// untouched.
								for (int i = 0; i < ((TelraRixApp)Application.Current).SearchSites.Count; i++)
								{
									if (((TelraRixApp)Application.Current).SearchSites[i].SeriesId == update.SeriesId)
									{
										((TelraRixApp)Application.Current).SearchSites[i].DeprecatedDate = DateTime.Now;
										break;
									}
								}
							}
							else if (update.DefinitionType == DefinitionTypes.FormatEnding)
							{
								for (int i = 0; i < ((TelraRixApp)Application.Current).FormatEndings.Count; i++)
								{
									if (((TelraRixApp)Application.Current).FormatEndings[i].SeriesId == update.SeriesId)
									{
										((TelraRixApp)Application.Current).FormatEndings[i].DeprecatedDate = DateTime.Now;
										break;
									}
								}
							}
							else if (update.DefinitionType == DefinitionTypes.PluginSite)
							{
								for (int i = 0; i < ((TelraRixApp)Application.Current).PluginSites.Count; i++)
								{
									if (((TelraRixApp)Application.Current).PluginSites[i].SeriesId == update.SeriesId)
									{
										((TelraRixApp)Application.Current).PluginSites[i].DeprecatedDate = DateTime.Now;
										break;
									}
								}
							}
							else if (update.DefinitionType == DefinitionTypes.ProxySite)
							{
								for (int i = 0; i < ((TelraRixApp)Application.Current).ProxySites.Count; i++)
								{
									if (((TelraRixApp)Application.Current).ProxySites[i].SeriesId == update.SeriesId)
									{
										((TelraRixApp)Application.Current).ProxySites[i].DeprecatedDate = DateTime.Now;
										break;
									}
								}
							}
						}

						// This test runs for every update, whether or not it is pending.
						if (update.LatestVersion != null && update.NewVersion != null && update.LatestVersion > update.NewVersion)
						{
							startupChecks.Enabled = true;
						}
					}
				}

			if (pendingUpdates.Count >= 1)
			{
				// When installing, onComplete is handed to the update window and the method
				// returns. Startup checks are not queued, and onComplete is not called here.
				if (installUpdates)
				{
					OpenUpdateWindow(startupChecks.Dialog, null, onComplete, pendingUpdates, startupChecks.IsQuiet);
					return;
				}
			}
			if (Application.Current != null)
			{
				// BeginInvoke queues the checks without waiting, so onComplete below can run
				// before they do.
				Application.Current.Dispatcher.BeginInvoke(new Action(startupChecks.RunStartupChecks));
			}

			if (onComplete != null)
			{
				onComplete(null);
			}
		}

		private void OpenUpdateWindow(Window parentWindow, UpdateProgress progress, QuickDelegate onComplete, List<UpdateInfo> updates, bool isManual)
		{
			var updateStarter = new UpdateStarter();
			updateStarter.ParentWindow = parentWindow;
			updateStarter.Progress = progress;
			updateStarter.OnComplete = onComplete;
			updateStarter.Updates = updates;
			updateStarter.IsManual = isManual;
			updateStarter.Host = this;

			// The starter is fully built before this check, but nothing is queued when there is no
			// application.
			if (Application.Current == null)
				return;

			Application.Current.Dispatcher.BeginInvoke(new Action(updateStarter.RunUpdate));
		}

		private void DownloadDefinitions(Window parentWindow, UpdateProgress progress, QuickDelegate onComplete, List<UpdateInfo> updates, bool isManual, List<DefinitionTypes> definitionTypes)
		{
			var handler = new UpdateCompletionHandler();
			handler.ParentWindow = parentWindow;
			handler.Progress = progress;
			handler.OnComplete = onComplete;
			handler.Updates = updates;
			handler.IsManual = isManual;
			handler.DefinitionTypes = definitionTypes;
			handler.Host = this;

			if (Application.Current == null)
				return;

			if (handler.Updates != null && handler.Updates.Count > 0)
			{
				// A new progress window is made only when the caller passed none, and its size
				// comes from the update count. A window that was passed in is reused.
				if (handler.Progress == null)
				{
					handler.Progress = new UpdateProgress(handler.Updates.Count);
					handler.Progress.ResizeMode = ResizeMode.CanMinimize;
					handler.Progress.Closing += new CancelEventHandler(OnUpdateProgressClosing);
					handler.Progress.Owner = handler.ParentWindow;
					handler.Progress.Show();
				}

				// The status text shows the first update's name, new version and definition type,
				// joined with text pieces from TrackerData.
				handler.Progress.statusText.Text = TrackerData.DecryptString2(1140769771) + handler.Updates[0].Name + TrackerData.DecodeString2(306486506) + handler.Updates[0].NewVersion.ToString() + TrackerData.DecryptString4(481311797) + handler.Updates[0].DefinitionType.ToString() + TrackerData.DecryptString3(1354512478);
			}

			// Only Updates[0] is requested, and OnUpdateCompleted receives the result. A null or
			// empty list falls through to call OnComplete(null) right away.
			if (handler.Updates != null && handler.Updates.Count > 0)
			{
				Services.GetDefinition(handler.Updates[0], new GetDefinitionCallback(handler.OnUpdateCompleted));
				return;
			}

			if (handler.OnComplete != null)
			{
				handler.OnComplete(null);
			}
		}

		private void OnUpdateProgressClosing(object sender, CancelEventArgs e)
		{
			if (Application.Current == null || Application.Current.MainWindow == null)
				return;

			UpdateProgress progress = sender as UpdateProgress;
			if (progress != null)
			{
				// Closing is cancelled while the bar is below 100. When there is no application or
				// main window, the close goes through.
				if (progress.progressBar.Value < 100)
				{
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Only panels tied to the listed types are rebuilt. For any other type nothing is rebuilt,
		/// but both timestamps are still set and the site sync still runs.
		/// </summary>
		private void ReloadFilters(List<DefinitionTypes> definitionTypes, bool isManual)
		{
			((TelraRixApp)Application.Current).LastReportTime = DateTime.Now;

			foreach (Window window in Application.Current.Windows)
			{
				if (window is OptionsWindow)
				{
					if (definitionTypes.Contains(DefinitionTypes.SearchSite))
					{
						(window as OptionsWindow).PopulateSourcesPanel();
						(window as OptionsWindow).PopulateSitesPanel();
					}

					if (definitionTypes.Contains(DefinitionTypes.FormatEnding))
					{
						(window as OptionsWindow).BuildThirdFormatChecks();
						(window as OptionsWindow).BuildFourthFormatChecks();
						(window as OptionsWindow).BuildSecondFormatChecks();
						(window as OptionsWindow).ApplyFilters();
					}
				}
			}

			// Every options window is refreshed before any search filter window.
			foreach (Window window in Application.Current.Windows)
			{
				if (window is SearchFilterWindow)
				{
					if (definitionTypes.Contains(DefinitionTypes.SearchSite))
					{
						(window as SearchFilterWindow).BuildSiteCheckBoxes();
					}

					if (definitionTypes.Contains(DefinitionTypes.FormatEnding))
					{
						(window as SearchFilterWindow).RebuildOnceFormatsPanel();
						(window as SearchFilterWindow).RebuildDailyFormatsPanel();
						(window as SearchFilterWindow).RefreshFormats();
					}
				}
			}

			((TelraRixApp)Application.Current).LastPingTime = DateTime.Now;

			AppActions.SyncSitesToApplication();
		}

		public void GoToNextEpisode(RoverSearch search, bool isManual, bool force = false)
		{
			// Forwards to ScheduleNextEpisode with 0 as the third argument, and force defaults to
			// false.
			ScheduleNextEpisode(search, isManual, 0, force);
		}
	}
}
