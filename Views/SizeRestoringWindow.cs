using System;
using System.Windows;
using TelraRix.Properties;

namespace Views
{
    public class SizeRestoringWindow : MainWindow5
    {
        private bool isLoaded;

        /// <summary>
        /// Which dimension follows the content.
        /// </summary>
        private SizeToContent sizeToContent;

        /// <summary>
        /// Width to shrink/grow to.
        /// </summary>
        private double originalWidth;

        /// <summary>
        /// Height to shrink/grow to.
        /// </summary>
        private double originalHeight;

        /// <summary>
        /// Keep the width within the main window.
        /// </summary>
        private bool limitWidth;

        /// <summary>
        /// Keep the height within the main window.
        /// </summary>
        private bool limitHeight;

        private MainWindow2 mainWindow = (MainWindow2)Application.Current.MainWindow;

        /// <summary>
        /// Event for when the window has resized completely.
        /// </summary>
        private EventHandler resized;

        public SizeRestoringWindow(SizeToContent sizeToContent, bool limitWidth, bool limitHeight)
        {
            this.sizeToContent = sizeToContent;
            this.limitWidth = limitWidth;
            this.limitHeight = limitHeight;

            Loaded += OnLoaded;
            AddZoomChanged(new EventHandler(OnZoomChanged));
        }

        /// <summary>
        /// When the window is loaded.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The first loaded size is recorded once as the zoom 1 baseline; later loads keep it,
            // so repeated scaling never compounds.
            if (originalWidth == 0)
            {
                originalWidth = Width;
            }

            if (originalHeight == 0)
            {
                originalHeight = Height;
            }

            isLoaded = true;

            // At zoom 1 the window already has its original size, so nothing is resized on load.
            if (Settings.Default.AppSize == 1)
            {
                return;
            }

            ValidateResize();
        }

        /// <summary>
        /// When the zoom changes.
        /// </summary>
        private void OnZoomChanged(object sender, EventArgs e)
        {
            ValidateResize();
        }

