using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using TelraRix;
using TelraRix.Definition;

namespace Views
{
    public partial class OptionsWindow : SizeRestoringWindow
    {
        private bool ValidateFourthSelection()
        {
            List<Int64> formatIds = new List<Int64>();
            // The foreach casts every child to CheckBox, so any other control placed in this panel
            // throws InvalidCastException here.
            foreach (CheckBox checkBox in FourthFormatPanel.Children)
            {
                // IsChecked is a nullable bool, so a three-state box left indeterminate (null) is
                // skipped the same as an unchecked one; only an explicit true adds an id.
                if (checkBox.IsChecked != null && (bool) checkBox.IsChecked)
                    formatIds.Add(PurchaseWindow.GetSeriesId((FormatEnding) checkBox.Tag, 316, 331));
            }

            // The result of the save is handed back unchanged, so the caller decides what a failed
            // save means.
            return AppActions.SaveOnceFormats2(formatIds);
        }

        #region Browser Path

        /// <summary>
        /// Each of the five browsers is probed in turn; a found one lights its icon at full
        /// opacity, shows its path and adds its executable to the list, and a missing one dims the
        /// icon to 0.2 and fills the label and box with hint text instead.
        /// </summary>
        private void RefreshBrowserList(string browserPath)
        {
            string path = null;
            // A new collection is built on every call and swapped in, so the combo box never holds
            // entries from an earlier probe.
            var browsers = new ObservableCollection<string>();

            if (AppActions.TryGetBrowserPath(Browsers.Chrome, out path, browserPath, false))
            {
                StatusIcon.Opacity = 1;
                StatusText.Text = TrackerData.DecryptString2(1140769466);

                StatusInput.Text = path;
                browsers.Add(AppActions.GetBrowserExecutable(Browsers.Chrome));
            }
            else
            {
                StatusIcon.Opacity = 0.2;
                StatusText.Text = TrackerData.DecodeString6(2142990044);
                StatusInput.Text = TrackerData.DecodeString2(306486722);
            }

            if (AppActions.TryGetBrowserPath(Browsers.Firefox, out path, browserPath, false))
            {
                HelpIcon.Opacity = 1;
                FirstHelpLabel.Text = TrackerData.DecryptString(747579655);

                FirstHelpTextBox.Text = path;
                browsers.Add(AppActions.GetBrowserExecutable(Browsers.Firefox));
            }
            else
            {
                HelpIcon.Opacity = 0.2;
                FirstHelpLabel.Text = TrackerData.DecodeString2(306486723);
                FirstHelpTextBox.Text = TrackerData.DecodeString3(361327468);
            }

            if (AppActions.TryGetBrowserPath(Browsers.Opera, out path, browserPath, false))
            {
                FirstHelpIcon.Opacity = 1;
                SecondHelpLabel.Text = TrackerData.DecodeString6(2142990047);

                SecondHelpTextBox.Text = path;
                browsers.Add(AppActions.GetBrowserExecutable(Browsers.Opera));
            }
            else
            {
                FirstHelpIcon.Opacity = 0.2;
                SecondHelpLabel.Text = TrackerData.DecodeString3(361327401);
                SecondHelpTextBox.Text = TrackerData.DecryptString2(1140769476);
            }

            if (AppActions.TryGetBrowserPath(Browsers.IE, out path, browserPath, false))
            {
                SecondHelpIcon.Opacity = 1;
                ThirdHelpLabel.Text = TrackerData.DecodeString2(306486724);
                ThirdHelpTextBox.Text = path;
                browsers.Add(AppActions.GetBrowserExecutable(Browsers.IE));
            }
            else
            {
                SecondHelpIcon.Opacity = 0.2;
                ThirdHelpLabel.Text = TrackerData.DecryptString2(1140769467);
                ThirdHelpTextBox.Text = TrackerData.DecryptString(747579745);
            }

            if (AppActions.TryGetBrowserPath(Browsers.Safari, out path, browserPath, false))
            {
                ThirdHelpIcon.Opacity = 1;
                FourthHelpLabel.Text = TrackerData.DecodeString3(361327400);
                FourthHelpTextBox.Text = path;
                browsers.Add(AppActions.GetBrowserExecutable(Browsers.Safari));
            }
            else
            {
                ThirdHelpIcon.Opacity = 0.2;
                FourthHelpLabel.Text = TrackerData.DecryptString(747579648);
                FourthHelpTextBox.Text = TrackerData.DecodeString6(2142989985);
            }

            // This entry is added after the five probes whatever they found, so the combo box
            // always has at least one item, even when no browser is detected.
            browsers.Add(TrackerData.DecodeString5(30271781));

            BrowserComboBox.ItemsSource = browsers;
        }


