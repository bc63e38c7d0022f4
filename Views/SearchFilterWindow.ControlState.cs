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

        private void UpdateFilterState()
        {
            if (!contentLoaded)
                return;
            contentLoaded = false;

            try
            {
                if (SiteComboBox.SelectedItem != null)
                {
                    string site = SiteComboBox.SelectedItem.ToString();
                    if (site == TelraRix.TrackerData.DecodeString4(1906302247)
                        || site == TelraRix.TrackerData.DecodeString5(30271973)
                        || site == TelraRix.TrackerData.DecryptString4(481312165)
                        || site == TelraRix.TrackerData.DecryptString3(1354512525))
                    {
                        SiteLabel.Visibility = Visibility.Visible;
                        SortComboBox.Visibility = Visibility.Visible;

                        if (SortComboBox.SelectedIndex < 0 && roverList == null)
                        {
                            SortComboBox.SelectedItem = TelraRix.Properties.Settings.Default.Resolution;
                        }
                    }
                    else
                    {
                        SiteLabel.Visibility = Visibility.Hidden;
                        SortComboBox.Visibility = Visibility.Hidden;
                        SortComboBox.SelectedItem = null;
                    }

                    OrderComboBox.IsEnabled = selectedRover == null && roverList == null;
                }
                else
                {
                    SiteLabel.Visibility = Visibility.Hidden;
                    SortComboBox.Visibility = Visibility.Hidden;
                    OrderComboBox.IsEnabled = false;
                }

                if (OrderComboBox.SelectedItem == null)
                {
                    dateGroup.Visibility = Visibility.Hidden;
                    DateToGroup.Visibility = Visibility.Hidden;
                    ResultsGrid.Visibility = Visibility.Hidden;
                    FooterGrid.Visibility = Visibility.Hidden;
                    FilterGrid.Visibility = Visibility.Hidden;
                    TrustedOnlyCheckBox.IsEnabled = false;
                    LanguageComboBox.IsEnabled = false;
                    DateFromPanel.Visibility = Visibility.Visible;
                }
                else
                {
                    TelraRix.HowOftens howOften = (TelraRix.HowOftens)OrderComboBox.SelectedItem;
                    if (howOften == TelraRix.HowOftens.Once)
                    {
                        dateGroup.Visibility = Visibility.Hidden;
                        DateToGroup.Visibility = Visibility.Hidden;
                        ResultsGrid.Visibility = Visibility.Hidden;
                        FooterGrid.Visibility = Visibility.Hidden;
                        FilterGrid.Visibility = Visibility.Visible;
                        TrustedOnlyCheckBox.IsEnabled = true;
                        DateFromPanel.Visibility = Visibility.Visible;
                    }
                    else if (howOften == TelraRix.HowOftens.Weekly)
                    {
                        if (selectedRover == null && roverList == null)
                        {
                            dateGroup.Visibility = Visibility.Visible;
                            dateGroup.IsEnabled = true;
                        }
                        else
                        {
                            dateGroup.Visibility = Visibility.Hidden;
                        }

                        DateToGroup.Visibility = Visibility.Hidden;
                        ResultsGrid.Visibility = Visibility.Hidden;
                        FooterGrid.Visibility = Visibility.Visible;
                        FilterGrid.Visibility = Visibility.Hidden;
                        TrustedOnlyCheckBox.IsEnabled = false;
                        TrustedOnlyCheckBox.IsChecked = false;
                        DateFromPanel.Visibility = Visibility.Visible;
                    }
                    else if (howOften == TelraRix.HowOftens.Daily)
                    {
                        dateGroup.Visibility = Visibility.Hidden;

                        if (selectedRover == null && roverList == null)
                        {
                            DateToGroup.Visibility = Visibility.Visible;
                            DateToGroup.IsEnabled = true;
                        }
                        else
                        {
                            DateToGroup.Visibility = Visibility.Hidden;
                        }

                        ResultsGrid.Visibility = Visibility.Visible;
                        FooterGrid.Visibility = Visibility.Hidden;
                        FilterGrid.Visibility = Visibility.Hidden;
                        TrustedOnlyCheckBox.IsEnabled = false;
                        TrustedOnlyCheckBox.IsChecked = false;
                        DateFromPanel.Visibility = Visibility.Hidden;
                    }
                }

                if (LanguageComboBox.SelectedItem == null)
                {
                    DubbedCheckBox.IsEnabled = false;
                    NameTextBox.IsEnabled = false;
                    ResultCountLabel.Foreground = new SolidColorBrush((Color)Resources[TelraRix.TrackerData.DecodeString5(30271972)]);
                    StatusTextBlock.Foreground = new SolidColorBrush((Color)Resources[TelraRix.TrackerData.DecryptString2(1140769392)]);
                    VerifiedOnlyCheckBox.IsEnabled = false;
                }
                else if ((TelraRix.Actions)LanguageComboBox.SelectedItem == TelraRix.Actions.None)
                {
                    DubbedCheckBox.IsEnabled = false;
                    DubbedCheckBox.IsChecked = false;
                    NameTextBox.IsEnabled = false;
                    ResultCountLabel.Foreground = new SolidColorBrush((Color)Resources[TelraRix.TrackerData.DecodeString(1703544282)]);
                    StatusTextBlock.Foreground = new SolidColorBrush((Color)Resources[TelraRix.TrackerData.DecodeString3(361327606)]);
                    NameTextBox.Text = null;
                    VerifiedOnlyCheckBox.IsEnabled = false;
                    VerifiedOnlyCheckBox.IsChecked = false;
                }
                else if (OrderComboBox.SelectedItem == null)
                {
                    DubbedCheckBox.IsEnabled = false;
                    NameTextBox.IsEnabled = false;
                    ResultCountLabel.Foreground = new SolidColorBrush((Color)Resources[TelraRix.TrackerData.DecodeString3(361327606)]);
                    StatusTextBlock.Foreground = new SolidColorBrush((Color)Resources[TelraRix.TrackerData.DecryptString4(481312162)]);
                    VerifiedOnlyCheckBox.IsEnabled = false;
                }
                else
                {
                    if ((TelraRix.HowOftens)OrderComboBox.SelectedItem == TelraRix.HowOftens.Once)
                    {
                        DubbedCheckBox.IsEnabled = false;
                        DubbedCheckBox.IsChecked = false;
                        NameTextBox.IsEnabled = true;
                        ResultCountLabel.Foreground = Brushes.Black;
                        StatusTextBlock.Foreground = Brushes.Black;

                        if (string.IsNullOrEmpty(NameTextBox.Text))
                        {
                            NameTextBox.Text = TelraRix.Properties.Settings.Default.AutoActionManualPointLimit.ToString();
                        }
                    }
                    else
                    {
                        DubbedCheckBox.IsEnabled = true;

                        if (!DubbedCheckBox.IsChecked.HasValue)
                        {
                            DubbedCheckBox.IsChecked = TelraRix.Properties.Settings.Default.AutoGenerateAutoActionPointLimit;
                        }

                        if (DubbedCheckBox.IsChecked == true)
                        {
                            NameTextBox.IsEnabled = false;
                            ResultCountLabel.Foreground = new SolidColorBrush((Color)Resources[TelraRix.TrackerData.DecodeString2(306486532)]);
                            StatusTextBlock.Foreground = new SolidColorBrush((Color)Resources[TelraRix.TrackerData.DecodeString4(1906302422)]);
                            NameTextBox.Text = null;
                        }
                        else
                        {
                            NameTextBox.IsEnabled = true;
                            ResultCountLabel.Foreground = Brushes.Black;
                            StatusTextBlock.Foreground = Brushes.Black;

                            if (string.IsNullOrEmpty(NameTextBox.Text))
                            {
                                NameTextBox.Text = TelraRix.Properties.Settings.Default.AutoActionManualPointLimit.ToString();
                            }
                        }
                    }

                    if ((TelraRix.Actions)LanguageComboBox.SelectedItem != TelraRix.Actions.None)
                    {
                        VerifiedOnlyCheckBox.IsEnabled = true;
                    }
                    else
                    {
                        VerifiedOnlyCheckBox.IsChecked = false;
                        VerifiedOnlyCheckBox.IsEnabled = false;
                    }
                }

                if (selectedRover != null && selectedRover.RoverSearches != null && selectedRover.RoverSearches.Count > 0)
                {
                    TelraRix.HowOftens savedHowOften = (TelraRix.HowOftens)OrderComboBox.SelectedItem;
                    if (savedHowOften == TelraRix.HowOftens.Once)
                    {
                        dateGroup.Visibility = Visibility.Hidden;
                        DateToGroup.Visibility = Visibility.Hidden;
                    }
                    else if (savedHowOften == TelraRix.HowOftens.Weekly)
                    {
                        DateToGroup.Visibility = Visibility.Hidden;
                        dateGroup.Visibility = Visibility.Visible;
                        dateGroup.IsEnabled = false;
                    }
                    else if (savedHowOften == TelraRix.HowOftens.Daily)
                    {
                        dateGroup.Visibility = Visibility.Hidden;
                        DateToGroup.Visibility = Visibility.Visible;
                        DateToGroup.IsEnabled = true;
                        endDatePicker.IsEnabled = false;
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
