/*
 * Seeds the search filter window's controls when it loads: a batch edit shows only the fields all
 * listed rovers agree on, a single rover is copied field by field with some controls locked, and a
 * new rover starts from saved settings. Each path writes the same combo boxes, check boxes, date
 * picker and limit text box. After filling, the method wires the change handlers and then queues
 * EnableControlStateUpdates on the dispatcher, so that call only runs once the controls are filled
 * and the handlers attached.
 */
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
        /// controls are filled, so filling them raises no OnComboBoxSelectionChanged or
        /// OnCheckBoxCheckedChanged calls.
        /// </summary>
        private void PopulateControls(object sender, RoutedEventArgs e)
        {
            // The load is logged as a UI event before any control is touched; the event name is
            // produced at run time by TrackerData.DecodeString3 and no extra data is passed.
            AppActions.LogUiEvent(TrackerData.DecodeString3(361327602), null);
            // The query box takes keyboard focus in every path, including the batch path, where
            // its text is not filled.
            QueryTextBox.Focus();

            // Batch edit: roverList is checked before selectedRover, so a set list wins even when
            // selectedRover is also set.
            if (roverList != null)
            {
                // These controls are hidden only in the batch path; the single and new paths leave
                // their visibility unchanged here, apart from the two groups hidden for rovers
                // with RoverSearches.
                MainGrid.Visibility = Visibility.Hidden;
                AddToTopCheckBox.Visibility = Visibility.Hidden;
                QueueRoverCheckBox.Visibility = Visibility.Hidden;
                SeasonEpisodeGroup.Visibility = Visibility.Hidden;
                DailyScheduleGroup.Visibility = Visibility.Hidden;

                // A control shows a value only when every selected rover shares it.
                bool same = true;
                // A null shared means no value has been taken yet, so a rover whose Category is
                // null is passed over. For example, with categories null, "TV", "Movies": null
                // leaves shared null, "TV" becomes shared, "Movies" differs and the loop stops
                // with same false.
                string shared = null;
                foreach (RoverData rover in roverList)
                {
                    if (shared == null)
                        shared = rover.Category;
                    else if (shared != rover.Category)
                    {
                        same = false;
                        break;
                    }
                }
                // SelectedIndex -1 clears the selection, so a mixed value shows as a blank combo
                // box.
                if (same)
                    RoverCategoryComboBox.SelectedItem = shared;
                else
                    RoverCategoryComboBox.SelectedIndex = -1;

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
                    ResolutionComboBox.SelectedItem = shared;
                else
                    ResolutionComboBox.SelectedIndex = -1;

                // Dates are compared as strings from DateTime.ToString, whose default format in
                // the current culture omits fractions of a second. Two rovers whose dates differ
                // only in milliseconds therefore count as the same.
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
                    // Parsing uses the same current culture that produced the string, which
                    // rebuilds the shared date to the second.
                    DateTime date = DateTime.Parse(shared);
                    // default(DateTime), 0001-01-01 at midnight, stands for "no expected date", so
                    // the picker is left empty rather than showing that day.
                    NextExpectedDatePicker.SelectedDate = date != default(DateTime) ? date : (DateTime?)null;
                }
                else
                    NextExpectedDatePicker.SelectedDate = null;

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
                // Enum.ToString gives the member name, and Enum.Parse turns that name back into a
                // HowOftens value for the selection.
                if (same)
                    HowOftenComboBox.SelectedItem = Enum.Parse(typeof(HowOftens), shared);
                else
                    HowOftenComboBox.SelectedIndex = -1;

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
                    ActionComboBox.SelectedItem = Enum.Parse(typeof(Actions), shared);
                else
                    ActionComboBox.SelectedIndex = -1;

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
                // A null IsChecked puts the CheckBox in its indeterminate state, which here marks
                // that the rovers disagree.
                if (same)
                    AutoActionLimitCheckBox.IsChecked = bool.Parse(shared);
                else
                    AutoActionLimitCheckBox.IsChecked = null;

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
                // A mixed limit leaves the text box empty, since a TextBox shows null text as
                // empty.
                if (same)
                    ManualActionLimitTextBox.Text = shared;
                else
                    ManualActionLimitTextBox.Text = null;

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
                    DontStopCheckBox.IsChecked = bool.Parse(shared);
                else
                    DontStopCheckBox.IsChecked = null;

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
                    DownloadAllCheckBox.IsChecked = bool.Parse(shared);
                else
                    DownloadAllCheckBox.IsChecked = null;
            }
            else if (selectedRover != null)
            {
                // Single edit: every field is copied directly from the one rover, with no
                // comparison.
                QueryTextBox.Text = selectedRover.Search;
                RoverCategoryComboBox.SelectedItem = selectedRover.Category;
                ResolutionComboBox.SelectedItem = selectedRover.Resolution;
                HowOftenComboBox.SelectedItem = selectedRover.HowOften;

                // DailyDays holds one character per weekday, Sunday first, and 'y' marks a chosen
                // day. For example, "ynnnnny" checks only Sunday and Saturday. It is read only for
                // Daily rovers and must have at least seven characters here.
                if (selectedRover.HowOften == HowOftens.Daily)
                {
                    SundayCheckBox.IsChecked = selectedRover.DailyDays[0] == 'y';
                    MondayCheckBox.IsChecked = selectedRover.DailyDays[1] == 'y';
                    TuesdayCheckBox.IsChecked = selectedRover.DailyDays[2] == 'y';
                    WednesdayCheckBox.IsChecked = selectedRover.DailyDays[3] == 'y';
                    ThursdayCheckBox.IsChecked = selectedRover.DailyDays[4] == 'y';
                    FridayCheckBox.IsChecked = selectedRover.DailyDays[5] == 'y';
                    SaturdayCheckBox.IsChecked = selectedRover.DailyDays[6] == 'y';
                }

                // A default date is skipped, so the picker keeps whatever it held before.
                if (selectedRover.DateNextExpectedSuccess != default(DateTime))
                    NextExpectedDatePicker.SelectedDate = selectedRover.DateNextExpectedSuccess;

                ActionComboBox.SelectedItem = selectedRover.Action;
                AutoActionLimitCheckBox.IsChecked = selectedRover.UseAutoActionLimit;
                ManualActionLimitTextBox.Text = selectedRover.ManualActionLimit.ToString();
                DontStopCheckBox.IsChecked = selectedRover.DontStop;
                DownloadAllCheckBox.IsChecked = selectedRover.DownloadAll;

                // A rover with at least one entry in RoverSearches hides the season/episode and
                // daily schedule groups; a null or empty list leaves them as they are.
                if (selectedRover.RoverSearches != null && selectedRover.RoverSearches.Count > 0)
                {
                    SeasonEpisodeGroup.Visibility = Visibility.Hidden;
                    DailyScheduleGroup.Visibility = Visibility.Hidden;
                }

                // The queue box mirrors whether the rover is Started; every other status shows it
                // unchecked.
                if (selectedRover.Status == Statuses.Started)
                    QueueRoverCheckBox.IsChecked = true;
                else
                    QueueRoverCheckBox.IsChecked = false;

                // Queueing, add-to-top and the schedule frequency are shown but locked when an
                // existing rover is edited.
                QueueRoverCheckBox.IsEnabled = false;
                AddToTopCheckBox.IsEnabled = false;
                HowOftenComboBox.IsEnabled = false;

                if (selectedRover.DateNextExpectedSuccess != default(DateTime))
                    NextExpectedDatePicker.SelectedDate = selectedRover.DateNextExpectedSuccess;
            }
            else
            {
                // New rover: values come from the saved user settings; the Label setting feeds the
                // category combo.
                QueueRoverCheckBox.IsChecked = Settings.Default.QueueRover;
                AddToTopCheckBox.IsChecked = Settings.Default.AddToTop;
                RoverCategoryComboBox.SelectedItem = Settings.Default.Label;
                ResolutionComboBox.SelectedItem = Settings.Default.Resolution;
                // The frequency is stored as a name string; Enum.Parse throws if the saved text is
                // not a HowOftens name.
                HowOftenComboBox.SelectedItem = (HowOftens)Enum.Parse(typeof(HowOftens), Settings.Default.HowOften);

                // A subscription without Automation forces Actions.None whatever Action was saved.
                // With no subscription at all, the saved Action is used.
                TelraRixApp app = (TelraRixApp)Application.Current;
                if (app.CurrentSubscription != null && !app.CurrentSubscription.Automation)
                    ActionComboBox.SelectedItem = Actions.None;
                else
                    ActionComboBox.SelectedItem = (Actions)Enum.Parse(typeof(Actions), Settings.Default.Action);

                // This reads the frequency back from the combo box, so it depends on the selection
                // made above. The box is checked only when that frequency is not
                // default(HowOftens), the member with value 0, and the saved setting is true.
                AutoActionLimitCheckBox.IsChecked = (HowOftens)HowOftenComboBox.SelectedItem != default(HowOftens) && Settings.Default.AutoGenerateAutoActionPointLimit;
                DontStopCheckBox.IsChecked = Settings.Default.DontStop;
                DownloadAllCheckBox.IsChecked = Settings.Default.DownloadAll;
                ManualActionLimitTextBox.Text = Settings.Default.AutoActionManualPointLimit.ToString();
            }

            // Only the frequency, category and action combos get a selection handler;
            // ResolutionComboBox, the text box, the date picker and DownloadAllCheckBox are not
            // wired here.
            HowOftenComboBox.SelectionChanged += new SelectionChangedEventHandler(OnComboBoxSelectionChanged);
            RoverCategoryComboBox.SelectionChanged += new SelectionChangedEventHandler(OnComboBoxSelectionChanged);
            ActionComboBox.SelectionChanged += new SelectionChangedEventHandler(OnComboBoxSelectionChanged);
            // Checked and Unchecked both go to one handler, so turning a box either on or off
            // triggers it.
            AutoActionLimitCheckBox.Checked += new RoutedEventHandler(OnCheckBoxCheckedChanged);
            AutoActionLimitCheckBox.Unchecked += new RoutedEventHandler(OnCheckBoxCheckedChanged);
            DontStopCheckBox.Checked += new RoutedEventHandler(OnCheckBoxCheckedChanged);
            DontStopCheckBox.Unchecked += new RoutedEventHandler(OnCheckBoxCheckedChanged);

            // BeginInvoke queues EnableControlStateUpdates to run after this handler has finished,
            // once the controls are filled and the handlers attached. Application.Current is null
            // when no WPF application is running, and then the check is skipped.
            if (Application.Current != null)
                Application.Current.Dispatcher.BeginInvoke(new Action(EnableControlStateUpdates));
        }
    }
}
