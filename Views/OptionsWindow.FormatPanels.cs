/*
 * Builds four checkbox panels of format endings, one box per ending from the app's ending lists,
 * with initial checks taken from the saved id lists, and writes the checked ids back. Each build
 * method clears its panel and stores the ending in the box's Tag; the matching save method reads
 * SeriesId back from the Tag of every checked box, so a panel must be built before it is saved.
 * The weekly panel alone is interactive: one format, when checked, unchecks and locks the others,
 * and unchecking it rebuilds the panel through ApplyFormatSelection(true).
 */
using System.Windows.Controls;
using Views;
using System.Windows;
using TelraRix;
using TelraRix.Definition;
using System.Collections.Generic;

namespace Views
{
    public partial class OptionsWindow : SizeRestoringWindow
    {
        /// <summary>
        /// Rebuilds the weekly panel from scratch; selectAll selects the rule set for the saved
        /// list, and it also becomes weeklySelectAll.
        /// </summary>
        private void ApplyFormatSelection(bool selectAll)
        {
            weeklySelectAll = selectAll;
            // The old boxes are discarded, so no checked state carries over; the result depends
            // only on the saved ids, the endings and selectAll.
            FirstFormatPanel.Children.Clear();
            List<long> formatIds = AppActions.LoadWeeklyFormatIds();
            List<FormatEnding> endings = ((TelraRixApp)Application.Current).GetWeeklyFormatEndings();
            foreach (FormatEnding ending in endings)
            {
                CheckBox check = new CheckBox();
                // The ending is kept in Tag so SaveWeeklyFormatSelection can read its SeriesId
                // without a lookup.
                check.Tag = ending;
                check.HorizontalAlignment = HorizontalAlignment.Left;
                check.VerticalContentAlignment = VerticalAlignment.Center;
                check.Content = ending.Format;
                check.IsChecked = false;
                // The ending whose Format equals DecodeString3(361327367) starts checked and
                // disabled and skips every rule below; saving reads only IsChecked, so its id is
                // saved while it stays checked.
                if (ending.Format == TrackerData.DecodeString3(361327367))
                {
                    check.IsChecked = true;
                    check.IsEnabled = false;
                }
                else if (selectAll)
                {
                    // With selectAll, a null or empty saved list falls back to IsDefault, as does
                    // a single saved id whose ending has the format DecodeString3(361327414).
                    if (formatIds == null)
                    {
                        check.IsChecked = ending.IsDefault;
                    }
                    else if (formatIds.Count <= 0)
                    {
                        check.IsChecked = ending.IsDefault;
                    }
                    else if (formatIds.Count <= 1 && AppActions.FindFormatEnding(formatIds[0]).Format == TrackerData.DecodeString3(361327414))
                    {
                        check.IsChecked = ending.IsDefault;
                    }
                    else if (!formatIds.Contains(ending.SeriesId))
                    {
                        check.IsChecked = false;
                    }
                    else if (ending.Format != TrackerData.DecryptString(747579654))
                    {
                        check.IsChecked = true;
                    }
                    else
                    {
                        check.IsChecked = false;
                    }
                }
                else if (formatIds == null)
                {
                    check.IsChecked = ending.IsDefault;
                }
                else if (formatIds.Count <= 0)
                {
                    check.IsChecked = ending.IsDefault;
                }
                else if (formatIds.Contains(ending.SeriesId))
                {
                    check.IsChecked = true;
                }
                else
                {
                    check.IsChecked = false;
                }
                // Only the ending with the format DecodeString6(2142990038) gets handlers:
                // checking it clears and locks the other boxes, and unchecking it rebuilds the
                // panel.
                if (ending.Format == TrackerData.DecodeString6(2142990038))
                {
                    check.Checked += OnFormatChecked;
                    check.Unchecked += OnWeeklyFormatUnchecked;
                    if (check.IsChecked == true)
                    {
                        // IsChecked was set before the handlers were attached, so no Checked event
                        // ran; the handler is called by hand, and the null args are fine because
                        // OnFormatChecked never reads e.
                        OnFormatChecked(check, null);
                    }
                }
                FirstFormatPanel.Children.Add(check);
            }
        }
        private void OnWeeklyFormatUnchecked(object sender, RoutedEventArgs e)
        {
            // Rebuilding with selectAll true re-enables the boxes that OnFormatChecked disabled
            // and recomputes their checks from the saved ids.
            ApplyFormatSelection(true);
        }
        private void OnFormatChecked(object sender, RoutedEventArgs e)
        {
            CheckBox source = (CheckBox)sender;
            foreach (CheckBox check in FirstFormatPanel.Children)
            {
                if (check == source) continue;
                // Every other box, the fixed one included, is unchecked and disabled, leaving the
                // source as the only checked box; the source stays enabled so it can be unchecked
                // again.
                check.IsEnabled = false;
                check.IsChecked = false;
            }
        }
        private bool SaveWeeklyFormatSelection()
        {
            // Ids follow panel order, and a disabled box still counts if it is checked.
            List<long> ids = new List<long>();
            foreach (CheckBox check in FirstFormatPanel.Children)
            {
                if (check.IsChecked == true)
                {
                    ids.Add(((FormatEnding)check.Tag).SeriesId);
                }
            }
            return AppActions.SaveWeeklyFormatIds(ids);
        }
        /// <summary>
        /// Fills the daily panel by the weekly panel's rules without selectAll: the format
        /// DecryptString4(481312088) is fixed checked and disabled, null or empty saved ids fall
        /// back to IsDefault, and otherwise membership decides.
        /// </summary>
        public void BuildSecondFormatChecks()
        {
            DailyFormatPanel.Children.Clear();
            List<long> formatIds = AppActions.LoadDailyFormats();
            List<FormatEnding> endings = ((TelraRixApp)Application.Current).GetDailyFormatEndings();
            foreach (FormatEnding ending in endings)
            {
                CheckBox check = new CheckBox();
                check.Tag = ending;
                check.HorizontalAlignment = HorizontalAlignment.Left;
                check.VerticalContentAlignment = VerticalAlignment.Center;
                check.Content = ending.Format;
                check.IsChecked = false;
                if (ending.Format == TrackerData.DecryptString4(481312088))
                {
                    check.IsChecked = true;
                    check.IsEnabled = false;
                }
                else if (formatIds == null)
                {
                    check.IsChecked = ending.IsDefault;
                }
                else if (formatIds.Count <= 0)
                {
                    check.IsChecked = ending.IsDefault;
                }
                else if (formatIds.Contains(ending.SeriesId))
                {
                    check.IsChecked = true;
                }
                else
                {
                    check.IsChecked = false;
                }
                DailyFormatPanel.Children.Add(check);
            }
        }
        private bool SaveDailyFormatSelection()
        {
            // The same collection as the weekly save, read from DailyFormatPanel and passed to
            // SaveDailyFormats.
            List<long> ids = new List<long>();
            foreach (CheckBox check in DailyFormatPanel.Children)
            {
                if (check.IsChecked == true)
                {
                    ids.Add(((FormatEnding)check.Tag).SeriesId);
                }
            }
            return AppActions.SaveDailyFormats(ids);
        }
        /// <summary>
        /// Unlike the daily and weekly panels, there is no empty-list check and no fixed format: an
        /// empty saved list unchecks every box, and only null falls back to IsDefault.
        /// </summary>
        public void BuildThirdFormatChecks()
        {
            OnceFormatPanel.Children.Clear();
            List<long> formatIds = AppActions.LoadOnceFormats();
            List<FormatEnding> endings = ((TelraRixApp)Application.Current).GetOnceFormatEndings();
            foreach (FormatEnding ending in endings)
            {
                CheckBox check = new CheckBox();
                check.Tag = ending;
                check.HorizontalAlignment = HorizontalAlignment.Left;
                check.VerticalContentAlignment = VerticalAlignment.Center;
                check.Content = ending.Format;
                check.IsChecked = false;
                if (formatIds == null)
                {
                    check.IsChecked = ending.IsDefault;
                }
                else if (formatIds.Contains(ending.SeriesId))
                {
                    check.IsChecked = true;
                }
                else
                {
                    check.IsChecked = false;
                }
                OnceFormatPanel.Children.Add(check);
            }
        }
        /// <summary>
        /// Shows the same endings as the third panel but takes its ids from ParseOnceFormatIds, so
        /// the two panels can show different selections of the same endings.
        /// </summary>
        public void BuildFourthFormatChecks()
        {
            FourthFormatPanel.Children.Clear();
            List<long> formatIds = AppActions.ParseOnceFormatIds();
            List<FormatEnding> endings = ((TelraRixApp)Application.Current).GetOnceFormatEndings();
            foreach (FormatEnding ending in endings)
            {
                CheckBox check = new CheckBox();
                check.Tag = ending;
                check.HorizontalAlignment = HorizontalAlignment.Left;
                check.VerticalContentAlignment = VerticalAlignment.Center;
                check.Content = ending.Format;
                check.IsChecked = false;
                if (formatIds == null)
                {
                    check.IsChecked = ending.IsDefault;
                }
                else if (formatIds.Contains(ending.SeriesId))
                {
                    check.IsChecked = true;
                }
                else
                {
                    check.IsChecked = false;
                }
                FourthFormatPanel.Children.Add(check);
            }
        }
        /// <summary>
        /// Reads the checked boxes of the third panel, OnceFormatPanel, and saves them through
        /// SaveOnceFormats. The fourth panel is saved by SaveQuickOnceFormatSelection.
        /// </summary>
        private bool SaveOnceFormatSelection()
        {
            List<long> ids = new List<long>();
            foreach (CheckBox check in OnceFormatPanel.Children)
            {
                if (check.IsChecked == true)
                {
                    ids.Add(((FormatEnding)check.Tag).SeriesId);
                }
            }
            // Returns whatever SaveOnceFormats reports.
            return AppActions.SaveOnceFormats(ids);
        }
    }
}