        /// <summary>
        /// Resize validation.
        /// </summary>
        private void ValidateResize()
        {
            // Zoom changes that arrive before load are ignored, because the original size is not
            // known yet.
            if (isLoaded == false)
            {
                return;
            }

            // Maximized or minimized windows are left alone, since setting Width and Height would
            // only affect their restored bounds.
            if (WindowState != WindowState.Normal)
            {
                return;
            }

            var resizeMode = ResizeMode;

            // This mode already allows sizing, so the resize runs at once and the same mode is
            // passed back unchanged.
            if (resizeMode != ResizeMode.NoResize && resizeMode != ResizeMode.CanMinimize)
            {
                ResizeWindow(resizeMode);
                return;
            }

            // NoResize and CanMinimize windows cannot be sized, so the mode is opened up here and
            // the saved mode is restored by ResizeWindow once the deferred call runs.
            ResizeMode = ResizeMode.CanResize;

            if (Application.Current != null)
            {
                // Deferred through the dispatcher so the new resize mode is in effect before sizes
                // are set; the callback is skipped if the application or main window has gone
                // away.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (Application.Current != null && Application.Current.MainWindow != null)
                    {
                        ResizeWindow(resizeMode);
                    }
                }));
            }
        }

        /// <summary>
        /// Performs resize calcs.
        /// </summary>
        /// <param name="resizeMode">Used to return to original mode.</param>
        private void ResizeWindow(ResizeMode resizeMode)
        {
            if (Application.Current == null)
            {
                return;
            }

            var maxWidth = MaxWidth;

            if (sizeToContent == SizeToContent.Height)
            {
                // NaN lets the height follow the content; only the width is scaled here.
                Height = Double.NaN;

                // Example: originalWidth 500 at zoom 1.2 gives 600, provided that is below
                // MaxWidth.
                if (originalWidth * Settings.Default.AppSize < maxWidth)
                {
                    Width = originalWidth * Settings.Default.AppSize;
                }
                else
                {
                    // When the scaled width would reach MaxWidth, 90% of MaxWidth is used instead.
                    // With MaxWidth left at its default of infinity the scaled width is always
                    // used.
                    Width = maxWidth * 0.9;
                }

                // The dialog is clamped to the main window's current width, which is read as the
                // main window was cast at construction.
                if (limitWidth && Width > mainWindow.ActualWidth)
                {
                    Width = mainWindow.ActualWidth;
                }

                UpdateLayout();

                if (Application.Current != null)
                {
                    // Runs after the queued layout pass, so Height here is the height the content
                    // produced rather than the value from before the resize.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (Application.Current != null && Application.Current.MainWindow != null)
                        {
                            //We do this late so that the callee receives the new size instead of the old size.
                            if (limitHeight && Height > Application.Current.MainWindow.ActualHeight)
                            {
                                // Content sizing is switched off first, otherwise WPF would keep
                                // recomputing the height and undo the clamp.
                                SizeToContent = SizeToContent.Manual;
                                Height = Application.Current.MainWindow.ActualHeight;
                            }

                            ResizeMode = resizeMode;

                            //Tell callee what happened.
                            if (resized != null)
                            {
                                resized(this, new EventArgs());
                            }
                        }
                    }));
                }

                return;
            }

            if (sizeToContent == SizeToContent.Width)
            {
                Width = Double.NaN;

                // Compared against MaxHeight, as the width is against MaxWidth. For example, with
                // originalHeight 400 and zoom 1.5, 600 is used provided that is below MaxHeight.
                if (originalHeight * Settings.Default.AppSize < MaxHeight)
                {
                    Height = originalHeight * Settings.Default.AppSize;
                }
                else
                {
                    Height = MaxHeight * 0.9;
                }

                if (limitHeight && Height > mainWindow.ActualHeight)
                {
                    Height = mainWindow.ActualHeight;
                }

                UpdateLayout();

                if (Application.Current != null)
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (Application.Current != null && Application.Current.MainWindow != null)
                        {
                            //We do this late so that the callee receives the new size instead of the old size.
                            if (limitWidth && Width > Application.Current.MainWindow.ActualWidth)
                            {
                                SizeToContent = SizeToContent.Manual;
                                Width = Application.Current.MainWindow.ActualWidth;
                            }

                            ResizeMode = resizeMode;

                            //Tell callee what happened.
                            if (resized != null)
                            {
                                resized(this, new EventArgs());
                            }
                        }
                    }));
                }

                return;
            }

            // With neither dimension following the content, both are set by hand from the original
            // size times the zoom.
            SizeToContent = SizeToContent.Manual;
            Height = double.NaN;
            Width = double.NaN;

            if (originalWidth * Settings.Default.AppSize < maxWidth)
            {
                Width = originalWidth * Settings.Default.AppSize;
            }
            else
            {
                Width = maxWidth * 0.9;
            }

            if (originalHeight * Settings.Default.AppSize < MaxHeight)
            {
                Height = originalHeight * Settings.Default.AppSize;
            }
            else
            {
                Height = MaxHeight * 0.9;
            }

            if (limitWidth && Width > mainWindow.ActualWidth)
            {
                Width = mainWindow.ActualWidth;
            }

            if (limitHeight && Height > mainWindow.ActualHeight)
            {
                Height = mainWindow.ActualHeight;
            }

            UpdateLayout();
            // This path has no deferred step, so the mode is restored and listeners are told
            // straight away.
            ResizeMode = resizeMode;

            //Tell callee what happened.
            if (resized != null)
            {
                resized(this, new EventArgs());
            }
        }

        /// <summary>
        /// Two jump task fields share this helper: XOR 83 sets Description, any other key pair (84 at the
        /// call sites) IconResourcePath.
        /// </summary>
        internal static void SetJumpTaskDescription(global::Microsoft.Windows.Shell.JumpTask task, string value, int key1, int key2)
        {
            if ((key1 ^ key2) == 83) task.Description = value; else task.IconResourcePath = value;
        }
    }
}
