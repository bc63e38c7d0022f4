/*
 * Builds the weekly, daily and one-time format checkbox lists of the search filter window from the
 * format endings the application supplies. Each rebuild clears its panel and makes fresh boxes,
 * keeping each box's format ending in Tag. A box is ticked from the selected saved search, from
 * stored format ids, or from the ending's IsDefault. When roverList is set, every box is left
 * indeterminate. In the weekly list, ticking one particular box runs OnFormatChecked, which locks
 * out the others, and unticking it rebuilds the list with refresh set.
 */
#pragma warning disable 1591

namespace Views {
    
    
    public partial class SearchFilterWindow : global::Views.MainWindow5, global::System.Windows.Markup.IComponentConnector {
        /// <summary>
        /// refresh is kept in isDirty and selects the stored-id rule further down;
        /// OnFormatUnchecked passes true.
        /// </summary>
        private void RebuildFormatList(bool refresh)
        {
            isDirty = refresh;
            WeeklyFormatsPanel.Children.Clear();
            var formatEndings = ((global::Views.TelraRixApp)System.Windows.Application.Current).GetWeeklyFormatEndings();
            foreach (var formatEnding in formatEndings)
            {
                var checkBox = new System.Windows.Controls.CheckBox();
                checkBox.Tag = formatEnding;
                checkBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                checkBox.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                checkBox.Content = formatEnding.Format;
                // With roverList set, the box goes in indeterminate and skips the exclusive wiring
                // below, so no handlers are attached in this mode.
                if (roverList != null)
                {
                    checkBox.IsChecked = null;
                    WeeklyFormatsPanel.Children.Add(checkBox);
                    continue;
                }
                checkBox.IsChecked = false;
                var savedIds = global::Views.AppActions.LoadWeeklyFormatIds();
                // A box whose format equals this string is always ticked and cannot be changed.
                if (formatEnding.Format == TelraRix.TrackerData.DecodeString(1703544272))
                {
                    checkBox.IsChecked = true;
                    checkBox.IsEnabled = false;
                }
                else if (selectedRover != null)
                {
                    // A saved search with its own formats ticks exactly those series. Without any,
                    // it falls back to the stored weekly ids, and if those are empty too the box
                    // stays unticked rather than taking IsDefault.
                    if (selectedRover.FormatsCount > 0)
                    {
                        checkBox.IsChecked = selectedRover.FormatSeriesIds.Contains(formatEnding.SeriesId);
                    }
                    else
                    {
                        var weeklyIds = global::Views.AppActions.LoadWeeklyFormatIds();
                        if (weeklyIds != null && weeklyIds.Count > 0)
                            checkBox.IsChecked = weeklyIds.Contains(formatEnding.SeriesId);
                    }
                }
                else if (refresh)
                {
                    // Stored ids are used when there are two or more, or when the single one names
                    // a format other than the given string. For example, stored [7] naming that
                    // format falls through to IsDefault. Stored [3, 7] ticks series 3 and 7,
                    // except a box whose format equals the second string.
                    if (savedIds != null && savedIds.Count > 0
                        && (savedIds.Count > 1 || global::Views.AppActions.FindFormatEnding(savedIds[0]).Format != TelraRix.TrackerData.DecodeString6(2142990038)))
                        checkBox.IsChecked = savedIds.Contains(formatEnding.SeriesId) && formatEnding.Format != TelraRix.TrackerData.DecodeString3(361327414);
                    else
                        checkBox.IsChecked = formatEnding.IsDefault;
                }
                else
                {
                    if (savedIds != null && savedIds.Count > 0)
                        checkBox.IsChecked = savedIds.Contains(formatEnding.SeriesId);
                    else
                        checkBox.IsChecked = formatEnding.IsDefault;
                }
                // The handlers are attached only after IsChecked is set, so the initial state does
                // not fire them. Because of that, an initially ticked exclusive box must call
                // OnFormatChecked by hand, after the loop, to disable all the others.
                if (formatEnding.Format == TelraRix.TrackerData.DecryptString2(1140769461))
                {
                    // The box is kept in a field so the check after the loop, and later rebuilds,
                    // can reach it.
                    exclusiveFormatBox = checkBox;
                    checkBox.Checked += OnFormatChecked;
                    checkBox.Unchecked += OnFormatUnchecked;
                    // While a saved search is selected, the exclusive box stays locked in whatever
                    // state was chosen above.
                    if (selectedRover != null)
                        checkBox.IsEnabled = false;
                }
                WeeklyFormatsPanel.Children.Add(checkBox);
            }
            // Children.Contains skips the call when the field still holds a box from an earlier
            // rebuild, such as one that ended early because roverList was set.
            if (exclusiveFormatBox != null && exclusiveFormatBox.IsChecked == true && WeeklyFormatsPanel.Children.Contains(exclusiveFormatBox))
                OnFormatChecked(exclusiveFormatBox, null);
        }
        private void OnFormatUnchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            // Clearing the flag before the rebuild means the flag is already false while the new
            // boxes are built.
            this.exclusiveFormatChecked = false;
            // The rebuild replaces every box, and the fresh boxes start enabled, so the boxes
            // locked by OnFormatChecked come back usable with their stored or default ticks.
            RebuildFormatList(true);
            SeasonTextBox.IsEnabled = true;

        }

