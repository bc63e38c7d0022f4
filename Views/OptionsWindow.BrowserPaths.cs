/*
 * Saves a checkbox-based format selection and finds browser executables for the options window.
 * RefreshBrowserList checks five browsers in turn through AppActions.TryGetBrowserPath. For each
 * one it brightens or dims the icon, fills the label and path box, and rebuilds the combo box
 * items from the browsers found plus one fixed last entry. Browse handlers write a picked file
 * into a path box and refresh with that box's text, while validate handlers refresh with null and
 * warn when the box's text did not change. All shared state lives in the window's controls.
 */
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
        /// <summary>
        /// Builds an id for each checked box in FourthFormatPanel and returns whatever
        /// AppActions.SaveOnceFormats2 reports. The foreach casts every child to CheckBox and every
        /// Tag to FormatEnding, so any other child or tag type throws.
        /// </summary>
        private bool SaveQuickOnceFormatSelection()
        {
            List<Int64> formatIds = new List<Int64>();
            foreach (CheckBox checkBox in FourthFormatPanel.Children)
            {
                // IsChecked is nullable for three-state boxes, and a null (indeterminate) box is
                // treated like an unchecked one.
                if (checkBox.IsChecked != null && (bool) checkBox.IsChecked)
                    formatIds.Add(PurchaseWindow.GetSeriesId((FormatEnding) checkBox.Tag, 316, 331));
            }

            // When no box is checked, an empty list is still passed on.
            return AppActions.SaveOnceFormats2(formatIds);
        }

        #region Browser Path

        /// <summary>
        /// The same browserPath argument goes to each of the five TryGetBrowserPath calls, and
        /// validate handlers pass null. Each browser is checked separately, so one failing does not
        /// stop the others.
        /// </summary>
        private void RefreshBrowserList(string browserPath)
        {
            string path = null;
            // A fresh collection replaces the combo box source on each call, so entries never pile
            // up across refreshes, and their order follows the order of the checks below.
            var browsers = new ObservableCollection<string>();

            // On success, path holds the found location and is shown in the box. On failure the
            // box gets fixed text instead, which overwrites anything typed there.
            if (AppActions.TryGetBrowserPath(Browsers.Chrome, out path, browserPath, false))
            {
                ChromeIcon.Opacity = 1;
                ChromeLabel.Text = TrackerData.DecryptString2(1140769466);

                ChromePathBox.Text = path;
                browsers.Add(AppActions.GetBrowserExecutable(Browsers.Chrome));
            }
            else
            {
                // An opacity of 0.2 against 1 for a found browser marks it visually as
                // unavailable.
                ChromeIcon.Opacity = 0.2;
                ChromeLabel.Text = TrackerData.DecodeString6(2142990044);
                ChromePathBox.Text = TrackerData.DecodeString2(306486722);
            }

            if (AppActions.TryGetBrowserPath(Browsers.Firefox, out path, browserPath, false))
            {
                FirefoxIcon.Opacity = 1;
                FirefoxLabel.Text = TrackerData.DecryptString(747579655);

                FirefoxPathBox.Text = path;
                browsers.Add(AppActions.GetBrowserExecutable(Browsers.Firefox));
            }
            else
            {
                FirefoxIcon.Opacity = 0.2;
                FirefoxLabel.Text = TrackerData.DecodeString2(306486723);
                FirefoxPathBox.Text = TrackerData.DecodeString3(361327468);
            }

            if (AppActions.TryGetBrowserPath(Browsers.Opera, out path, browserPath, false))
            {
                OperaIcon.Opacity = 1;
                OperaLabel.Text = TrackerData.DecodeString6(2142990047);

                OperaPathBox.Text = path;
                browsers.Add(AppActions.GetBrowserExecutable(Browsers.Opera));
            }
            else
            {
                OperaIcon.Opacity = 0.2;
                OperaLabel.Text = TrackerData.DecodeString3(361327401);
                OperaPathBox.Text = TrackerData.DecryptString2(1140769476);
            }

            if (AppActions.TryGetBrowserPath(Browsers.IE, out path, browserPath, false))
            {
                IeIcon.Opacity = 1;
                IeLabel.Text = TrackerData.DecodeString2(306486724);
                IePathBox.Text = path;
                browsers.Add(AppActions.GetBrowserExecutable(Browsers.IE));
            }
            else
            {
                IeIcon.Opacity = 0.2;
                IeLabel.Text = TrackerData.DecryptString2(1140769467);
                IePathBox.Text = TrackerData.DecryptString(747579745);
            }

            if (AppActions.TryGetBrowserPath(Browsers.Safari, out path, browserPath, false))
            {
                SafariIcon.Opacity = 1;
                SafariLabel.Text = TrackerData.DecodeString3(361327400);
                SafariPathBox.Text = path;
                browsers.Add(AppActions.GetBrowserExecutable(Browsers.Safari));
            }
            else
            {
                SafariIcon.Opacity = 0.2;
                SafariLabel.Text = TrackerData.DecryptString(747579648);
                SafariPathBox.Text = TrackerData.DecodeString6(2142989985);
            }

            // This entry is added even when no browser is found, so the combo box always has at
            // least one item.
            browsers.Add(TrackerData.DecodeString5(30271781));

            BrowserComboBox.ItemsSource = browsers;
        }


        /// <summary>
        /// When PickFile returns null or empty, the box keeps its previous text, and the refresh
        /// still runs using that text.
        /// </summary>
        private void OnChromeBrowseClick(object sender, RoutedEventArgs e)
        {
            string path = PickFile(Browsers.Chrome);
            if (!string.IsNullOrEmpty(path))
            {
                ChromePathBox.Text = path;
            }

            RefreshBrowserList(ChromePathBox.Text);
        }

        /// <summary>
        /// Same flow as the Chrome browse handler, applied to the Firefox box.
        /// </summary>
        private void OnFirefoxBrowseClick(object sender, RoutedEventArgs e)
        {
            string path = PickFile(Browsers.Firefox);
            if (!string.IsNullOrEmpty(path))
            {
                FirefoxPathBox.Text = path;
            }

            RefreshBrowserList(FirefoxPathBox.Text);
        }

        private void OnOperaBrowseClick(object sender, RoutedEventArgs e)
        {
            string path = PickFile(Browsers.Opera);
            if (!string.IsNullOrEmpty(path))
            {
                OperaPathBox.Text = path;
            }

            RefreshBrowserList(OperaPathBox.Text);
        }

        /// <summary>
        /// Same flow as the Chrome browse handler, applied to the IE box.
        /// </summary>
        private void OnIeBrowseClick(object sender, RoutedEventArgs e)
        {
            string path = PickFile(Browsers.IE);
            if (!string.IsNullOrEmpty(path))
            {
                IePathBox.Text = path;
            }

            RefreshBrowserList(IePathBox.Text);
        }

        private void OnSafariBrowseClick(object sender, RoutedEventArgs e)
        {
            string path = PickFile(Browsers.Safari);
            if (!string.IsNullOrEmpty(path))
            {
                SafariPathBox.Text = path;
            }

            RefreshBrowserList(SafariPathBox.Text);
        }

        #endregion Browser Path

        #region Check Browser Path

        /// <summary>
        /// Validation works by comparing text before and after. RefreshBrowserList(null) rewrites
        /// ChromePathBox with either the found path or the fixed not-found text. The warning
        /// appears only when that rewrite leaves the text exactly as it was. For example, if the
        /// box held a path and the refresh writes the same path back, the warning shows.
        /// </summary>
        private void OnChromeValidateClick(object sender, RoutedEventArgs e)
        {
            string path = ChromePathBox.Text;
            RefreshBrowserList(null);
            // The comparison is ordinal string equality, so text that differs only in letter case
            // counts as changed and shows no warning.
            if (ChromePathBox.Text == path)
            {
                MessageWindow.ShowDialog(this, TrackerData.DecryptString3(1354512482), TrackerData.DecodeString3(361327403),
                    MessageBoxImage.Warning, null, null, null, null, null, false);
            }
        }

        /// <summary>
        /// Same before-and-after comparison as the Chrome handler, reading FirefoxPathBox. The
        /// refresh also rewrites every other path box.
        /// </summary>
        private void OnFirefoxValidateClick(object sender, RoutedEventArgs e)
        {
            string path = FirefoxPathBox.Text;
            RefreshBrowserList(null);

            if (FirefoxPathBox.Text == path)
            {
                MessageWindow.ShowDialog(this, TrackerData.DecryptString2(1140769464), TrackerData.DecodeString4(1906302210),
                    MessageBoxImage.Warning, null, null, null, null, null, false);
            }
        }

        /// <summary>
        /// Same comparison for OperaPathBox. The saved text must be read before RefreshBrowserList,
        /// because that call overwrites the box.
        /// </summary>
        private void OnOperaValidateClick(object sender, RoutedEventArgs e)
        {
            string path = OperaPathBox.Text;
            RefreshBrowserList(null);
            if (OperaPathBox.Text == path)
            {
                MessageWindow.ShowDialog(this, TrackerData.DecryptString4(481312089), TrackerData.DecryptString(747579649),
                    MessageBoxImage.Warning, null, null, null, null, null, false);
            }
        }

        /// <summary>
        /// Same comparison for IePathBox.
        /// </summary>
        private void OnIeValidateClick(object sender, RoutedEventArgs e)
        {
            string path = IePathBox.Text;
            RefreshBrowserList(null);
            if (IePathBox.Text == path)
            {
                MessageWindow.ShowDialog(this, TrackerData.DecodeString6(2142990046), TrackerData.DecodeString(1703544099),
                    MessageBoxImage.Warning, null, null, null, null, null, false);
            }
        }

        /// <summary>
        /// Same comparison for SafariPathBox. The five null arguments and false are passed to
        /// MessageWindow.ShowDialog just as in the other four handlers.
        /// </summary>
        private void OnSafariValidateClick(object sender, RoutedEventArgs e)
        {
            string path = SafariPathBox.Text;
            RefreshBrowserList(null);

            if (SafariPathBox.Text == path)
            {
                MessageWindow.ShowDialog(this, TrackerData.DecodeString5(30271780), TrackerData.DecodeString2(306486725),
                    MessageBoxImage.Warning, null, null, null, null, null, false);
            }
        }

        #endregion Check Browser Path
    }
}
