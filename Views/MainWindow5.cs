/*
 * Scales the whole application's UI by a saved size factor through three routed commands: zoom in,
 * zoom out and reset. The constructor creates the commands, stores them in a merged resource
 * dictionary and binds each one to its CanExecute and Executed handlers. OnLoaded then finds the
 * commands again by key and attaches keyboard gestures to them, so it depends on the constructor
 * having stored them. Each Executed handler changes Settings.Default.AppSize, saves it, calls
 * ApplyZoom and then raises zoomChanged. The static members at the end each pass through to one
 * property, method or operator and ignore their last two int arguments.
 */
namespace Views
{
    using System;
    using System.Collections;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    public class MainWindow5 : RoverWindow
    {
        /// <summary>
        /// Multicast handler list that stays null until AddZoomChanged is called. The three
        /// Executed handlers raise it only after the new size has been applied.
        /// </summary>
        private EventHandler zoomChanged;

        public MainWindow5()
        {
            RoutedUICommand zoomInCommand = new RoutedUICommand();
            RoutedUICommand zoomOutCommand = new RoutedUICommand();
            RoutedUICommand resetZoomCommand = new RoutedUICommand();
            ResourceDictionary commands = new ResourceDictionary();
            // Each command is stored under a key expression, and OnLoaded looks the command up
            // again with the same kind of expression.
            TelraRix.RoverData.AddResource(commands, TelraRix.TrackerData.DecryptString2(1140769511), zoomInCommand, 709, 642);
            TelraRix.RoverData.AddResource(commands, TelraRix.TrackerData.DecodeString6(2142989956), zoomOutCommand, 208, 151);
            TelraRix.RoverData.AddResource(commands, TelraRix.TrackerData.DecodeString3(361327450), resetZoomCommand, 555, 620);
            // The commands must be merged into the window's resources here, because OnLoaded reads
            // them back from there.
            TelraRix.TrayNotification.GetResources(this, 183, 196).MergedDictionaries.Add(commands);

            CommandBinding zoomInBinding = new CommandBinding(zoomInCommand, this.ZoomIn_Executed, this.ZoomIn_CanExecute);
            CommandBinding zoomOutBinding = new CommandBinding(zoomOutCommand, this.ZoomOut_Executed, this.ZoomOut_CanExecute);
            CommandBinding resetZoomBinding = new CommandBinding(resetZoomCommand, this.ResetZoom_Executed, this.ResetZoom_CanExecute);
            IntToStringConverter2.AddCommandBinding(TelraRix.FilterItem.GetCommandBindings(this, 216, 218), zoomInBinding, 611, 628);
            // Without these bindings, CanExecute and Executed for these commands would never reach
            // this window's handlers.
            base.CommandBindings.Add(zoomOutBinding);
            base.CommandBindings.Add(resetZoomBinding);

            // The gestures are added on Loaded, after the resources built above are in place.
            this.Loaded += this.OnLoaded;
        }

        /// <summary>
        /// Attaches keyboard gestures to commands fetched from resources by key. Ctrl+OemMinus goes
        /// to the command stored under the same key expression as the zoom-out command. Ctrl+D0 and
        /// Ctrl+NumPad0 both go to the command found under one other key. Last, the saved zoom is
        /// applied.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            TelraRix.UpdateProgress.AddGesture(
                TelraRix.Event.GetInputGestures(
                    IntToStringConverter.GetResource(TelraRix.TrayNotification.GetResources(this, 459, 440), TelraRix.TrackerData.DecryptString(747579759), 431, 492) as RoutedUICommand,
                    294, 312),
                new KeyGesture(Key.Add, ModifierKeys.Control), 712, 678);

            TelraRix.UpdateProgress.AddGesture(
                TelraRix.Event.GetInputGestures(
                    IntToStringConverter.GetResource(TelraRix.TrayNotification.GetResources(this, 243, 128), TelraRix.TrackerData.DecryptString(747579752), 296, 363) as RoutedUICommand,
                    450, 476),
                new KeyGesture(Key.Subtract, ModifierKeys.Control), 436, 474);

            // Uses the same key expression as the first call, so Ctrl+Add and Ctrl+Shift+OemPlus
            // end up on the same command.
            TelraRix.UpdateProgress.AddGesture(
                TelraRix.Event.GetInputGestures(
                    IntToStringConverter.GetResource(TelraRix.TrayNotification.GetResources(this, 261, 374), TelraRix.TrackerData.DecryptString(747579759), 618, 553) as RoutedUICommand,
                    251, 229),
                new KeyGesture(Key.OemPlus, ModifierKeys.Control | ModifierKeys.Shift), 24, 118);

            TelraRix.UpdateProgress.AddGesture(
                TelraRix.Event.GetInputGestures(
                    IntToStringConverter.GetResource(TelraRix.TrayNotification.GetResources(this, 238, 157), TelraRix.TrackerData.DecryptString3(1354512402), 941, 1006) as RoutedUICommand,
                    854, 840),
                new KeyGesture(Key.OemPlus, ModifierKeys.Control), 805, 843);

