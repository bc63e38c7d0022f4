using System;
using System.Windows;
using System.Windows.Controls;
using TelraRix;
using TelraRix.Properties;

namespace Views
{
    public partial class SearchFilterWindow : MainWindow5, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Loaded handler. Three sources, checked in order: several rovers in roverList, one
        /// selectedRover, otherwise Settings.Default. Change handlers are attached only after the
        /// controls are filled, so filling them raises no OnActionSelectionChanged or
        /// OnUpdateClicked calls.
        /// </summary>
        private void PopulateControls(object sender, RoutedEventArgs e)
        {
            AppActions.LogUiEvent(TrackerData.DecodeString3(361327602), null);
            QueryTextBox.Focus();

            // Shared-value rule: each loop keeps the first rover's value and stops at the first
            // mismatch. A differing value clears the control with index -1, a null date or a null
            // (indeterminate) check state. If roverList is empty, same stays true and shared stays
            // null.
            if (roverList != null)
            {
                // These controls are hidden while several rovers are edited. The search text is
                // not filled here either.
                MainGrid.Visibility = Visibility.Hidden;
                AllCategoriesCheckBox.Visibility = Visibility.Hidden;
                SeedOptionCheckBox.Visibility = Visibility.Hidden;
                dateGroup.Visibility = Visibility.Hidden;
                DateToGroup.Visibility = Visibility.Hidden;

                // A control shows a value only when every selected rover shares it.
                bool same = true;
                string shared = null;
                foreach (RoverData rover in roverList)
                {
                    // A null shared value here means no rover has been read yet. A rover whose
                    // Category or Resolution is null is therefore skipped rather than compared.
                    if (shared == null)
                        shared = rover.Category;
                    else if (shared != rover.Category)
                    {
                        same = false;
                        break;
                    }
                }
                if (same)
                    SiteComboBox.SelectedItem = shared;
                else
                    SiteComboBox.SelectedIndex = -1;

                same = true;
                shared = null;
                foreach (RoverData rover in roverList)
                {
                    if (shared == null)
                        shared = rover.Resolution;
                    else if (shared != rover.Resolution)
                    {
                        same = false;
                        break;
                    }
                }
                if (same)
                    SortComboBox.SelectedItem = shared;
                else
                    SortComboBox.SelectedIndex = -1;

                // Dates are compared as ToString() text under the current culture. DateTime.Parse
                // reads that text back in the same culture.
                same = true;
                shared = null;
                foreach (RoverData rover in roverList)
                {
                    if (shared == null)
                        shared = rover.DateNextExpectedSuccess.ToString();
                    else if (shared != rover.DateNextExpectedSuccess.ToString())
                    {
                        same = false;
                        break;
                    }
                }
                if (same)
                {
                    // default(DateTime) marks "no date", so the picker is cleared instead of
                    // showing 01/01/0001.
                    DateTime date = DateTime.Parse(shared);
                    startDatePicker.SelectedDate = date != default(DateTime) ? date : (DateTime?)null;
                }
                else
                    startDatePicker.SelectedDate = null;

                same = true;
                shared = null;
                foreach (RoverData rover in roverList)
                {
                    if (shared == null)
                        shared = rover.HowOften.ToString();
                    else if (shared != rover.HowOften.ToString())
                    {
                        same = false;
                        break;
                    }
                }
                // Enum values are compared as names. Enum.Parse turns the shared name back into
                // the enum value held by the combo box. Without it, the string would match no
                // item.
                if (same)
                    OrderComboBox.SelectedItem = Enum.Parse(typeof(HowOftens), shared);
                else
                    OrderComboBox.SelectedIndex = -1;

                same = true;
                shared = null;
                foreach (RoverData rover in roverList)
                {
                    if (shared == null)
                        shared = rover.Action.ToString();
                    else if (shared != rover.Action.ToString())
                    {
                        same = false;
                        break;
                    }
                }
                if (same)
                    LanguageComboBox.SelectedItem = Enum.Parse(typeof(Actions), shared);
                else
                    LanguageComboBox.SelectedIndex = -1;

                same = true;
                shared = null;
                foreach (RoverData rover in roverList)
                {
                    if (shared == null)
                        shared = rover.UseAutoActionLimit.ToString();
                    else if (shared != rover.UseAutoActionLimit.ToString())
                    {
                        same = false;
                        break;
                    }
                }
                if (same)
                    DubbedCheckBox.IsChecked = bool.Parse(shared);
                else
                    DubbedCheckBox.IsChecked = null;

                same = true;
                shared = null;
                foreach (RoverData rover in roverList)
                {
                    if (shared == null)
                        shared = rover.ManualActionLimit.ToString();
                    else if (shared != rover.ManualActionLimit.ToString())
                    {
                        same = false;
                        break;
                    }
                }
                // ManualActionLimit is compared as text and put into the box as text. With two
                // rovers at 5 and 7 the box is emptied. With both at 5 it shows "5".
                if (same)
                    NameTextBox.Text = shared;
                else
                    NameTextBox.Text = null;

                same = true;
                shared = null;
                foreach (RoverData rover in roverList)
                {
                    if (shared == null)
                        shared = rover.DontStop.ToString();
                    else if (shared != rover.DontStop.ToString())
                    {
                        same = false;
                        break;
                    }
                }
                if (same)
                    TrustedOnlyCheckBox.IsChecked = bool.Parse(shared);
                else
                    TrustedOnlyCheckBox.IsChecked = null;

                same = true;
                shared = null;
                foreach (RoverData rover in roverList)
                {
                    if (shared == null)
                        shared = rover.DownloadAll.ToString();
                    else if (shared != rover.DownloadAll.ToString())
                    {
                        same = false;
                        break;
                    }
                }
                if (same)
                    VerifiedOnlyCheckBox.IsChecked = bool.Parse(shared);
                else
                    VerifiedOnlyCheckBox.IsChecked = null;
            }
            else if (selectedRover != null)
            {
                QueryTextBox.Text = selectedRover.Search;
                SiteComboBox.SelectedItem = selectedRover.Category;
                SortComboBox.SelectedItem = selectedRover.Resolution;
                OrderComboBox.SelectedItem = selectedRover.HowOften;

                // For Daily, DailyDays holds one character per checkbox, positions 0 to 6. A 'y'
                // checks the box and any other character clears it. A string shorter than 7
                // characters throws here.
                if (selectedRover.HowOften == HowOftens.Daily)
                {
                    IncludeVideoCheckBox.IsChecked = selectedRover.DailyDays[0] == 'y';
                    IncludeAudioCheckBox.IsChecked = selectedRover.DailyDays[1] == 'y';
                    EpisodeCheckBox.IsChecked = selectedRover.DailyDays[2] == 'y';
                    IncludeGamesCheckBox.IsChecked = selectedRover.DailyDays[3] == 'y';
                    IncludeAppsCheckBox.IsChecked = selectedRover.DailyDays[4] == 'y';
                    IncludeOtherCheckBox.IsChecked = selectedRover.DailyDays[5] == 'y';
                    SafeOnlyCheckBox.IsChecked = selectedRover.DailyDays[6] == 'y';
                }

                if (selectedRover.DateNextExpectedSuccess != default(DateTime))
                    startDatePicker.SelectedDate = selectedRover.DateNextExpectedSuccess;

                LanguageComboBox.SelectedItem = selectedRover.Action;
                DubbedCheckBox.IsChecked = selectedRover.UseAutoActionLimit;
                NameTextBox.Text = selectedRover.ManualActionLimit.ToString();
                TrustedOnlyCheckBox.IsChecked = selectedRover.DontStop;
                VerifiedOnlyCheckBox.IsChecked = selectedRover.DownloadAll;

                // The date groups are hidden when the rover already has RoverSearches.
                if (selectedRover.RoverSearches != null && selectedRover.RoverSearches.Count > 0)
                {
                    dateGroup.Visibility = Visibility.Hidden;
                    DateToGroup.Visibility = Visibility.Hidden;
                }

                // The start/queue option shows whether the rover is already Started. Together with
                // the add-to-top option and the how-often choice, it is then locked, because these
                // cannot change for an existing rover.
                if (selectedRover.Status == Statuses.Started)
                    SeedOptionCheckBox.IsChecked = true;
                else
                    SeedOptionCheckBox.IsChecked = false;

                SeedOptionCheckBox.IsEnabled = false;
                AllCategoriesCheckBox.IsEnabled = false;
                OrderComboBox.IsEnabled = false;

                // The date is set again after the other controls have been filled.
                if (selectedRover.DateNextExpectedSuccess != default(DateTime))
                    startDatePicker.SelectedDate = selectedRover.DateNextExpectedSuccess;
            }
            else
            {
                SeedOptionCheckBox.IsChecked = Settings.Default.QueueRover;
                AllCategoriesCheckBox.IsChecked = Settings.Default.AddToTop;
                SiteComboBox.SelectedItem = Settings.Default.Label;
                SortComboBox.SelectedItem = Settings.Default.Resolution;
                // Settings store HowOften and Action as enum names. A name that does not parse
                // throws.
                OrderComboBox.SelectedItem = (HowOftens)Enum.Parse(typeof(HowOftens), Settings.Default.HowOften);

                TelraRixApp app = (TelraRixApp)Application.Current;
                // A current subscription without Automation forces the action to None. When there
                // is no subscription, the saved default is used.
                if (app.CurrentSubscription != null && !app.CurrentSubscription.Automation)
                    LanguageComboBox.SelectedItem = Actions.None;
                else
                    LanguageComboBox.SelectedItem = (Actions)Enum.Parse(typeof(Actions), Settings.Default.Action);

                // The auto limit defaults to on only when the how-often choice is not the enum's
                // default value and the setting allows it.
                DubbedCheckBox.IsChecked = (HowOftens)OrderComboBox.SelectedItem != default(HowOftens) && Settings.Default.AutoGenerateAutoActionPointLimit;
                TrustedOnlyCheckBox.IsChecked = Settings.Default.DontStop;
                VerifiedOnlyCheckBox.IsChecked = Settings.Default.DownloadAll;
                NameTextBox.Text = Settings.Default.AutoActionManualPointLimit.ToString();
            }

            OrderComboBox.SelectionChanged += new SelectionChangedEventHandler(OnActionSelectionChanged);
            SiteComboBox.SelectionChanged += new SelectionChangedEventHandler(OnActionSelectionChanged);
            LanguageComboBox.SelectionChanged += new SelectionChangedEventHandler(OnActionSelectionChanged);
            DubbedCheckBox.Checked += new RoutedEventHandler(OnUpdateClicked);
            DubbedCheckBox.Unchecked += new RoutedEventHandler(OnUpdateClicked);
            TrustedOnlyCheckBox.Checked += new RoutedEventHandler(OnUpdateClicked);
            TrustedOnlyCheckBox.Unchecked += new RoutedEventHandler(OnUpdateClicked);

            // BeginInvoke queues CheckDefinitionLoaded to run after this handler has finished,
            // once the controls are filled and the handlers attached. Application.Current is null
            // when no WPF application is running, and then the check is skipped.
            if (Application.Current != null)
                Application.Current.Dispatcher.BeginInvoke(new Action(CheckDefinitionLoaded));
        }
    }
}