        private void OnFormatChecked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.exclusiveFormatChecked = true;
            // sender is the exclusive box; the call after the rebuild loop passes null for e,
            // which is never read.
            var checkedBox = (System.Windows.Controls.CheckBox)sender;
            // The cast assumes WeeklyFormatsPanel holds only CheckBoxes; any other child would throw
            // here.
            foreach (System.Windows.Controls.CheckBox other in WeeklyFormatsPanel.Children)
            {
                // The other boxes get no handlers in RebuildFormatList, so unticking them here
                // does not re-enter this method.
                if (other == checkedBox) continue;
                other.IsEnabled = false;
                other.IsChecked = false;
            }
            // A season value is cleared whenever the exclusive format is chosen.
            SeasonTextBox.Text = string.Empty;
        }
        public void RebuildDailyFormatsPanel()
        {
            // Unlike the weekly list, these boxes get no handlers, so ticking one affects nothing
            // else.
            DailyFormatsPanel.Children.Clear();
            var formatEndings = ((global::Views.TelraRixApp)System.Windows.Application.Current).GetDailyFormatEndings();
            foreach (var formatEnding in formatEndings)
            {
                var checkBox = new System.Windows.Controls.CheckBox();
                checkBox.Tag = formatEnding;
                checkBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                checkBox.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                checkBox.Content = formatEnding.Format;
                // The stored daily ids are read inside the loop, once for each ending.
                var savedIds = global::Views.AppActions.LoadDailyFormats();
                if (roverList != null)
                {
                    checkBox.IsChecked = null;
                }
                else if (formatEnding.Format == TelraRix.TrackerData.DecryptString2(1140769384))
                {
                    checkBox.IsChecked = true;
                    checkBox.IsEnabled = false;
                }
                else if (selectedRover != null)
                {
                    // Unlike the weekly list, a saved search without formats takes IsDefault here,
                    // not the stored ids.
                    if (selectedRover.FormatsCount > 0)
                        checkBox.IsChecked = selectedRover.FormatSeriesIds.Contains(formatEnding.SeriesId);
                    else
                        checkBox.IsChecked = formatEnding.IsDefault;
                }
                else if (savedIds != null && savedIds.Count > 0)
                {
                    checkBox.IsChecked = savedIds.Contains(formatEnding.SeriesId);
                }
                else
                {
                    checkBox.IsChecked = formatEnding.IsDefault;
                }

                DailyFormatsPanel.Children.Add(checkBox);
            }
        }
        public void RebuildOnceFormatsPanel()
        {
            // Follows the daily list, but with one-time endings and the stored one-time ids.
            OnceFormatsPanel.Children.Clear();
            var formatEndings = ((global::Views.TelraRixApp)System.Windows.Application.Current).GetOnceFormatEndings();
            foreach (var formatEnding in formatEndings)
            {
                var checkBox = new System.Windows.Controls.CheckBox();
                checkBox.Tag = formatEnding;
                checkBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                checkBox.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                checkBox.Content = formatEnding.Format;
                var savedIds = global::Views.AppActions.LoadOnceFormats();
                if (roverList != null)
                {
                    checkBox.IsChecked = null;
                }
                else if (formatEnding.Format == TelraRix.TrackerData.DecodeString6(2142990010))
                {
                    // The fixed one-time format is always ticked and locked, as in the other
                    // lists.
                    checkBox.IsChecked = true;
                    checkBox.IsEnabled = false;
                }
                else
                {
                    // Starting unticked means a saved search with no formats and no stored
                    // one-time formats leaves the box unticked.
                    checkBox.IsChecked = false;
                    if (selectedRover != null)
                    {
                        // A saved search with formats ticks only its own series; for example,
                        // FormatSeriesIds [2] ticks the box for series 2 and leaves the rest
                        // unticked.
                        if (selectedRover.FormatsCount > 0)
                        {
                            checkBox.IsChecked = selectedRover.FormatSeriesIds.Contains(formatEnding.SeriesId);
                        }
                        else
                        {
                            if (savedIds != null && savedIds.Count > 0)
                                checkBox.IsChecked = savedIds.Contains(formatEnding.SeriesId);
                        }
                    }
                    else if (savedIds != null && savedIds.Count > 0)
                    {
                        checkBox.IsChecked = savedIds.Contains(formatEnding.SeriesId);
                    }
                    else
                    {
                        // With no saved search and no stored ids, each ending's own default
                        // decides.
                        checkBox.IsChecked = formatEnding.IsDefault;
                    }
                }
                // Boxes are added in the order the application returned the endings.
                OnceFormatsPanel.Children.Add(checkBox);
            }
        }
    }
}

#pragma warning restore 1591 
