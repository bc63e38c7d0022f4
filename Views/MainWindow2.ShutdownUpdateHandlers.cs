/*
 * Runs the main window's close sequence and handles the results of update checks. SaveFlow.Execute
 * records the window position, updates the open and recent item lists and the
 * DontLoadLastTrfClosed setting, saves settings and logs off. It then either applies the shutdown
 * state at once or starts an asynchronous save; a relay object holds the completion callback that
 * applies the state later. ShutdownHandler stops the refresh timer, closes the shutdown state and
 * ends the application, and the update handlers log check failures and queue warnings or notices
 * on the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using TelraRix;
using TelraRix.Definition;

namespace Views
{
    public partial class MainWindow2 : MainWindow5
    {
        private sealed partial class ShutdownFlow
        {
            private sealed partial class SaveFlow
            {
                /// <summary>
                /// Most steps sit in their own try/catch that dispatches a Debug event, so a
                /// failure in one step does not stop the later steps. The position writes and
                /// SaveSettings are not wrapped.
                /// </summary>
                public void Execute()
                {
                    // Nothing is saved once the application or its main window is gone.
                    if (Application.Current == null || Application.Current.MainWindow == null)
                        return;

                    // The position is written into settings before SaveSettings below, which is
                    // what makes it persist.
                    TelraRix.Properties.Settings.Default.MainLeft = Owner.Owner.Left;
                    TelraRix.Properties.Settings.Default.MainTop = Owner.Owner.Top;

                    try
                    {
                        // An open item is removed only when IsStringEmpty reports the active name
                        // as non-empty.
                        if (Application.Current != null &&
                            !TelraRix.Properties.Resources.IsStringEmpty(((TelraRixApp)Application.Current).GetActiveTrfName(), 674, 670))
                            AppActions.RemoveOpenItem(((TelraRixApp)Application.Current).GetActiveTrfName());
                    }
                    catch (Exception ex)
                    {
                        AppActions.DispatchEvent(new Event(2010, TrackerData.DecryptString3(1354512621), EventLevels.Debug, TrackerData.DecodeString4(1906302331), null, null, ex, null, null, null, null), true, false, false);
                    }

                    try
                    {
                        TelraRixApp app = (TelraRixApp)Application.Current;
                        // The flag ends false only when all of these hold: the app exists, Rovers
                        // is non-null and non-empty, and IsAutoStart is set. For example,
                        // IsAutoStart true with zero Rovers takes the else branch, sets the flag
                        // true and drops the active name from the recent items.
                        if (app != null && app.model.Rovers != null && app.model.Rovers.Count > 0 && app.IsAutoStart)
                        {
                            TelraRix.Properties.Settings.Default.DontLoadLastTrfClosed = false;
                        }
                        else
                        {
                            TelraRix.Properties.Settings.Default.DontLoadLastTrfClosed = true;
                            AppActions.RemoveRecentItem(app.GetActiveTrfName());
                        }
                    }
                    catch (Exception ex)
                    {
                        AppActions.DispatchEvent(new Event(2011, TrackerData.DecryptString3(1354512621), EventLevels.Debug, TrackerData.DecodeString4(1906302331), null, null, ex, null, null, null, null), true, false, false);
                    }

                    // This runs after both settings blocks above, so their values are included in
                    // the save.
                    AppActions.SaveSettings(true);

                    try
                    {
                        // A LogOff failure is logged and the close continues.
                        TelraRix.Services.LogOff();
                    }
                    catch (Exception ex)
                    {
                        AppActions.DispatchEvent(new Event(2049, TrackerData.DecodeString5(30271896), EventLevels.Debug, TrackerData.DecryptString3(1354512433), null, null, ex, null, null, null, null), true, false, false);
                    }

                    try
                    {
                        TelraRixApp app = (TelraRixApp)Application.Current;
                        // There are four outcomes. Without auto-start, the state is applied
                        // immediately. With SaveOnClose and Cancelled set, the file is saved
                        // without asking. With Cancelled set, Rovers present and a Yes answer, the
                        // file is saved with true as the second argument. Every other case,
                        // including a No answer, applies the state immediately without saving.
                        if (app == null || !app.IsAutoStart)
                        {
                            Owner.Owner.ApplyShutdownState(Owner.KeepWaiting, Shutdown);
                        }
                        else if (TelraRix.Properties.Settings.Default.SaveOnClose && Owner.Cancelled)
                        {
                            // The relay keeps Owner and Shutdown reachable after Execute returns.
                            // Callback is stored on the relay before it is passed on, so the relay
                            // can later remove that same delegate instance from SaveCompleted;
                            // delegate removal matches by equality.
                            AlertRelay relay = new AlertRelay();
                            relay.Parent = this;
                            relay.Window = Owner;
                            int count = Owner.Owner.CountTorrents();
                            // The torrent count goes to Shutdown before the save starts.
                            Shutdown.SavingTrf(count);
                            relay.Callback = new Action(relay.Execute);
                            Owner.Owner.SaveRoversToActiveFile(true, false, relay.Callback, Owner.KeepWaiting);
                        }
                        else if (Owner.Cancelled &&
                            app.model.Rovers != null &&
                            app.model.Rovers.Count > 0 &&
                            MessageWindow.ShowDialog(Owner.Owner, TrackerData.DecodeString3(361327176), TrackerData.DecryptString3(1354512620), MessageBoxImage.Question, MessageBoxButton.YesNo, MessageBoxResult.Yes, null, null, null, false) == MessageResult.Yes)
                        {
                            // This is the same sequence as the AlertRelay branch. The only
                            // difference is the second argument, true, passed to
                            // SaveRoversToActiveFile.
                            NewAlertRelay relay = new NewAlertRelay();
                            relay.Parent = this;
                            relay.Window = Owner;
                            int count = Owner.Owner.CountTorrents();
                            Shutdown.SavingTrf(count);
                            relay.Callback = new Action(relay.Execute);
                            Owner.Owner.SaveRoversToActiveFile(true, true, relay.Callback, Owner.KeepWaiting);
                        }
                        else
                        {
                            Owner.Owner.ApplyShutdownState(Owner.KeepWaiting, Shutdown);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception while choosing a path still applies the shutdown state, so
                        // the close is not left pending.
                        AppActions.DispatchEvent(new Event(2009, TrackerData.DecodeString6(2142989912), EventLevels.Debug, TrackerData.DecodeString2(306486693), null, null, ex, null, null, null, null), true, false, false);
                        Owner.Owner.ApplyShutdownState(Owner.KeepWaiting, Shutdown);
                    }
                }

                /// <summary>
                /// This relay is for the SaveOnClose path. Parent supplies Shutdown, Window
                /// supplies Owner and KeepWaiting, and Callback is the delegate it removes.
                /// </summary>
                private sealed class AlertRelay
                {
                    public SaveFlow Parent;
                    public ShutdownFlow Window;
                    public Action Callback;

                    public void Execute()
                    {
                        if (Window.Owner.SaveCompleted != null)
                            Window.Owner.SaveCompleted -= Callback;
                        // The relay removes itself first so that a second SaveCompleted cannot
                        // apply the shutdown state twice. Only then does it finish the close that
                        // SaveFlow postponed.
                        Window.Owner.ApplyShutdownState(Window.KeepWaiting, Parent.Shutdown);
                    }
                }

                /// <summary>
                /// This class behaves like AlertRelay but serves the path taken after the user
                /// answers Yes to the save question.
                /// </summary>
                private sealed class NewAlertRelay
                {
                    public SaveFlow Parent;
                    public ShutdownFlow Window;
                    public Action Callback;

                    public void Execute()
                    {
                        if (Window.Owner.SaveCompleted != null)
                            Window.Owner.SaveCompleted -= Callback;
                        // The relay unsubscribes before applying the state, for the same reason
                        // given in AlertRelay.
                        Window.Owner.ApplyShutdownState(Window.KeepWaiting, Parent.Shutdown);
                    }
                }
            }
        }

        /// <summary>
        /// Holds what the final close needs: the window whose timer is stopped, whether to restart,
        /// and the state object to close.
        /// </summary>
        private sealed class ShutdownHandler
        {
            public MainWindow2 MainWindow;
            public bool ExitWithRestart;
            public ShuttingDown ShutdownState;

            public void Execute()
            {
                if (Application.Current == null || Application.Current.MainWindow == null)
                    return;

                // The timer is stopped only when one exists, and this happens before the state is
                // closed.
                if (MainWindow.RefreshTimer != null)
                    TelraRix.Debug.StopTimer(MainWindow.RefreshTimer, 326, 287);

                // The closing flag is set before Close() is called, so it already reads true
                // during Close.
                ShutdownState.closing = true;
                ShutdownState.Close();

                // The exit code is 13 when a restart is requested and 0 otherwise.
                Application.Current.Shutdown(ExitWithRestart ? 13 : 0);
            }
        }

        private sealed class UpdateCheckHandler
        {
            public MainWindow2 Owner;
            public bool Silent;
            public Window Dialog;

            /// <summary>
            /// Only error and the CheckForStableVersions setting steer this method. A non-null
            /// error logs an Error event and may queue a warning. A null error with
            /// CheckForStableVersions off queues ShowNoticeMessage, whatever Silent is.
            /// </summary>
            public void HandleFailure(bool succeeded, string message, Exception error)
            {
                if (error != null)
                {
                    AppActions.DispatchEvent(new Event(2044, TrackerData.DecryptString2(1140769296), EventLevels.Error, TrackerData.DecryptString(747579901), TrackerData.DecryptString4(481312210), null, error, null, null, TrackerData.DecryptString2(1140769409), null), false, false, true);

                    // After an error the warning is shown only in Silent mode. It is also skipped
                    // when PromptIfHostUnreachable(false) returns true or when no application exists.
                    if (!Silent)
                        return;
                    if (AppActions.PromptIfHostUnreachable(false))
                        return;
                    if (Application.Current == null)
                        return;

                    // BeginInvoke queues the dialog on the dispatcher thread and returns without
                    // waiting for it.
                    Application.Current.Dispatcher.BeginInvoke(new Action(ShowWarningMessage), new object[0]);
                    return;
                }

                // With CheckForStableVersions turned on and no error, nothing further happens.
                if (!TelraRix.Properties.Settings.Default.CheckForStableVersions && Application.Current != null)
                    Application.Current.Dispatcher.BeginInvoke(new Action(ShowNoticeMessage), new object[0]);
            }

            public void ShowWarningMessage()
            {
                if (Application.Current == null || Application.Current.MainWindow == null)
                    return;

                // Dialog is passed as the owner of the message window.
                MessageWindow.Show(Dialog, TrackerData.DecodeString(1703544232), TrackerData.DecodeString6(2142989915), MessageBoxImage.Warning, null, null, null, null, null, false);
            }

            public void ShowNoticeMessage()
            {
                if (Application.Current == null || Application.Current.MainWindow == null)
                    return;

                // Silent is passed for both leading arguments of CheckStartupUpdates.
                Owner.CheckStartupUpdates(Silent, Silent, Dialog);
            }
        }

        private sealed class UpdateChannelHandler
        {
            public Version2 Version;
            public bool UseBeta;

            /// <summary>
            /// A Yes answer opens the beta or stable page, depending on UseBeta. A No answer stores
            /// Version's text form in IgnoreUpdateVersion and saves settings. Any other result
            /// changes nothing, and remember is not consulted.
            /// </summary>
            public void SelectChannel(MessageResult result, bool remember)
            {
                if (result == MessageResult.Yes)
                {
                    if (UseBeta)
                        AppActions.OpenPageInBrowser(TelraRix.Properties.Settings.Default.UpdateBeta);
                    else
                        AppActions.OpenPageInBrowser(TelraRix.Properties.Settings.Default.UpdateStable);
                    return;
                }

                if (result == MessageResult.No)
                {
                    // The value is saved immediately, so it survives even if the app closes before
                    // the next settings save.
                    TelraRix.Properties.Settings.Default.IgnoreUpdateVersion = DetailsWindow.ToText(Version, 188, 196);
                    AppActions.SaveSettings();
                }
            }
        }

        private sealed class UpdateCheckResultHandler
        {
            public MainWindow2 Owner;
            public bool Silent;
            public Window Dialog;
            public QuickDelegate Callback;
            public bool ShowPrompt;

            /// <summary>
            /// There are three outcomes. With an error, it logs an Error event, queues a warning
            /// when Silent and passes the error to Callback. With found set, RunUpdateCheck takes
            /// over, including Callback. Otherwise it logs a Warning event, queues a notice when
            /// Silent and gives Callback a new Exception.
            /// </summary>
            public void HandleUpdateResult(bool found, List<UpdateInfo> updates, Exception error)
            {
                // Without an application nothing runs, not even Callback.
                if (Application.Current == null)
                    return;

                if (error != null)
                {
                    AppActions.DispatchEvent(new Event(2045, TrackerData.DecryptString2(1140769297), EventLevels.Error, TrackerData.DecryptString(747579901), TrackerData.DecryptString4(481312211), null, error, null, null, TrackerData.DecryptString2(1140769409), null), false, false, true);

                    if (Silent && Application.Current != null)
                        Application.Current.Dispatcher.BeginInvoke(new Action(ShowWarningMessage), new object[0]);

                    // Callback is optional and is invoked only after the event has been
                    // dispatched.
                    if (Callback != null)
                        Callback(error);
                    return;
                }

                if (found)
                {
                    // This method returns here without invoking Callback; it is handed to
                    // RunUpdateCheck instead.
                    Owner.RunUpdateCheck(Silent, Dialog, updates, ShowPrompt, Callback);
                    return;
                }

                // error is always null on this path but is passed through unchanged.
                AppActions.DispatchEvent(new Event(2098, TrackerData.DecodeString5(30271899), EventLevels.Warning, TrackerData.DecryptString3(1354512486), TrackerData.DecodeString3(361327179), null, error, null, null, TrackerData.DecodeString5(30271761), null), false, false, true);

                if (Silent && Application.Current != null)
                    Application.Current.Dispatcher.BeginInvoke(new Action(ShowNoticeMessage), new object[0]);

                // Callback gets an exception on both failure paths, so a caller can tell them
                // apart only by the exception itself.
                if (Callback != null)
                    Callback(new Exception(TrackerData.DecryptString4(481312208)));
            }

            public void ShowWarningMessage()
            {
                if (Application.Current == null || Application.Current.MainWindow == null)
                    return;

                MessageWindow.Show(Dialog, TrackerData.DecodeString(1703544233), TrackerData.DecodeString6(2142989914), MessageBoxImage.Warning, null, null, null, null, null, false);
            }

            public void ShowNoticeMessage()
            {
                if (Application.Current == null || Application.Current.MainWindow == null)
                    return;

                // The notice is shown with the Warning icon, like the failure message.
                MessageWindow.Show(Dialog, TrackerData.DecodeString2(306486432), TrackerData.DecodeString5(30271898), MessageBoxImage.Warning, null, null, null, null, null, false);
            }
        }

        private sealed partial class StartupChecks
        {
            public bool Enabled;
            public bool IsQuiet;
            public Window Dialog;
        }
    }
}