        private void OnChromeBrowseClick(object sender, RoutedEventArgs e)
        {
            string path = PickFile(Browsers.Chrome);
            if (!string.IsNullOrEmpty(path))
            {
                StatusInput.Text = path;
            }

            // The refresh runs even when the picker is cancelled, so the text box is rechecked
            // with whatever it already held.
            RefreshBrowserList(StatusInput.Text);
        }

        private void OnFirefoxBrowseClick(object sender, RoutedEventArgs e)
        {
            string path = PickFile(Browsers.Firefox);
            if (!string.IsNullOrEmpty(path))
            {
                FirstHelpTextBox.Text = path;
            }

            RefreshBrowserList(FirstHelpTextBox.Text);
        }

        private void OnOperaBrowseClick(object sender, RoutedEventArgs e)
        {
            string path = PickFile(Browsers.Opera);
            if (!string.IsNullOrEmpty(path))
            {
                SecondHelpTextBox.Text = path;
            }

            RefreshBrowserList(SecondHelpTextBox.Text);
        }

        private void OnIeBrowseClick(object sender, RoutedEventArgs e)
        {
            string path = PickFile(Browsers.IE);
            if (!string.IsNullOrEmpty(path))
            {
                ThirdHelpTextBox.Text = path;
            }

            RefreshBrowserList(ThirdHelpTextBox.Text);
        }

        private void OnSafariBrowseClick(object sender, RoutedEventArgs e)
        {
            string path = PickFile(Browsers.Safari);
            if (!string.IsNullOrEmpty(path))
            {
                FourthHelpTextBox.Text = path;
            }

            RefreshBrowserList(FourthHelpTextBox.Text);
        }

        #endregion Browser Path

        #region Check Browser Path

        /// <summary>
        /// The check works by comparison: the box text is saved, detection reruns without a
        /// user-supplied path, and the box is left equal to the saved text only when detection
        /// neither found a path nor overwrote it with hint text, which is the case that raises the
        /// warning.
        /// </summary>
        private void OnChromeValidateClick(object sender, RoutedEventArgs e)
        {
            string path = StatusInput.Text;
            // Passing null drops any path the user typed, so the result reflects only what the
            // search finds by itself.
            RefreshBrowserList(null);
            if (StatusInput.Text == path)
            {
                MessageWindow.ShowDialog(this, TrackerData.DecryptString3(1354512482), TrackerData.DecodeString3(361327403),
                    MessageBoxImage.Warning, null, null, null, null, null, false);
            }
        }

        /// <summary>
        /// Same compare-after-refresh test as the Chrome check, applied to the Firefox box.
        /// </summary>
        private void OnFirefoxValidateClick(object sender, RoutedEventArgs e)
        {
            string path = FirstHelpTextBox.Text;
            RefreshBrowserList(null);

            if (FirstHelpTextBox.Text == path)
            {
                MessageWindow.ShowDialog(this, TrackerData.DecryptString2(1140769464), TrackerData.DecodeString4(1906302210),
                    MessageBoxImage.Warning, null, null, null, null, null, false);
            }
        }

        /// <summary>
        /// Same compare-after-refresh test as the Chrome check, applied to the Opera box.
        /// </summary>
        private void OnOperaValidateClick(object sender, RoutedEventArgs e)
        {
            string path = SecondHelpTextBox.Text;
            RefreshBrowserList(null);
            if (SecondHelpTextBox.Text == path)
            {
                MessageWindow.ShowDialog(this, TrackerData.DecryptString4(481312089), TrackerData.DecryptString(747579649),
                    MessageBoxImage.Warning, null, null, null, null, null, false);
            }
        }

        /// <summary>
        /// Same compare-after-refresh test as the Chrome check, applied to the IE box.
        /// </summary>
        private void OnIeValidateClick(object sender, RoutedEventArgs e)
        {
            string path = ThirdHelpTextBox.Text;
            RefreshBrowserList(null);
            if (ThirdHelpTextBox.Text == path)
            {
                MessageWindow.ShowDialog(this, TrackerData.DecodeString6(2142990046), TrackerData.DecodeString(1703544099),
                    MessageBoxImage.Warning, null, null, null, null, null, false);
            }
        }

        /// <summary>
        /// Same compare-after-refresh test as the Chrome check, applied to the Safari box.
        /// </summary>
        private void OnSafariValidateClick(object sender, RoutedEventArgs e)
        {
            string path = FourthHelpTextBox.Text;
            RefreshBrowserList(null);

            if (FourthHelpTextBox.Text == path)
            {
                MessageWindow.ShowDialog(this, TrackerData.DecodeString5(30271780), TrackerData.DecodeString2(306486725),
                    MessageBoxImage.Warning, null, null, null, null, null, false);
            }
        }

        #endregion Check Browser Path
    }
}
