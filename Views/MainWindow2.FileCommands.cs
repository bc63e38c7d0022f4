/*
 * Handles the main window's file commands: opening one rover file, importing several into the
 * active file, saving, save-as, showing the filter window and exiting. Each command has a
 * CanExecute handler, gated on whether the model holds rovers, on IsAutoStart, or both. An import
 * checks its files, shows the busy overlay, sets IsMinimized and passes the files to
 * AppActions.OpenTrfFiles. TrfOpenContext gets the result back, moves it to the UI thread, adds
 * the rovers to the model, saves them and selects the first. The app's shared Rovers collection
 * and its IsMinimized flag link these steps.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Ookii.Dialogs.Wpf;
using TelraRix;
using TelraRix.Extension;

namespace Views
{
	public partial class MainWindow2 : MainWindow5
	{

		/// <summary>
		/// The dialog starts in the active file's folder when there is an active file and that
		/// folder exists. Otherwise it starts under the default directory: at a path below it when
		/// the checked folder exists, or else in the default directory itself.
		/// </summary>
		private void OpenRoverFileExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			var dialog = new VistaOpenFileDialog();
			dialog.Filter = TrackerData.DecodeString6(2142990208);
			dialog.Multiselect = false;
			dialog.Title = TrackerData.DecryptString2(1140769776);
			dialog.CheckFileExists = true;
			dialog.CheckPathExists = true;
			if (!string.IsNullOrEmpty(((TelraRixApp)Application.Current).GetActiveTrfName())
				&& Directory.Exists(AppActions.ResolveFolderPath(((TelraRixApp)Application.Current).GetActiveTrfName())))
			{
				DateTimeToStringConverter2.SetDialogPath(dialog, AppActions.ResolveFolderPath(((TelraRixApp)Application.Current).GetActiveTrfName()), 618, 539);
			}
			else
			{
				string defaultDirectory = AppActions.GetDefaultDirectory();
				if (Directory.Exists(defaultDirectory + TrackerData.DecodeString2(306486594)))
					DateTimeToStringConverter2.SetDialogPath(dialog, defaultDirectory + TrackerData.DecodeString(1703543887), 662, 743);
				else
					DateTimeToStringConverter2.SetDialogPath(dialog, defaultDirectory, 107, 26);
			}
			bool? result = dialog.ShowDialog();
			// ShowDialog returns a nullable bool; only an explicit true (OK) opens the file, while
			// cancel or null goes straight to marking the command handled.
			if (result.HasValue && result.Value)
			{
				try
				{
					OpenFile(dialog.FileName, true, null);
				}
				catch (UnauthorizedAccessException ex)
				{
					((TelraRixApp)Application.Current).IsMinimized = false;
					MessageWindow.Show(this, TrackerData.DecryptString2(1140769777), TrackerData.DecodeString4(1906302373), MessageBoxImage.Warning, null, null, null, null, null, false);
					AppActions.DispatchEvent(new Event(2042, TrackerData.DecryptString(747579468), EventLevels.Error, TrackerData.DecodeString6(2142989952), TrackerData.DecodeString(1703543884), TrackerData.DecodeString6(2142990211) + dialog.FileName, ex, null, null, null, TrackerData.DecodeString6(2142990210) + dialog.FileName), true, false, true);
				}
				catch (Exception ex)
				{
					((TelraRixApp)Application.Current).IsMinimized = false;
					MessageWindow.Show(this, TrackerData.DecodeString4(1906302372), TrackerData.DecryptString2(1140769790), MessageBoxImage.Error, null, null, null, null, null, false);
					AppActions.DispatchEvent(new Event(2087, TrackerData.DecryptString4(481311785), EventLevels.Error, TrackerData.DecodeString(1703544280), TrackerData.DecodeString6(2142990221), TrackerData.DecodeString(1703543885) + dialog.FileName, ex, null, null, null, TrackerData.DecodeString(1703543890) + dialog.FileName), true, false, true);
				}
			}
			// Marking the routed command handled stops it from bubbling to other handlers.
			e.Handled = true;
		}

		private void CanExecuteSelectionCommand(object sender, CanExecuteRoutedEventArgs e)
		{
			// Enabled only when the grid exists, the model holds at least one rover and
			// IsAutoStart is set; a null Rovers short-circuits to disabled.
			if (RoversDataGrid != null
				&& ((TelraRixApp)Application.Current).model.Rovers != null
				&& ((TelraRixApp)Application.Current).model.Rovers.Count >= 1
				&& ((TelraRixApp)Application.Current).IsAutoStart)
				e.CanExecute = true;
			else
				e.CanExecute = false;
			e.Handled = true;
		}

		private void ImportRoverFilesExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			var context = new DialogContext();
			context.Owner = this;
			// With no running application there is no model to import into, so the command ends
			// here.
			if (Application.Current == null)
				return;
			// An import needs an active file that is still on disk; without one the user is warned
			// and nothing is opened.
			if (string.IsNullOrEmpty(((TelraRixApp)Application.Current).GetActiveTrfName())
				|| !File.Exists(((TelraRixApp)Application.Current).GetActiveTrfName()))
			{
				MessageWindow.Show(this, TrackerData.DecodeString4(1906302371), TrackerData.DecryptString2(1140769791), MessageBoxImage.Warning, null, null, null, null, null, false);
				return;
			}
			context.Dialog = new VistaOpenFileDialog();
			context.Dialog.Filter = TrackerData.DecryptString(747579469);
			context.Dialog.Multiselect = true;
			context.Dialog.Title = TrackerData.DecryptString(747579470);
			context.Dialog.CheckFileExists = true;
			context.Dialog.CheckPathExists = true;
			if (!string.IsNullOrEmpty(((TelraRixApp)Application.Current).GetActiveTrfName())
				&& Directory.Exists(AppActions.ResolveFolderPath(((TelraRixApp)Application.Current).GetActiveTrfName())))
			{
				DateTimeToStringConverter2.SetDialogPath(context.Dialog, AppActions.ResolveFolderPath(((TelraRixApp)Application.Current).GetActiveTrfName()), 734, 687);
			}
			else
			{
				string defaultDirectory = AppActions.GetDefaultDirectory();
				if (Directory.Exists(defaultDirectory + TrackerData.DecodeString6(2142989894)))
					DateTimeToStringConverter2.SetDialogPath(context.Dialog, defaultDirectory + TrackerData.DecodeString(1703543887), 508, 397);
				else
					DateTimeToStringConverter2.SetDialogPath(context.Dialog, defaultDirectory, 109, 28);
			}
			bool? result = context.Dialog.ShowDialog();
			if (result.HasValue && result.Value)
			{
				// An OK with no file names selected ends the import quietly.
				if (context.Dialog.FileNames == null || context.Dialog.FileNames.Length < 1)
					return;
				// Only a Yes answer goes on to load anything; any other answer leaves the model
				// untouched.
				if (MessageWindow.ShowDialog(this, TrackerData.DecodeString2(306486501), TrackerData.DecodeString5(30271607), MessageBoxImage.Question, MessageBoxButton.YesNo, MessageBoxResult.Yes, null, null, null, false) == MessageResult.Yes)
				{
					var openContext = new TrfOpenContext();
					openContext.Parent = context;
					string[] fileNames = context.Dialog.FileNames;
					for (int i = 0; i < fileNames.Length; i++)
					{
						string fileName = fileNames[i];
						// Choosing the active saved-search file itself (compared without case) aborts
						// the whole import before anything is opened, so no file is imported when
						// one fails this check.
						if (fileName.SafeToLower() == ((TelraRixApp)Application.Current).GetActiveTrfName().SafeToLower())
						{
							if (context.Dialog.FileNames.Length > 1)
								MessageWindow.Show(this, TrackerData.DecodeString3(361327220), TrackerData.DecryptString3(1354512697), MessageBoxImage.Warning, null, null, null, null, null, false);
							else
								MessageWindow.Show(this, TrackerData.DecryptString2(1140769788), TrackerData.DecodeString4(1906302370), MessageBoxImage.Warning, null, null, null, null, null, false);
							return;
						}
						// A file that no longer exists also aborts the whole import, with wording
						// that differs for a single file or a multi-file selection.
						if (!File.Exists(fileName))
						{
							if (context.Dialog.FileNames.Length > 1)
								MessageWindow.Show(this, TrackerData.DecryptString4(481311782) + fileName + TrackerData.DecodeString(1703543891), TrackerData.DecodeString(1703543888), MessageBoxImage.Warning, null, null, null, null, null, false);
							else
								MessageWindow.Show(this, TrackerData.DecryptString(747579471) + fileName + TrackerData.DecodeString6(2142990220), TrackerData.DecodeString6(2142990223), MessageBoxImage.Warning, null, null, null, null, null, false);
							return;
						}
					}
					// The overlay text depends on whether one file or several are loading, and
					// focus moves onto the overlay while it shows.
					if (context.Dialog.FileNames.Length > 1)
						BusyText.Text = TrackerData.DecodeString5(30271606);
					else
						BusyText.Text = TrackerData.DecodeString4(1906302369);
					BusyGrid.Visibility = Visibility.Visible;
					BusyGrid.Focus();
					if (Application.Current == null)
						return;
					((TelraRixApp)Application.Current).IsMinimized = true;
					// The current rover count is recorded before loading, and OpenTrfFiles
					// receives it plus one, so with 3 rovers loaded it gets 4.
					openContext.RoverCount = ((TelraRixApp)Application.Current).model.Rovers.Count;
					OpenTrfFileDelegate callback = new OpenTrfFileDelegate(openContext.OnTrfFileOpened);
					// The results come back through OnTrfFileOpened, which finishes the import.
					AppActions.OpenTrfFiles(context.Dialog.FileNames, callback, openContext.RoverCount + 1);
				}
			}
			e.Handled = true;
		}

		private void CanExecuteHasRovers(object sender, CanExecuteRoutedEventArgs e)
		{
			// Enabled as soon as the model holds one or more rovers.
			if (((TelraRixApp)Application.Current).model.Rovers.Count >= 1)
				e.CanExecute = true;
			else
				e.CanExecute = false;
			e.Handled = true;
		}

		private void SaveExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// With no active file name, Save falls back to the save-as path, so the user picks a
			// file; otherwise the rovers are written to the active file.
			if (string.IsNullOrEmpty(((TelraRixApp)Application.Current).GetActiveTrfName()))
				SaveAllRoversAs(true, null, null);
			else
				SaveRoversToActiveFile(true, true, null, false);
			e.Handled = true;
		}

		private void CanExecuteRefreshAll(object sender, CanExecuteRoutedEventArgs e)
		{
			if (((TelraRixApp)Application.Current).model.Rovers.Count >= 1)
				e.CanExecute = true;
			else
				e.CanExecute = false;
			e.Handled = true;
		}

		private void SaveAsExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			SaveAllRoversAs(true, null, null);
			e.Handled = true;
		}

		private void CanExecuteWhenRoversExist(object sender, CanExecuteRoutedEventArgs e)
		{
			// Checks Rovers for null before reading its count, so a missing collection just
			// disables the command.
			if (((TelraRixApp)Application.Current).model.Rovers != null
				&& ((TelraRixApp)Application.Current).model.Rovers.Count > 0)
				e.CanExecute = true;
			else
				e.CanExecute = false;
			e.Handled = true;
		}

		private void OpenFilterWindowExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			bool found = false;
			// Keeps a single filter window: an open one is brought to the front instead of
			// creating a second.
			foreach (Window window in Application.Current.Windows)
			{
				if (window is FilterWindow)
				{
					found = true;
					window.Activate();
					break;
				}
			}
			if (!found)
				WindowExtension.Show(new FilterWindow(), null);
			e.Handled = true;
		}

		private void CanExecuteAlways(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
			e.Handled = true;
		}

		private void ExitExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Exit reuses the click handler, passing null for both sender and arguments.
			OnExitClick(null, null);
			e.Handled = true;
		}

		private void CanExecuteWhenToggled(object sender, CanExecuteRoutedEventArgs e)
		{
			// Availability follows the IsAutoStart flag alone.
			if (((TelraRixApp)Application.Current).IsAutoStart)
				e.CanExecute = true;
			else
				e.CanExecute = false;
			e.Handled = true;
		}

		/// <summary>
		/// Holds the owner window and the dialog so the later callback can reach the busy overlay
		/// through Parent.Owner.
		/// </summary>
		private sealed class DialogContext
		{
			public MainWindow2 Owner;
			public VistaOpenFileDialog Dialog;
		}

		/// <summary>
		/// The state of an import: once the chosen files are parsed (on a pool thread), their
		/// rovers are added to the model and saved to the active file, on the UI thread.
		/// </summary>
		private sealed class TrfOpenContext
		{
			public DialogContext Parent;
			public int RoverCount;

			/// <summary>
			/// Drops the result when the application is gone; otherwise it queues Apply on the UI
			/// dispatcher with BeginInvoke and returns without waiting for it.
			/// </summary>
			public void OnTrfFileOpened(System.Collections.Generic.List<RoverData> rovers, Exception ex)
			{
				if (Application.Current != null)
					Application.Current.Dispatcher.BeginInvoke(new Action(() => Apply(rovers, ex)));
			}

			private void Apply(System.Collections.Generic.List<RoverData> rovers, Exception ex)
			{
				// If the application or its main window has gone by the time the queued work runs,
				// there is nothing left to update.
				if (Application.Current == null || Application.Current.MainWindow == null)
					return;
				TelraRixApp app = (TelraRixApp)Application.Current;
				// The overlay is hidden first, so it disappears whether the load succeeded or not.
				Parent.Owner.BusyGrid.Visibility = Visibility.Collapsed;
				// A null or empty result is treated as a failure. Only an exception is reported
				// through HandleLoadError, so an empty list ends silently.
				if (ex != null || rovers == null || rovers.Count < 1)
				{
					app.IsMinimized = false;
					if (ex != null)
						Parent.Owner.HandleLoadError(true, ex, null);
					return;
				}
				foreach (RoverData rover in rovers)
					app.model.Rovers.Add(rover);
				// Results get their Parent while IsMinimized is still set; the startup scoring
				// pass runs once it is cleared.
				AppActions.InitializeRovers();
				app.IsMinimized = false;
				// After clearing the flag, background work is queued, and the merged set is saved
				// without blocking the UI. The first new rover is then selected, and rovers[0]
				// exists because the count was checked above.
				AppActions.QueueBackgroundUpdate();
				Parent.Owner.SaveRoversInBackground();
				Parent.Owner.SelectRover(rovers[0]);
			}
		}
	}
}
