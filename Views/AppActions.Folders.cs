/*
 * Prepares the folders the app works in and sends or performs log-off. EnsureTrfFolder and
 * ApplyDownloadDirectory check a configured path. If it is empty or missing, they take
 * GetDefaultDirectory, build two nested subfolders below it, and pass each level through
 * EnsureDirectory. The first then activates a new uniquely named file there, while the second
 * saves the path to settings. GetDefaultDirectory depends on ResolveFolderPath and
 * CheckFilePermissions. Most failures are reported through DispatchEvent rather than thrown, and
 * the cached delegate fields are shared by every call.
 */
using System;
using System.Windows;
using System.IO;
using System.Security.Permissions;

namespace Views
{
public static partial class AppActions
{
		// Created once on first use, then reused.
		private static TelraRix.SendMessageCallback sendMessageCallback;
		/// <summary>
		/// Each of these is filled lazily with the ?? assignment the first time it is needed, then
		/// reused. Each one wraps a single UI method that is queued on the application's
		/// dispatcher.
		/// </summary>
		private static Action onFilterChanged;
		private static Action applySettingsAction;
		private static Action notifyUiAction;


	/// <summary>
	/// Builds a log-off request, stamps it with a value taken from the current application, and
	/// serializes it to a string before sending. The reply is handled by OnLogOffResponse.
	/// </summary>
	public static void SendLogOffRequest()
	{
		string message = null;
		{
			var request = new TelraRix.Definition.LogOffRequest();
			MainWindow5.SetMachineId(request, ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(884, 874)).ContentLength, 761, 755);
			message = TelraRix.Extension.StringExtension.SerializeToString<TelraRix.Definition.LogOffRequest>(request);
		}
		// The callback delegate is created only on the first call. Later calls reuse the one held
		// in sendMessageCallback.
		TelraRix.Services.SendMessage(TelraRix.TrackerData.DecryptString(747579822), message, sendMessageCallback ?? (sendMessageCallback = new TelraRix.SendMessageCallback(OnLogOffResponse)));
	}

	/// <summary>
	/// Wraps the exception in an Error-level event and hands it to DispatchEvent. Nothing is
	/// rethrown.
	/// </summary>
	public static void LogException(Exception exception)
	{
		DispatchEvent(new TelraRix.Event(2189, TelraRix.TrackerData.DecryptString(747579823), TelraRix.EventLevels.Error, TelraRix.TrackerData.DecodeString6(2142990055), TelraRix.TrackerData.DecodeString(1703544316), TelraRix.TrackerData.DecodeString6(2142989879), exception, null, null, null, null), true, false, true);
	}

