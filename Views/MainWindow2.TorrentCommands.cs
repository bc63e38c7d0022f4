/*
 * Handles WPF routed commands for the torrent grid. Each OnCanExecute handler enables its command
 * from the current selection or toolbar state, and each OnExecute handler acts on
 * TorrentGrid.SelectedItems. Starting downloads is handed to AppActions. Marking finished rewrites
 * DateFinished and then refreshes the filter counts and the filter. Details open one DetailsWindow
 * per torrent. Button sizing is driven by Settings.Default.ButtonSize, and the grow and shrink
 * checks read back the width that ApplyButtonSize sets on the first main toolbar item.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using TelraRix;
using TelraRix.Extension;
using TelraRix.Properties;

namespace Views
{
	public partial class MainWindow2 : MainWindow5
	{
		#region Start download
		/// <summary>
		/// Enabled when at least one selected torrent is not already downloading; a null grid or an
		/// empty selection disables it. With three selected and one idle, the loop stops at the
		/// idle one and enables the command.
		/// </summary>
		private void OnCanExecuteStartDownload(object sender, CanExecuteRoutedEventArgs e)
		{
			bool notDownloading = false;

			if (TorrentGrid != null)
			{
				if (TorrentGrid.SelectedItems.Count >= 1)
				{
					foreach (TorrentData itemData in TorrentGrid.SelectedItems)
					{
						if (!itemData.IsDownloading)
						{
							notDownloading = true;
							break;
						}
					}

					if (notDownloading)
						e.CanExecute = true;
					else
						e.CanExecute = false;
				}
				else
					e.CanExecute = false;
			}
			else
				e.CanExecute = false;

			e.Handled = true;
		}

		private void OnExecuteStartDownload(object sender, ExecutedRoutedEventArgs e)
		{
			// Passes the live selection collection to AppActions.QueueDownloads; a null e is
			// tolerated, and only the Handled flag is then skipped.
			AppActions.QueueDownloads(TorrentGrid.SelectedItems, true);

			if (e != null)
				e.Handled = true;
		}
		#endregion

		#region Check tracker
		/// <summary>
		/// Enabled whenever anything is selected; the finished state of the items is not examined
		/// here.
		/// </summary>
		private void OnCanExecuteMarkSelectedFinished(object sender, CanExecuteRoutedEventArgs e)
		{
			if (TorrentGrid != null)
			{
				if (TorrentGrid.SelectedItems.Count >= 1)
					e.CanExecute = true;
				else
					e.CanExecute = false;
			}
			else
				e.CanExecute = false;

			e.Handled = true;
		}
		#endregion

		#region Finished/Not Finished
		private void OnExecuteMarkSelectedFinished(object sender, ExecutedRoutedEventArgs e)
		{
			bool shiftPressed = false;
			if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
				shiftPressed = true;

			bool confirmed = false;

			// Shift held skips the confirmation prompt, and the marking below then runs
			// without asking.
			if (Settings.Default.ConfirmOnUnfinishTorrent && !shiftPressed)
			{
				// The loop stops after index 20, so at most 21 titles appear, followed by a
				// decoded suffix. With 30 selected, 21 titles are listed while the message still
				// reports the count 30.
				string titles = TrackerData.DecodeString(1703544081);

				for (int i = 0; i < TorrentGrid.SelectedItems.Count; i++)
				{
					titles = string.Concat(titles, (TorrentGrid.SelectedItems[i] as TorrentData).Title, TrackerData.DecodeString(1703543903));

					if (i == 20)
					{
						titles = string.Concat(titles, TrackerData.DecodeString3(361327213));
						break;
					}
				}

				if (!string.IsNullOrEmpty(titles))
					titles = Regex.Replace(titles, TrackerData.DecryptString3(1354512676), TrackerData.DecodeString3(361327468));

				string message = string.Concat(TrackerData.DecryptString(747579466), TorrentGrid.SelectedItems.Count.ToString(), TrackerData.DecryptString(747579467), titles);

				// Only a Yes answer sets confirmed; any other result leaves every torrent
				// unchanged.
				if (MessageWindow.ShowDialog(this, message, TrackerData.DecodeString(1703543889), MessageBoxImage.Question, MessageBoxButton.YesNo, MessageBoxResult.Yes, null, null, null, false) == MessageResult.Yes)
					confirmed = true;
			}

			// Runs when confirmed is true, when Shift is held, or when the confirmation setting is
			// off; answering No meets none of these.
			if (confirmed || shiftPressed || !Settings.Default.ConfirmOnUnfinishTorrent)
			{
				for (int i = 0; i < TorrentGrid.SelectedItems.Count; i++)
				{
					TorrentData torrent = (TorrentData)TorrentGrid.SelectedItems[i];

					// Finished or unknown (null) torrents get DateFinished = DateTime.MaxValue.
					// Unfinished ones are set to DateTime.MinValue only when
					// BanTorrentBidirectional is on, and are skipped otherwise. Each changed
					// torrent then calls SetIsFinishedOnRoverTorrents.
					if (torrent.IsFinished == true || !torrent.IsFinished.HasValue)
					{
						torrent.DateFinished = DateTime.MaxValue;
						torrent.SetIsFinishedOnRoverTorrents();
					}
					else if (Settings.Default.BanTorrentBidirectional)
					{
						torrent.DateFinished = DateTime.MinValue;
						torrent.SetIsFinishedOnRoverTorrents();
					}
				}

				// Runs once after the whole loop rather than once per torrent, with counts updated
				// before the filter is reapplied.
				UpdateFilterCounts();
				ApplyFilter();
			}

			if (e != null)
				e.Handled = true;
		}
		#endregion

		#region Remove Torrents
		private void OnCanExecuteShowDetails(object sender, CanExecuteRoutedEventArgs e)
		{
			if (TorrentGrid != null)
			{
				if (TorrentGrid.SelectedItems.Count >= 1)
					e.CanExecute = true;
				else
					e.CanExecute = false;
			}
			else
				e.CanExecute = false;

			e.Handled = true;
		}
		#endregion

		#region Details
		private void OnExecuteShowDetails(object sender, ExecutedRoutedEventArgs e)
		{
			// For each selected torrent, an open DetailsWindow whose Title and Torrent.GUID both
			// match is activated instead of opening a second one; otherwise a new window is
			// created and shown.
			foreach (TorrentData details in TorrentGrid.SelectedItems)
			{
				bool alreadyOpen = false;

				foreach (Window w in Application.Current.Windows)
				{
					if (w is DetailsWindow)
						if (w.Title == details.Title && ((DetailsWindow)w).Torrent.GUID == details.GUID)
						{
							alreadyOpen = true;
							w.Activate();
							break;
						}
				}

				if (!alreadyOpen)
				{
					DetailsWindow detailWindow = new DetailsWindow(details);
					detailWindow.Show(null);
				}
			}

			if (e != null)
				e.Handled = true;
		}
		#endregion

		#region Button size
		/// <summary>
		/// Buttons in all four toolbars get both width and height, menus in the plugin and main
		/// toolbars get height only, and any other item is left alone.
		/// </summary>
		private void ApplyButtonSize()
		{
			for (int i = 0; i < PluginsToolBar.Items.Count; i++)
			{
				if (PluginsToolBar.Items[i] is Button)
				{
					Button button = PluginsToolBar.Items[i] as Button;
					button.Width = Settings.Default.ButtonSize;
					button.Height = Settings.Default.ButtonSize;
				}
				else if (PluginsToolBar.Items[i] is Menu)
				{
					Menu menu = PluginsToolBar.Items[i] as Menu;
					menu.Height = Settings.Default.ButtonSize;
				}
			}

			for (int i = 0; i < MainToolBar.Items.Count; i++)
			{
				if (MainToolBar.Items[i] is Button)
				{
					Button button = MainToolBar.Items[i] as Button;
					button.Width = Settings.Default.ButtonSize;
					button.Height = Settings.Default.ButtonSize;
				}
				else if (MainToolBar.Items[i] is Menu)
				{
					Menu menu = MainToolBar.Items[i] as Menu;
					menu.Height = Settings.Default.ButtonSize;
				}
			}

			for (int i = 0; i < ButtonToolBarTop.Items.Count; i++)
			{
				if (ButtonToolBarTop.Items[i] is Button)
				{
					Button button = ButtonToolBarTop.Items[i] as Button;
					button.Width = Settings.Default.ButtonSize;
					button.Height = Settings.Default.ButtonSize;
				}
			}

			for (int i = 0; i < ButtonToolBarBottom.Items.Count; i++)
			{
				if (ButtonToolBarBottom.Items[i] is Button)
				{
					Button button = ButtonToolBarBottom.Items[i] as Button;
					button.Width = Settings.Default.ButtonSize;
					button.Height = Settings.Default.ButtonSize;
				}
			}
		}

		/// <summary>
		/// Enabled while the first main toolbar item is narrower than 48. Since enlarging adds 2, a
		/// size of 46 grows to 48, after which this disables the command.
		/// </summary>
		public void OnCanExecuteGrowButtons(object sender, CanExecuteRoutedEventArgs e)
		{
			if ((MainToolBar.Items[0] as Button).Width < 48)
				e.CanExecute = true;
			else
				e.CanExecute = false;

			e.Handled = true;
		}

		public void OnExecuteEnlargeButtons(object sender, ExecutedRoutedEventArgs e)
		{
			// The setting is saved before ApplyButtonSize resizes the items, so the next
			// CanExecute query sees the new width.
			Settings.Default.ButtonSize += 2;
			AppActions.SaveSettings();
			ApplyButtonSize();

			if (e != null)
				e.Handled = true;
		}

		public void OnCanExecuteShrinkButtons(object sender, CanExecuteRoutedEventArgs e)
		{
			// Enabled while the first main toolbar item is wider than 16.
			if ((MainToolBar.Items[0] as Button).Width > 16)
				e.CanExecute = true;
			else
				e.CanExecute = false;

			e.Handled = true;
		}
		#endregion
	}
}
