/*
 * Saves a list of rover records to a file: it checks the target folder and creates it where it
 * can, then serializes the list either on a worker-pool thread or inline. When the path is missing
 * or its folder can't be used, calls driven by the user fall back to SaveRoversAs, while
 * background calls retry recursively against the app's active file name. SaveRoversToFile and
 * SaveRoversWorker share the app's IsPaused flag. The first sets it before saving the current file
 * and the second clears it afterwards; a current-file request that arrives in between sets
 * isDirty2 and queues its callback on SaveCompleted. A null or empty rover list instead may delete
 * the existing file unless keepExistingFile is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Amib.Threading;
using TelraRix;
using TelraRix.Extension;

namespace Views
{
    public partial class MainWindow2 : MainWindow5
    {
        /// <summary>
        /// Most early exits run the callback directly. Exits that hand off to SaveRoversAs or
        /// recurse pass it along instead, a deferred request queues it, and a queued or inline save
        /// leaves it for SaveRoversWorker to run once the write finishes.
        /// </summary>
        public void SaveRoversToFile(bool useWorkerPool, bool directUserAction, List<RoverData> rovers, string filePath,
            bool savingCurrentTrf, Action callback, bool keepExistingFile = false)
        {
            // With no running Application the method returns without running the callback.
            if (Application.Current == null) return;
            var app = (TelraRixApp)Application.Current;
            // Nothing is saved unless IsAutoStart is set, but the callback still runs so a caller
            // chained on it continues.
            if (!app.IsAutoStart)
            {
                if (callback != null) callback();
                return;
            }

            // A minimized app skips the save the same way and still runs the callback.
            if (app.IsMinimized)
            {
                if (callback != null) callback();
                return;
            }

            // Path and folder checks happen only when there is something to write. A null or empty
            // list goes straight to the deletion branch below.
            if (rovers != null && rovers.Count > 0)
            {
                // With no target path, a direct call made without the worker pool asks the user
                // before handing off to SaveRoversAs. Any other caller retries against the active
                // file name after EnsureTrfFolder.
                if (string.IsNullOrEmpty(filePath))
                {
                    // For example, filePath "" with directUserAction true and useWorkerPool false
                    // shows the Yes/No dialog. Yes passes the empty path on to SaveRoversAs, and
                    // No just runs the callback. With useWorkerPool true the same call skips the
                    // dialog and retries with the active name.
                    if (directUserAction && !useWorkerPool)
                    {
                        if (MessageWindow.ShowDialog(this, TrackerData.DecryptString2(1140769768),
                                TrackerData.DecodeString4(1906302386), MessageBoxImage.Question,
                                MessageBoxButton.YesNo, MessageBoxResult.Yes, null, null, null, false) ==
                            MessageResult.Yes)
                        {
                            SaveRoversAs(useWorkerPool, null, rovers, filePath, savingCurrentTrf, callback);
                            return;
                        }

                        if (callback != null) callback();
                        return;
                    }

                    // EnsureTrfFolder is called before the active name is read, and the recursive
                    // call then repeats all these checks with that name.
                    AppActions.EnsureTrfFolder();
                    SaveRoversToFile(useWorkerPool, directUserAction, rovers, app.GetActiveTrfName(),
                        savingCurrentTrf, callback);
                    return;
                }

                // An empty resolved folder is logged. The user-driven path then goes to
                // SaveRoversAs with a null path, and the background path retries with the active
                // file.
                var folder = AppActions.ResolveFolderPath(filePath);
                // The event is dispatched before the split, so both the user-driven and the
                // background branches log it.
                if (string.IsNullOrEmpty(folder))
                {
                    AppActions.DispatchEvent(new Event(2057, TrackerData.DecryptString3(1354512653),
                        EventLevels.Debug, TrackerData.DecodeString4(1906302331),
                        null, null, null, null, null, null, null), true, false, true);
                    if (directUserAction)
                    {
                        SaveRoversAs(useWorkerPool, null, rovers, null, savingCurrentTrf, callback);
                        return;
                    }

                    AppActions.EnsureTrfFolder();
                    SaveRoversToFile(useWorkerPool, directUserAction, rovers, app.GetActiveTrfName(),
                        savingCurrentTrf, callback);
                    return;
                }

                // When the folder is missing, its root is checked on its own. This separates a
                // missing drive or share, which can't be fixed here, from a missing subfolder that
                // CreateDirectory can add.
                if (!Directory.Exists(folder))
                {
                    var location = LocationTypes.Unknown;
                    // ParsePathLocation returns the root and reports through location how the path
                    // was classified, which picks the dialog further down.
                    var root = AppActions.ParsePathLocation(folder, out location);
                    if (!Directory.Exists(root))
                    {
                        AppActions.DispatchEvent(new Event(2059, TrackerData.DecodeString6(2142989944),
                            EventLevels.Debug, TrackerData.DecodeString2(306486693),
                            null, null, null, null, null, null,
                            TrackerData.DecryptString3(1354512652) + filePath), true, false, true);
                        if (!directUserAction)
                        {
                            AppActions.EnsureTrfFolder();
                            var activePath = app.GetActiveTrfName();
                            // This comparison stops the retry from recursing onto the same path.
                            // For example, filePath "D:\Data\a.trf" and an active name
                            // "d:\data\A.trf" compare equal under OrdinalIgnoreCase, so only the
                            // callback runs.
                            if (string.Equals(activePath, filePath, StringComparison.OrdinalIgnoreCase))
                            {
                                if (callback != null) callback();
                                return;
                            }

                            SaveRoversToFile(useWorkerPool, directUserAction, rovers, activePath,
                                savingCurrentTrf, callback);
                            return;
                        }

                        // The message depends on how ParsePathLocation classified the root. An
                        // Unknown location shows no dialog but still falls through to SaveRoversAs.
                        if (location == LocationTypes.UncPath)
                            MessageWindow.ShowDialog(this,
                                TrackerData.DecryptString(747579514) + root + TrackerData.DecodeString6(2142989947),
                                TrackerData.DecodeString6(2142989946), MessageBoxImage.Information,
                                null, null, null, null, null, false);
                        else if (location == LocationTypes.LetteredDrive)
                            MessageWindow.ShowDialog(this,
                                TrackerData.DecryptString(747579515) + root + TrackerData.DecodeString6(2142989947),
                                TrackerData.DecodeString6(2142989946), MessageBoxImage.Information,
                                null, null, null, null, null, false);
                        else if (location == LocationTypes.Other)
                            MessageWindow.ShowDialog(this, TrackerData.DecryptString(747579508),
                                TrackerData.DecryptString4(481311794), MessageBoxImage.Information,
                                null, null, null, null, null, false);

                        // Every location type, Unknown included, reaches SaveRoversAs with a null
                        // path after its dialog (if any).
                        SaveRoversAs(useWorkerPool, null, rovers, null, savingCurrentTrf, callback);
                        return;
                    }

                    try
                    {
                        // This is reached only when the root exists, so failure here means the
                        // subfolder itself could not be made.
                        Directory.CreateDirectory(folder);
                    }
                    catch (Exception ex)
                    {
                        AppActions.DispatchEvent(new Event(2060, TrackerData.DecodeString3(361327217),
                            EventLevels.Debug, TrackerData.DecryptString2(1140769479),
                            null, null, ex, null, null, null,
                            TrackerData.DecodeString6(2142990213) + filePath), true, false, true);
                        // A failure splits the same way as an empty folder: the user picks a path
                        // through SaveRoversAs, and a background save retries with the active
                        // file.
                        if (directUserAction)
                            SaveRoversAs(useWorkerPool, null, rovers, null, savingCurrentTrf, callback);
                        else
                        {
                            AppActions.EnsureTrfFolder();
                            SaveRoversToFile(useWorkerPool, directUserAction, rovers, app.GetActiveTrfName(),
                                savingCurrentTrf, callback);
                        }

                        return;
                    }
                }

                try
                {
                    // EnsureDirectory runs for folders that already existed as well as ones just
                    // created. Its failure is handled like a CreateDirectory failure but logs
                    // event 2093.
                    AppActions.EnsureDirectory(folder);
                }
                catch (Exception ex)
                {
                    AppActions.DispatchEvent(new Event(2093, TrackerData.DecodeString6(2142989944),
                        EventLevels.Debug, TrackerData.DecodeString2(306486693),
                        TrackerData.DecodeString5(30271615), null, ex, null,
                        null, null, TrackerData.DecodeString3(361327216) + filePath), true, false, true);
                    if (directUserAction)
                        SaveRoversAs(useWorkerPool, null, rovers, null, savingCurrentTrf, callback);
                    else
                    {
                        AppActions.EnsureTrfFolder();
                        SaveRoversToFile(useWorkerPool, directUserAction, rovers, app.GetActiveTrfName(),
                            savingCurrentTrf, callback);
                    }

                    return;
                }
            }

            // An empty path can reach this point only with a null or empty rover list, because a
            // non-empty list without a path returned above. There is nothing to delete, so only
            // the callback runs.
            if (string.IsNullOrEmpty(filePath))
            {
                if (callback != null) callback();
                return;
            }

            // While a save of the current file is in progress (IsPaused), this request is
            // deferred. isDirty2 marks that another save is owed, and the callback is queued on
            // SaveCompleted instead of being run now.
            if (savingCurrentTrf && app.IsPaused)
            {
                // isDirty2 is set even when no callback is given, so the owed save is recorded
                // either way.
                isDirty2 = true;
                if (callback == null) return;
                // The first waiting callback is stored alone. Only second and later ones are
                // chained with Delegate.Combine and counted in QueuedSaveCallbacks, which is then logged.
                if (SaveCompleted == null)
                {
                    SaveCompleted = callback;
                    return;
                }

                SaveCompleted = (Action)Delegate.Combine(SaveCompleted, callback);
                QueuedSaveCallbacks++;
                AppActions.DispatchEvent(new Event(99999, TrackerData.DecodeString(1703543877),
                    EventLevels.Debug, TrackerData.DecodeString5(30271862),
                    TrackerData.DecodeString2(306486507) + QueuedSaveCallbacks.ToString(), null, null, null, null, null,
                    TrackerData.DecodeString3(361327219) + QueuedSaveCallbacks.ToString()), false, false, true);
                return;
            }

            // The FileInfo is used by both the read-only step and the deletion branch.
            var file = new FileInfo(filePath);
            if (file.Exists && file.IsReadOnly)
            {
                try
                {
                    // Clearing the read-only attribute lets the write or the delete below replace
                    // the file.
                    file.IsReadOnly = false;
                }
                catch (Exception ex)
                {
                    AppActions.DispatchEvent(new Event(2036, TrackerData.DecodeString3(361327217),
                        EventLevels.Debug, TrackerData.DecryptString2(1140769479),
                        null, null, ex, null, null, null,
                        TrackerData.DecodeString6(2142990213) + filePath), true, false, true);
                    // A failure on a file other than the current one goes to HandleDispatchError.
                    // HandleLoadError runs only if the file still reports read-only, and the
                    // callback runs in every case.
                    if (!savingCurrentTrf) HandleDispatchError(ex, filePath);
                    if (file.IsReadOnly) HandleLoadError(directUserAction, ex, filePath);
                    if (callback != null) callback();
                    return;
                }
            }

            // A null or empty rover list means there is nothing to save. The file is deleted only
            // if it exists, CheckFilePermissions passes for its folder and keepExistingFile is
            // false.
            if (rovers == null || rovers.Count < 1)
            {
                if (file.Exists && AppActions.CheckFilePermissions(file.DirectoryName, false, true, false) &&
                    !keepExistingFile)
                {
                    try
                    {
                        file.Delete();
                    }
                    catch (Exception ex)
                    {
                        // A failed delete is only logged, and the UI update and callback below
                        // still run.
                        AppActions.DispatchEvent(new Event(2030, TrackerData.DecodeString5(30271614),
                            EventLevels.Debug, TrackerData.DecryptString3(1354512433),
                            null, null, ex, null, null, null,
                            TrackerData.DecryptString4(481311795) + filePath), true, false, true);
                    }
                }

                // The UI update is scheduled whether the delete ran, failed or was skipped.
                ScheduleUiUpdate(false, directUserAction, true);
                if (callback != null) callback.Invoke();
                return;
            }

            // IsPaused is set before the work is queued. A second current-file request arriving
            // while the worker runs then takes the deferral branch above, and SaveRoversWorker
            // clears the flag when it ends.
            if (savingCurrentTrf) app.IsPaused = true;
            // The arguments are bundled because WorkItemCallback hands the worker a single state
            // object.
            var saveState = new SerializeStruct
            {
                Rovers = rovers, FilePath = filePath,
                DirectUserAction = directUserAction, SavingCurrentTrf = savingCurrentTrf,
                Callback = callback
            };
            // Saves the user started are queued at Highest priority ahead of Normal background
            // saves. Without the pool the worker runs synchronously on the calling thread.
            if (useWorkerPool)
                app.WorkerPool.QueueWorkItem(new WorkItemCallback(SaveRoversWorker), saveState,
                    directUserAction ? WorkItemPriority.Highest : WorkItemPriority.Normal);
            else SaveRoversWorker(saveState);
        }

        /// <summary>
        /// Returns null only to fit the WorkItemCallback signature; the result is never used. It
        /// unpacks SerializeStruct, writes the file, logs the outcome, and then releases IsPaused
        /// and runs the callback.
        /// </summary>
        private object SaveRoversWorker(object state)
        {
            // If the Application is gone, it returns before clearing IsPaused or running the
            // callback.
            if (Application.Current == null) return null;
            var saveState = (SerializeStruct)state;
            var filePath = saveState.FilePath;
            var directUserAction = saveState.DirectUserAction;
            var rovers = saveState.Rovers;
            var savingCurrentTrf = saveState.SavingCurrentTrf;
            var callback = saveState.Callback;
            try
            {
                // The list is serialized to a string first and then handed to CopyFileAndDelete
                // with the target path. An exception from either step goes to the catch below.
                var content = rovers.SerializeToString();
                AppActions.CopyFileAndDelete(content, filePath);
                // A current-file save logs event 2053 at Information level when the user started
                // it, and event 2054 at Debug level otherwise.
                if (savingCurrentTrf)
                {
                    if (directUserAction)
                        AppActions.DispatchEvent(new Event(2053, TrackerData.DecryptString(747579509),
                            EventLevels.Information, TrackerData.DecodeString6(2142989952),
                            TrackerData.DecodeString(1703543882), null, null,
                            null, null, null, null), false, false, true);
                    else
                        AppActions.DispatchEvent(new Event(2054, TrackerData.DecodeString6(2142989944),
                            EventLevels.Debug, TrackerData.DecodeString2(306486693),
                            TrackerData.DecodeString5(30271609), null, null, null, null,
                            null, null), false, false, true);
                }
                else
                {
                    AppActions.DispatchEvent(new Event(2075, TrackerData.DecodeString4(1906302385),
                        EventLevels.Information, TrackerData.DecryptString4(481312048),
                        TrackerData.DecryptString(747579510), null, null, null, null,
                        null, null), false, false, true);
                    // This may run on a pool thread, so the export notice is posted to the UI
                    // Dispatcher with BeginInvoke rather than called directly.
                    if (Application.Current != null)
                        Application.Current.Dispatcher.BeginInvoke(new Action(ShowExportSavedNotice), new object[0]);
                }
            }
            catch (Exception ex)
            {
                // Errors are routed the same way as in the read-only step: current-file failures
                // go to HandleLoadError and others go to HandleDispatchError.
                if (savingCurrentTrf)
                    HandleLoadError(directUserAction, ex, filePath);
                else
                    HandleDispatchError(ex, filePath);
            }

            // This runs after success and after a handled failure alike, so a failed save still
            // ends the pause that SaveRoversToFile set.
            if (savingCurrentTrf) ((TelraRixApp)Application.Current).IsPaused = false;
            // The callback runs on whichever thread ran the worker, which is a pool thread when
            // useWorkerPool was true.
            if (callback != null)
            {
                callback.Invoke();
            }

            return null;
        }
    }
}