            (base.Resources[TelraRix.TrackerData.DecodeString6(2142989956)] as RoutedUICommand).InputGestures.Add(new KeyGesture(Key.OemMinus, ModifierKeys.Control));
            (base.Resources[TelraRix.TrackerData.DecodeString4(1906302302)] as RoutedUICommand).InputGestures.Add(new KeyGesture(Key.D0, ModifierKeys.Control));
            (base.Resources[TelraRix.TrackerData.DecodeString4(1906302302)] as RoutedUICommand).InputGestures.Add(new KeyGesture(Key.NumPad0, ModifierKeys.Control));

            // A stored size of exactly 1.0 skips ApplyZoom, so no transform is set on load.
            if (TelraRix.Properties.Settings.Default.AppSize != 1.0)
                this.ApplyZoom();
        }

        private void ZoomIn_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The bound is checked before the increment, so the size can pass 2.0 by up to one
            // step. For example, 1.99 is still enabled and one zoom-in makes it 2.04, which then
            // disables the command.
            if (TelraRix.Properties.Settings.Default.AppSize < 2.0)
                TelraRix.RoverData.SetCanExecute(e, true, 817, 873);
            else
                TelraRix.RoverData.SetCanExecute(e, false, 324, 284);

            // Marking the event handled stops it from routing on to parent elements.
            if (e != null)
                e.Handled = true;
        }

        private void ZoomIn_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // With no current application, the method returns before touching the setting, so
            // nothing is saved or raised.
            if (DoubleToStringConverter.GetCurrentApplication(594, 588) == null)
                return;

            // The step is fixed at 0.05. Starting from 1.0, one zoom-in gives 1.05 and three give
            // about 1.15.
            TelraRix.Properties.Settings.Default.AppSize += 0.05;
            // The setting is saved before ApplyZoom, so the new size is stored even if scaling
            // stops early when there are no windows.
            AppActions.SaveSettings();
            this.ApplyZoom();

            if (this.zoomChanged != null)
                DateTimeToStringConverter.InvokeHandler(this.zoomChanged, this, new EventArgs(), 291, 346);

            if (e != null)
                e.Handled = true;
        }

        private void ZoomOut_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // This mirrors the zoom-in bound. At 0.51 the command is enabled and one zoom-out
            // makes it 0.46, after which the command is disabled.
            if (TelraRix.Properties.Settings.Default.AppSize > 0.5)
                TelraRix.RoverData.SetCanExecute(e, true, 240, 168);
            else
                TelraRix.RoverData.SetCanExecute(e, false, 784, 840);

            if (e != null)
                e.Handled = true;
        }

        private void ZoomOut_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (DoubleToStringConverter.GetCurrentApplication(105, 119) == null)
                return;

            TelraRix.Properties.Settings.Default.AppSize -= 0.05;
            AppActions.SaveSettings();
            this.ApplyZoom();

            if (this.zoomChanged != null)
                DateTimeToStringConverter.InvokeHandler(this.zoomChanged, this, new EventArgs(), 136, 241);

            if (e != null)
                e.Handled = true;
        }

        /// <summary>
        /// Reset is always enabled, even when the size is already 1.0.
        /// </summary>
        private void ResetZoom_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            TelraRix.RoverData.SetCanExecute(e, true, 400, 456);

            if (e != null)
                e.Handled = true;
        }

        private void ResetZoom_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (DoubleToStringConverter.GetCurrentApplication(27, 5) == null)
                return;

            TelraRix.Properties.Settings.Default.AppSize = 1.0;
            AppActions.SaveSettings();
            this.ApplyZoom();

            if (this.zoomChanged != null)
                DateTimeToStringConverter.InvokeHandler(this.zoomChanged, this, new EventArgs(), 989, 932);

            if (e != null)
                e.Handled = true;
        }

        /// <summary>
        /// Builds one uniform ScaleTransform from AppSize and sets that same instance on every
        /// window in the collection from GetWindows. Because it is a LayoutTransform, the scaled
        /// content is measured and arranged again, not just drawn larger.
        /// </summary>
        private void ApplyZoom()
        {
            ScaleTransform transform = new ScaleTransform(
                TelraRix.Properties.Settings.Default.AppSize,
                TelraRix.Properties.Settings.Default.AppSize);

            // Returns early when there is no window collection or it is empty, so no enumeration
            // happens.
            if (TelraRix.SVC.ServicesClient.GetWindows(DoubleToStringConverter.GetCurrentApplication(261, 283), 494, 491) == null)
                return;
            if (TelraRix.ShuttingDown.GetOpenWindowCount(TelraRix.SVC.ServicesClient.GetWindows(DoubleToStringConverter.GetCurrentApplication(237, 243), 968, 973), 792, 820) <= 0)
                return;

            IEnumerator enumerator = ElementAccessors.EnumerateWindows(TelraRix.SVC.ServicesClient.GetWindows(DoubleToStringConverter.GetCurrentApplication(962, 988), 586, 591), 761, 693);
            try
            {
                while (enumerator.MoveNext())
                {
                    Window window = (Window)enumerator.Current;
                    // A window whose Content is not a FrameworkElement, such as a plain string, is
                    // skipped and left unscaled.
                    FrameworkElement content = window.Content as FrameworkElement;
                    if (content != null)
                        content.LayoutTransform = transform;
                }
            }
            finally
            {
                // Disposes the enumerator when it supports IDisposable, just as a foreach loop
                // would.
                IDisposable disposable = enumerator as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            }
        }

        /// <summary>
        /// Adds a handler without a lock. It reads the field, builds a combined delegate and swaps
        /// it in only if the field still holds the value it read. If another thread changed the
        /// field in the meantime, the loop tries again with that newer value.
        /// </summary>
        public void AddZoomChanged(EventHandler handler)
        {
            EventHandler current = this.zoomChanged;
            EventHandler original;
            do
            {
                original = current;
                EventHandler combined = (EventHandler)TelraRix.Services.CombineDelegates(original, handler, 599, 563);
                current = Interlocked.CompareExchange(ref this.zoomChanged, combined, original);
            }
            while (current != original);
        }

        internal static bool ContainsText(string text, string value, bool ignoreCase, int check1, int check2)
        {
            return TelraRix.Extension.StringExtension.SafeContains(text, value, ignoreCase);
        }

        /// <summary>
        /// ImportCspBlob replaces the provider's key with the key in the blob.
        /// </summary>
        internal static void ImportKeyBlob(System.Security.Cryptography.RSACryptoServiceProvider provider, byte[] blob, int check1, int check2)
        {
            provider.ImportCspBlob(blob);
        }

        internal static void CloseWindow(Window window, int check1, int check2)
        {
            window.Close();
        }

        /// <summary>
        /// TimeSpan equality compares the tick counts.
        /// </summary>
        internal static bool TimeSpansEqual(TimeSpan first, TimeSpan second, int check1, int check2)
        {
            return first == second;
        }

        /// <summary>
        /// ServicePointManager is process-wide, so this callback applies to server certificate
        /// checks for all later connections made through it, not just one request.
        /// </summary>
        internal static void SetCertificateValidation(System.Net.Security.RemoteCertificateValidationCallback callback, int check1, int check2)
        {
            System.Net.ServicePointManager.ServerCertificateValidationCallback = callback;
        }

        internal static System.Configuration.SettingsPropertyValueCollection GetSettingValues(System.Configuration.SettingsBase settings, int check1, int check2)
        {
            return settings.PropertyValues;
        }

        internal static int MinOf(int first, int second, int check1, int check2)
        {
            return Math.Min(first, second);
        }

        internal static bool IsAtLeast(TimeSpan value, TimeSpan minimum, int check1, int check2)
        {
            // The comparison is inclusive, so a value equal to the minimum returns true.
            return value >= minimum;
        }

        internal static long ParseInt64(string text, long defaultValue, int check1, int check2)
        {
            return TelraRix.Extension.StringExtension.SafeToInt64(text, defaultValue);
        }

        internal static void SetCrashFlag(TelraRix.Definition.EmailRequest request, bool isCrash, int check1, int check2)
        {
            request.IsCrash = isCrash;
        }

        /// <summary>
        /// Process caches this value until Refresh is called, so repeated reads can return a stale
        /// figure.
        /// </summary>
        internal static long GetWorkingSet(System.Diagnostics.Process process, int check1, int check2)
        {
            return process.WorkingSet64;
        }

        internal static Microsoft.Windows.Shell.JumpList GetJumpList(Application application, int check1, int check2)
        {
            // Returns the jump list associated with the application object, which can be null if
            // none has been set.
            return Microsoft.Windows.Shell.JumpList.GetJumpList(application);
        }

        internal static bool IsAdvancedSearch(TelraRix.Definition.Subscription subscription, int check1, int check2)
        {
            return subscription.AdvancedSearch;
        }

        internal static void SetTrVersion(TelraRix.Definition.GetPaymentOptionsRequest request, TelraRix.Definition.Version2 version, int check1, int check2)
        {
            request.TRVersion = version;
        }

        internal static void SetMachineId(TelraRix.Definition.LogOffRequest request, long machineId, int check1, int check2)
        {
            request.MachineId = machineId;
        }

        internal static ColumnDefinition GetColumn(ColumnDefinitionCollection columns, int index, int check1, int check2)
        {
            // An index outside the collection's range throws instead of returning null.
            return columns[index];
        }

        internal static int GetLength2(string text, int check1, int check2)
        {
            // A null text throws NullReferenceException instead of returning zero.
            return text.Length;
        }
    }
}