	public static void LogOff(bool log)
	{
		// Every failure in these steps is swallowed, so the kill of the current process after the
		// catch still runs. The tray icon is disposed before the service log-off.
		try
		{
			DisposeTrayIconOnUiThread();
			TelraRix.Services.LogOff();
			if (log)
				DispatchEvent(new TelraRix.Event(2194, TelraRix.TrackerData.DecryptString2(1140769319), TelraRix.EventLevels.Debug, TelraRix.TrackerData.DecryptString(747579751), TelraRix.TrackerData.DecryptString4(481312129), null, null, null, null, null, null), true, true, false);
		}
		catch { }
		((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(487, 505)).CurrentProcess.Kill();
	}

	public static void EnsureTrfFolder()
	{
		// Without a current application there is nothing to resolve, so the method returns and
		// changes nothing.
		if (DoubleToStringConverter.GetCurrentApplication(57, 39) == null) return;
		String path = ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(516, 538)).GetActiveTrfName();
		try
		{
			// useDefault covers both an empty path and a path whose directory no longer exists.
			// directoryMissing is set only in the second case, so the warning and list cleanup
			// apply only when a named folder has vanished.
			bool useDefault = false, directoryMissing = false;
			if (TelraRix.Properties.Resources.IsStringEmpty(path, 443, 391))
			{
				useDefault = true;
			}
			else if (!RoverPanel.DirectoryExists(path, 608, 580))
			{
				useDefault = true;
				directoryMissing = true;
			}
			if (useDefault)
			{
				path = GetDefaultDirectory();
				// If the default location is not an existing directory, the method stops and
				// leaves the active file unchanged.
				if (!RoverPanel.DirectoryExists(path, 1014, 978)) return;

				EnsureDirectory(path);
				// Appends the first subfolder name. The folder is created only if it is absent,
				// and EnsureDirectory then clears any read-only flag on it.
				path = TelraRix.ChangePassword.ConcatStrings(path, TelraRix.TrackerData.DecryptString(747579816), 553, 603);
				if (!RoverPanel.DirectoryExists(path, 740, 704))
				{
					TelraRix.Debug.EnsureDirectory(path, 519, 555);
				}
				EnsureDirectory(path);
				path = TelraRix.ChangePassword.ConcatStrings(path, TelraRix.TrackerData.DecryptString2(1140769316), 1019, 905);
				if (!RoverPanel.DirectoryExists(path, 788, 816))
				{
					TelraRix.Debug.EnsureDirectory(path, 774, 810);
				}
				EnsureDirectory(path);
				// GetActiveTrfName still returns the old, missing file here. That is why it is
				// removed from the recent and open lists before ActivateTrf replaces it.
				if (directoryMissing)
				{
					RemoveRecentItem(((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(310, 296)).GetActiveTrfName());
					RemoveOpenItem(((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(536, 518)).GetActiveTrfName());
					if (DoubleToStringConverter.GetCurrentApplication(157, 131) != null)
					{
						// BeginInvoke queues ShowOfflineWarning on the application's dispatcher
						// without waiting, so this method carries on at once.
						IntToStringConverter2.GetDispatcher(DoubleToStringConverter.GetCurrentApplication(234, 244), 852, 835).BeginInvoke(onFilterChanged ?? (onFilterChanged = new Action(ShowOfflineWarning)), new object[0]);
					}
				}
				((TelraRixApp)Application.Current).ActivateTrf(BuildUniqueFileName(path + TelraRix.TrackerData.DecodeString4(1906302448), 2));
				// This runs after ActivateTrf, so the name recorded as open is the new file's
				// name.
				AddOpenItem(((TelraRixApp)Application.Current).GetActiveTrfName());
			}
			else
			{
				// An existing configured folder is kept as it is, apart from clearing a read-only
				// flag.
				EnsureDirectory(path);
			}
		}
		catch (Exception ex)
		{
			// The failing path is appended to the event text, and the exception is not rethrown to
			// the caller.
			DispatchEvent(new TelraRix.Event(2058, TelraRix.TrackerData.DecodeString5(30271936), TelraRix.EventLevels.Debug, TelraRix.TrackerData.DecryptString3(1354512433), TelraRix.TrackerData.DecodeString3(361327498), null, ex, null, null, null, TelraRix.TrackerData.DecodeString3(361327501) + path), false, false, true);
		}
	}

	/// <summary>
	/// Same fallback as EnsureTrfFolder, but for downloads: the chosen default path is written back to
	/// the settings and saved, so the fallback happens only once.
	/// </summary>
	public static void ApplyDownloadDirectory()
	{
		if (DoubleToStringConverter.GetCurrentApplication(714, 724) == null) return;
		String path = TelraRix.Properties.Settings.Default.DownloadDirectory;
		try
		{
			bool useDefault = false, directoryMissing = false;
			if (TelraRix.Properties.Resources.IsStringEmpty(path, 207, 243))
			{
				useDefault = true;
			}
			else if (!RoverPanel.DirectoryExists(path, 297, 269))
			{
				useDefault = true;
				directoryMissing = true;
			}
			if (useDefault)
			{
				path = GetDefaultDirectory();
				if (!RoverPanel.DirectoryExists(path, 528, 564)) return;

				EnsureDirectory(path);
				path = TelraRix.ChangePassword.ConcatStrings(path, TelraRix.TrackerData.DecodeString6(2142989878), 237, 159);
				if (!RoverPanel.DirectoryExists(path, 195, 231))
				{
					TelraRix.Debug.EnsureDirectory(path, 991, 1011);
				}
				EnsureDirectory(path);
				path = TelraRix.ChangePassword.ConcatStrings(path, TelraRix.TrackerData.DecryptString(747579817), 175, 221);
				if (!RoverPanel.DirectoryExists(path, 126, 90))
				{
					TelraRix.Debug.EnsureDirectory(path, 247, 219);
				}

				EnsureDirectory(path);
				// Storing and saving the fallback means the next call finds an existing directory
				// and takes the else branch.
				TelraRix.Properties.Settings.Default.DownloadDirectory = path;
				SaveSettings();
				// The error notice is queued only when a previously configured folder disappeared,
				// not when the setting was simply empty.
				if (directoryMissing && DoubleToStringConverter.GetCurrentApplication(338, 332) != null)
				{
					IntToStringConverter2.GetDispatcher((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(916, 906), 490, 509).BeginInvoke(applySettingsAction ?? (applySettingsAction = new Action(ShowErrorNotice)), new object[0]);
				}
			}
			else
			{
				EnsureDirectory(path);
			}
			
		}
		catch (Exception ex)
		{
			DispatchEvent(new TelraRix.Event(2051, TelraRix.TrackerData.DecryptString3(1354512593), TelraRix.EventLevels.Debug, TelraRix.TrackerData.DecodeString4(1906302331), TelraRix.TrackerData.DecryptString2(1140769317), null, ex, null, null, null, TelraRix.TrackerData.DecryptString2(1140769314) + path), true, false, true);
		}
	}

	public static string GetDefaultDirectory()
	{
		string path = null;
		// Before the application is initialized, this returns the user's Personal folder with no
		// permission check.
		if (!((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(727, 713)).IsInitialized)
		{
			return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
		}

		path = ResolveFolderPath(SearchFilterWindow.GetAssemblyLocation(TelraRixApp.LoadedAssembly, 160, 223));
		// Write and full access are demanded, and read is not. The write check also creates and
		// deletes a temporary file when the directory exists.
		if (CheckFilePermissions(path, false, true, true))
		{
			return path;
		}
	
		// Logged at Information level with the rejected path attached, before the UI prompt is
		// queued.
		DispatchEvent(new TelraRix.Event(9089, TelraRix.TrackerData.DecryptString3(1354512592), TelraRix.EventLevels.Information, TelraRix.TrackerData.DecodeString4(1906302447), TelraRix.TrackerData.DecryptString2(1140769315), TelraRix.TrackerData.DecodeString4(1906302446), null, null, null, null, TelraRix.ChangePassword.ConcatStrings(TelraRix.TrackerData.DecodeString3(361327500), path, 835, 817)), true, true, false);
		if (DoubleToStringConverter.GetCurrentApplication(708, 730) != null)
		{
			IntToStringConverter2.GetDispatcher(DoubleToStringConverter.GetCurrentApplication(649, 663), 367, 376).BeginInvoke(notifyUiAction ?? (notifyUiAction = new Action(ShowStartupPrompt)), new object[0]);
		}
		// Both callers pass this null to DirectoryExists and stop if the check fails.
		return null;
	}

	/// <summary>
	/// Does not create the directory. It only removes the ReadOnly attribute when present and
	/// returns true, and any failure is logged and turned into false. An empty path throws
	/// ArgumentException outside the try, so that error reaches the caller.
	/// </summary>
	public static bool EnsureDirectory(string path)
	{
		if (TelraRix.Properties.Resources.IsStringEmpty(path, 676, 664))
			throw new ArgumentException(TelraRix.TrackerData.DecodeString4(1906302445), TelraRix.TrackerData.DecryptString2(1140769312));
		var directory = new DirectoryInfo(path);
		try
		{
			if (IsReadOnlyDirectory(path))
				TelraRix.RegisterLogIn.SetFileAttributes(directory, ScalingHost.GetAttributes(directory, 568, 604) & ~FileAttributes.ReadOnly, 825, 805);
			return true;

		}
		catch (Exception ex)
		{
			DispatchEvent(new TelraRix.Event(9198, TelraRix.TrackerData.DecryptString4(481312254), TelraRix.EventLevels.Debug, TelraRix.TrackerData.DecodeString(1703544280), TelraRix.TrackerData.DecodeString6(2142989873), null, ex, null, null, null, TelraRix.ChangePassword.ConcatStrings(TelraRix.TrackerData.DecodeString6(2142989872), path, 235, 153)), true, false, true);
			return false;
		}
	}

	private static bool IsReadOnlyDirectory(string path)
	{
		if (TelraRix.Properties.Resources.IsStringEmpty(path, 748, 720))
			throw new ArgumentException(TelraRix.TrackerData.DecryptString(747579819), TelraRix.TrackerData.DecryptString4(481312255));
		var directory = new DirectoryInfo(path);
		// For example, Directory|ReadOnly gives 16|1 = 17, and 17 & 1 = 1 > 0, so the result is
		// true.
		return ((int)ScalingHost.GetAttributes(directory, 555, 591) & (int)FileAttributes.ReadOnly) > 0;
	}

	public static string ResolveFolderPath(string path)
	{
		// A path that is empty after trimming yields null without calling GetParentDirectory.
		if (TelraRix.Properties.Resources.IsStringEmpty(TelraRix.DefinitionManager.TrimText(path, 51, 73), 412, 416))
			return null;
		try
		{
			return SubscriptionDialog.GetParentDirectory(path, 378, 354);
		} catch (Exception ex) {
			// Exceptions from the lookup are logged with the input path, and null is returned in
			// their place.
			DispatchEvent(new TelraRix.Event(9091, TelraRix.TrackerData.DecryptString3(1354512598), TelraRix.EventLevels.Debug, TelraRix.TrackerData.DecodeString4(1906302331), TelraRix.TrackerData.DecryptString2(1140769313), null, ex, null, null, null, TelraRix.ChangePassword.ConcatStrings(TelraRix.TrackerData.DecryptString2(1140769326), path, 614, 532)), true, false, true);
			return null;
		}
	}

	/// <summary>
	/// Checks run in a fixed order: read, then write, then all access. The first SecurityException
	/// returns false. An UnauthorizedAccessException anywhere also returns false, and any other
	/// exception, such as one from an invalid path, is logged and returns false.
	/// </summary>
	public static bool CheckFilePermissions(string path, bool checkRead, bool checkWrite, bool checkAllAccess)
	{
		try
		{
			FileIOPermission readPermission = new FileIOPermission(FileIOPermissionAccess.Read, path);
			FileIOPermission writePermission = new FileIOPermission(FileIOPermissionAccess.Write, path);
			FileIOPermission allPermission = new FileIOPermission(FileIOPermissionAccess.AllAccess, path);
			if (checkRead)
				try { TelraRix.ShuttingDown.DemandPermission(readPermission, 630, 522); }
				catch (System.Security.SecurityException) { return false; }
			if (checkWrite)
				try { TelraRix.ShuttingDown.DemandPermission(writePermission, 1001, 917); }
				catch (System.Security.SecurityException) { return false; }
			// A real write test. A randomly named file with a one-byte buffer and DeleteOnClose is
			// created and disposed at once, so it leaves nothing behind.
			if (checkWrite && Directory.Exists(path))
				using (File.Create(Path.Combine(path, Path.GetRandomFileName()), 1, FileOptions.DeleteOnClose)) { }
			if (checkAllAccess)
				try { TelraRix.ShuttingDown.DemandPermission(allPermission, 434, 462); }
				catch (System.Security.SecurityException) { return false; }
			return true;
		} catch (System.UnauthorizedAccessException) { return false; }
		catch (Exception ex) {
			DispatchEvent(new TelraRix.Event(9046, TelraRix.TrackerData.DecryptString3(1354512599), TelraRix.EventLevels.Debug, TelraRix.TrackerData.DecodeString4(1906302331), null, null, ex, null, null, null, TelraRix.ChangePassword.ConcatStrings(TelraRix.TrackerData.DecryptString(747579818), path, 569, 587)), true, false, true);
			return false;
		}
	}

}}
