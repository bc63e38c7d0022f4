using Microsoft.Win32;
using Microsoft.Windows.Controls;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Markup;


namespace Views
{
    public partial class SearchFilterWindow : MainWindow5, System.Windows.Markup.IComponentConnector
    {
        #region "Methods"

        private void UpdateControlState()
        {
            if (!contentLoaded)
                return;
            contentLoaded = false;

            try
            {
                if (RoverCategoryComboBox.SelectedItem != null)
                {
                    string site = RoverCategoryComboBox.SelectedItem.ToString();
                    if (site == TelraRix.TrackerData.DecodeString4(1906302247)
                        || site == TelraRix.TrackerData.DecodeString5(30271973)
                        || site == TelraRix.TrackerData.DecryptString4(481312165)
                        || site == TelraRix.TrackerData.DecryptString3(1354512525))
                    {
                        ResolutionLabel.Visibility = Visibility.Visible;
                        ResolutionComboBox.Visibility = Visibility.Visible;

                        if (ResolutionComboBox.SelectedIndex < 0 && roverList == null)
                        {
                            ResolutionComboBox.SelectedItem = TelraRix.Properties.Settings.Default.Resolution;
                        }
                    }
                    else
                    {
                        ResolutionLabel.Visibility = Visibility.Hidden;
                        ResolutionComboBox.Visibility = Visibility.Hidden;
                        ResolutionComboBox.SelectedItem = null;
                    }

                    HowOftenComboBox.IsEnabled = selectedRover == null && roverList == null;
                }
                else
                {
                    ResolutionLabel.Visibility = Visibility.Hidden;
                    ResolutionComboBox.Visibility = Visibility.Hidden;
                    HowOftenComboBox.IsEnabled = false;
                }

                if (HowOftenComboBox.SelectedItem == null)
                {
                    SeasonEpisodeGroup.Visibility = Visibility.Hidden;
                    DailyScheduleGroup.Visibility = Visibility.Hidden;
                    DailyFormatsGrid.Visibility = Visibility.Hidden;
                    WeeklyFormatsGrid.Visibility = Visibility.Hidden;
                    OnceFormatsGrid.Visibility = Visibility.Hidden;
                    DontStopCheckBox.IsEnabled = false;
                    ActionComboBox.IsEnabled = false;
                    DateFromPanel.Visibility = Visibility.Visible;
                }
                else
                {
                    TelraRix.HowOftens howOften = (TelraRix.HowOftens)HowOftenComboBox.SelectedItem;
                    if (howOften == TelraRix.HowOftens.Once)
                    {
                        SeasonEpisodeGroup.Visibility = Visibility.Hidden;
                        DailyScheduleGroup.Visibility = Visibility.Hidden;
                        DailyFormatsGrid.Visibility = Visibility.Hidden;
                        WeeklyFormatsGrid.Visibility = Visibility.Hidden;
                        OnceFormatsGrid.Visibility = Visibility.Visible;
                        DontStopCheckBox.IsEnabled = true;
                        DateFromPanel.Visibility = Visibility.Visible;
                    }
                    else if (howOften == TelraRix.HowOftens.Weekly)
                    {
                        if (selectedRover == null && roverList == null)
                        {
                            SeasonEpisodeGroup.Visibility = Visibility.Visible;
                            SeasonEpisodeGroup.IsEnabled = true;
                        }
                        else
                        {
                            SeasonEpisodeGroup.Visibility = Visibility.Hidden;
                        }

                        DailyScheduleGroup.Visibility = Visibility.Hidden;
                        DailyFormatsGrid.Visibility = Visibility.Hidden;
                        WeeklyFormatsGrid.Visibility = Visibility.Visible;
                        OnceFormatsGrid.Visibility = Visibility.Hidden;
                        DontStopCheckBox.IsEnabled = false;
                        DontStopCheckBox.IsChecked = false;
                        DateFromPanel.Visibility = Visibility.Visible;
                    }
                    else if (howOften == TelraRix.HowOftens.Daily)
                    {
                        SeasonEpisodeGroup.Visibility = Visibility.Hidden;

                        if (selectedRover == null && roverList == null)
                        {
                            DailyScheduleGroup.Visibility = Visibility.Visible;
                            DailyScheduleGroup.IsEnabled = true;
                        }
                        else
                        {
                            DailyScheduleGroup.Visibility = Visibility.Hidden;
                        }

                        DailyFormatsGrid.Visibility = Visibility.Visible;
                        WeeklyFormatsGrid.Visibility = Visibility.Hidden;
                        OnceFormatsGrid.Visibility = Visibility.Hidden;
                        DontStopCheckBox.IsEnabled = false;
                        DontStopCheckBox.IsChecked = false;
                        DateFromPanel.Visibility = Visibility.Hidden;
                    }
                }

                if (ActionComboBox.SelectedItem == null)
                {
                    AutoActionLimitCheckBox.IsEnabled = false;
                    ManualActionLimitTextBox.IsEnabled = false;
                    ManualActionLimitLabel.Foreground = new SolidColorBrush((Color)Resources[TelraRix.TrackerData.DecodeString5(30271972)]);
                    ManualActionLimitHintTextBlock.Foreground = new SolidColorBrush((Color)Resources[TelraRix.TrackerData.DecryptString2(1140769392)]);
                    DownloadAllCheckBox.IsEnabled = false;
                }
                else if ((TelraRix.Actions)ActionComboBox.SelectedItem == TelraRix.Actions.None)
                {
                    AutoActionLimitCheckBox.IsEnabled = false;
                    AutoActionLimitCheckBox.IsChecked = false;
                    ManualActionLimitTextBox.IsEnabled = false;
                    ManualActionLimitLabel.Foreground = new SolidColorBrush((Color)Resources[TelraRix.TrackerData.DecodeString(1703544282)]);
                    ManualActionLimitHintTextBlock.Foreground = new SolidColorBrush((Color)Resources[TelraRix.TrackerData.DecodeString3(361327606)]);
                    ManualActionLimitTextBox.Text = null;
                    DownloadAllCheckBox.IsEnabled = false;
                    DownloadAllCheckBox.IsChecked = false;
                }
                else if (HowOftenComboBox.SelectedItem == null)
                {
                    AutoActionLimitCheckBox.IsEnabled = false;
                    ManualActionLimitTextBox.IsEnabled = false;
                    ManualActionLimitLabel.Foreground = new SolidColorBrush((Color)Resources[TelraRix.TrackerData.DecodeString3(361327606)]);
                    ManualActionLimitHintTextBlock.Foreground = new SolidColorBrush((Color)Resources[TelraRix.TrackerData.DecryptString4(481312162)]);
                    DownloadAllCheckBox.IsEnabled = false;
                }
                else
                {
                    if ((TelraRix.HowOftens)HowOftenComboBox.SelectedItem == TelraRix.HowOftens.Once)
                    {
                        AutoActionLimitCheckBox.IsEnabled = false;
                        AutoActionLimitCheckBox.IsChecked = false;
                        ManualActionLimitTextBox.IsEnabled = true;
                        ManualActionLimitLabel.Foreground = Brushes.Black;
                        ManualActionLimitHintTextBlock.Foreground = Brushes.Black;

                        if (string.IsNullOrEmpty(ManualActionLimitTextBox.Text))
                        {
                            ManualActionLimitTextBox.Text = TelraRix.Properties.Settings.Default.AutoActionManualPointLimit.ToString();
                        }
                    }
                    else
                    {
                        AutoActionLimitCheckBox.IsEnabled = true;

                        if (!AutoActionLimitCheckBox.IsChecked.HasValue)
                        {
                            AutoActionLimitCheckBox.IsChecked = TelraRix.Properties.Settings.Default.AutoGenerateAutoActionPointLimit;
                        }

                        if (AutoActionLimitCheckBox.IsChecked == true)
                        {
                            ManualActionLimitTextBox.IsEnabled = false;
                            ManualActionLimitLabel.Foreground = new SolidColorBrush((Color)Resources[TelraRix.TrackerData.DecodeString2(306486532)]);
                            ManualActionLimitHintTextBlock.Foreground = new SolidColorBrush((Color)Resources[TelraRix.TrackerData.DecodeString4(1906302422)]);
                            ManualActionLimitTextBox.Text = null;
                        }
                        else
                        {
                            ManualActionLimitTextBox.IsEnabled = true;
                            ManualActionLimitLabel.Foreground = Brushes.Black;
                            ManualActionLimitHintTextBlock.Foreground = Brushes.Black;

                            if (string.IsNullOrEmpty(ManualActionLimitTextBox.Text))
                            {
                                ManualActionLimitTextBox.Text = TelraRix.Properties.Settings.Default.AutoActionManualPointLimit.ToString();
                            }
                        }
                    }

                    if ((TelraRix.Actions)ActionComboBox.SelectedItem != TelraRix.Actions.None)
                    {
                        DownloadAllCheckBox.IsEnabled = true;
                    }
                    else
                    {
                        DownloadAllCheckBox.IsChecked = false;
                        DownloadAllCheckBox.IsEnabled = false;
                    }
                }

                if (selectedRover != null && selectedRover.RoverSearches != null && selectedRover.RoverSearches.Count > 0)
                {
                    TelraRix.HowOftens savedHowOften = (TelraRix.HowOftens)HowOftenComboBox.SelectedItem;
                    if (savedHowOften == TelraRix.HowOftens.Once)
                    {
                        SeasonEpisodeGroup.Visibility = Visibility.Hidden;
                        DailyScheduleGroup.Visibility = Visibility.Hidden;
                    }
                    else if (savedHowOften == TelraRix.HowOftens.Weekly)
                    {
                        DailyScheduleGroup.Visibility = Visibility.Hidden;
                        SeasonEpisodeGroup.Visibility = Visibility.Visible;
                        SeasonEpisodeGroup.IsEnabled = false;
                    }
                    else if (savedHowOften == TelraRix.HowOftens.Daily)
                    {
                        SeasonEpisodeGroup.Visibility = Visibility.Hidden;
                        DailyScheduleGroup.Visibility = Visibility.Visible;
                        DailyScheduleGroup.IsEnabled = true;
                        EpisodeDatePicker.IsEnabled = false;
                    }
                }
            }
            catch (Exception d)
            {
                AppActions.DispatchEvent(new TelraRix.Event(3002, TelraRix.TrackerData.DecodeString6(2142989833), TelraRix.EventLevels.Debug, TelraRix.TrackerData.DecodeString2(306486693), null, null, d, null, null, null, TelraRix.TrackerData.DecryptString3(1354512524)), true, false, true);
            }

            contentLoaded = true;
        }


        [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (contentLoaded2)
            {
                return;
            }
            contentLoaded2 = true;
            System.Uri resourceLocater = new System.Uri(TelraRix.TrackerData.DecryptString(747579899), System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate CreateEventDelegate(System.Type delegateType, string handler)
        {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }
        #endregion "Methods"
    }
}
