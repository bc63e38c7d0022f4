/*
 * Checks the search filter form before it is accepted, and handles the close button and the change
 * events that refresh control state. ValidateSettings checks the query, the schedule fields for
 * the chosen frequency, the site and format check boxes, and the manual action limit. It gathers
 * every failure into one text and shows it in a single warning. Only after all checks pass does it
 * run the purchase check for automatic actions. It returns true only when both stages let the
 * settings through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TelraRix;
using TelraRix.Extension;

namespace Views
{
  public partial class SearchFilterWindow : MainWindow5
  {
    private void OnCloseClicked(object sender, RoutedEventArgs e)
    {
      this.Close();
    }
    private bool ValidateSettings()
    {
      string errorText = null;
      bool queryMissing = false;
      // The trimmed text is written back to the box, so later reads and the user both see it
      // without surrounding spaces.
      this.QueryTextBox.Text = this.QueryTextBox.Text.Trim();
      // With a selected rover the whole text must be non-empty. With neither a rover nor a rover
      // list it is read as a comma list. With only a rover list set, the query is not checked.
      if (this.selectedRover != null)
      {
        if (string.IsNullOrEmpty(this.QueryTextBox.Text))
        {
          queryMissing = true;
        }
      }
      else if (this.roverList == null)
      {
        // For example " , ,abc" leaves one entry and passes, while ", ," leaves none and counts as
        // a missing query.
        List<string> queries = this.QueryTextBox.Text.Split(',').ToList();
        for (int i = 0; i < queries.Count; i++)
        {
          if (string.IsNullOrEmpty(queries[i].Trim()))
          {
            queries.RemoveAt(i);
            // Stepping back keeps the index on the item that moved into the removed slot, so
            // consecutive blanks are all removed.
            i--;
          }
        }
        if (queries.Count < 1)
        {
          queryMissing = true;
        }
      }
      if (queryMissing)
      {
        // Adding to a null string yields just the new text. Each check uses one message for the
        // first error and another when appending to earlier ones.
        errorText += errorText == null ? TrackerData.DecryptString(747579903) : TrackerData.DecryptString3(1354512527);
      }
      if (this.HowOftenComboBox.SelectedItem != null)
      {
        HowOftens howOften = (HowOftens)this.HowOftenComboBox.SelectedItem;
        if (howOften == HowOftens.Weekly)
        {
          if (this.selectedRover == null && this.roverList == null)
          {
            // Season is not required when the exclusive format option is set.
            if (!this.exclusiveFormatChecked)
            {
              if (string.IsNullOrEmpty(this.SeasonTextBox.Text))
              {
                errorText += errorText == null ? TrackerData.DecodeString3(361327604) : TrackerData.DecodeString(1703544279);
              }
              else if (this.SeasonTextBox.Text.SafeToInt32(int.MinValue) < 1)
              {
                errorText += errorText == null ? TrackerData.DecodeString6(2142989839) : TrackerData.DecodeString4(1906302425);
              }
            }
            if (string.IsNullOrEmpty(this.EpisodeTextBox.Text))
            {
              errorText += errorText == null ? TrackerData.DecodeString6(2142989838) : TrackerData.DecodeString4(1906302424);
            }
            else if (this.EpisodeTextBox.Text.SafeToInt32(int.MinValue) < 1)
            {
              errorText += errorText == null ? TrackerData.DecryptString(747579896) : TrackerData.DecryptString3(1354512526);
            }
          }
        }
        else if (howOften == HowOftens.Daily && this.selectedRover == null)
        {
          // A picker holding default(DateTime) is treated the same as no date.
          if (!this.EpisodeDatePicker.SelectedDate.HasValue || this.EpisodeDatePicker.SelectedDate.Value == default(DateTime))
          {
            errorText += errorText == null ? TrackerData.DecodeString(1703544276) : TrackerData.DecryptString2(1140769398);
          }
          // Comparing with true treats unchecked and indeterminate days alike, so at least one day
          // must be explicitly checked.
          if (this.SundayCheckBox.IsChecked != true
            && this.MondayCheckBox.IsChecked != true
            && this.TuesdayCheckBox.IsChecked != true
            && this.WednesdayCheckBox.IsChecked != true
            && this.ThursdayCheckBox.IsChecked != true
            && this.FridayCheckBox.IsChecked != true
            && this.SaturdayCheckBox.IsChecked != true)
          {
            errorText += errorText == null ? TrackerData.DecryptString2(1140769399) : TrackerData.DecodeString5(30271977);
          }
        }
      }
      bool anyFilterChecked = false;
      bool allFiltersUndecided = true;
      // An error is raised only when no box is checked and at least one is explicitly unchecked.
      // With three indeterminate boxes there is no error, but one unchecked and two indeterminate
      // is an error.
      foreach (CheckBox filterBox in this.SitePanel.Children)
      {
        if (filterBox.IsChecked == true)
        {
          anyFilterChecked = true;
          allFiltersUndecided = false;
        }
        else if (filterBox.IsChecked == false)
        {
          allFiltersUndecided = false;
        }
      }
      if (!anyFilterChecked && !allFiltersUndecided)
      {
        errorText += errorText == null ? TrackerData.DecodeString5(30271976) : TrackerData.DecryptString(747579897);
      }
      if (this.HowOftenComboBox.SelectedItem != null)
      {
        bool anyOptionChecked = false;
        bool allOptionsUndecided = true;
        StackPanel optionPanel = null;
        HowOftens howOften = (HowOftens)this.HowOftenComboBox.SelectedItem;
        if (howOften == HowOftens.Once)
        {
          optionPanel = this.OnceFormatsPanel;
        }
        else if (howOften == HowOftens.Daily)
        {
          optionPanel = this.DailyFormatsPanel;
        }
        else if (howOften == HowOftens.Weekly)
        {
          optionPanel = this.WeeklyFormatsPanel;
        }
        // The same rule is applied to the format boxes of the panel that matches the chosen
        // frequency.
        foreach (CheckBox optionBox in optionPanel.Children)
        {
          if (optionBox.IsChecked == true)
          {
            anyOptionChecked = true;
            allOptionsUndecided = false;
          }
          else if (optionBox.IsChecked == false)
          {
            allOptionsUndecided = false;
          }
        }
        if (!anyOptionChecked && !allOptionsUndecided)
        {
          errorText += errorText == null ? TrackerData.DecodeString4(1906302423) : TrackerData.DecodeString2(306486530);
        }
      }
      // The limit is checked only when an action is chosen and automatic limiting is explicitly
      // off. An indeterminate box skips the check.
      if (this.ActionComboBox.SelectedItem != null
        && (Actions)this.ActionComboBox.SelectedItem != Actions.None
        && this.AutoActionLimitCheckBox.IsChecked == false)
      {
        if (string.IsNullOrEmpty(this.ManualActionLimitTextBox.Text))
        {
          errorText += errorText == null ? TrackerData.DecryptString2(1140769396) : TrackerData.DecodeString5(30271979);
        }
        else if (this.ManualActionLimitTextBox.Text.SafeToInt32(int.MinValue) < TelraRix.Properties.Settings.Default.MinManualActionLimit)
        {
          int limit = TelraRix.Properties.Settings.Default.MinManualActionLimit;
          // The message includes the configured minimum value.
          errorText += errorText == null
            ? TrackerData.DecryptString(747579898) + limit.ToString() + TrackerData.DecryptString2(1140769394)
            : TrackerData.DecryptString2(1140769397) + limit.ToString() + TrackerData.DecodeString3(361327607);
        }
      }
      if (errorText != null)
      {
        // Every collected failure is shown in one warning, and nothing after this point runs.
        MessageWindow.Show(this, errorText, TrackerData.DecodeString5(30271978), MessageBoxImage.Warning, null, null, null, null, null, false);
        return false;
      }
      if (this.ActionComboBox.SelectedItem != null
        && (Actions)this.ActionComboBox.SelectedItem != Actions.None
        && AppActions.TryHandlePurchase(PurchaseReason.Automation, this))
      {
        this.ActionComboBox.SelectedItem = Actions.None;
        return false;
      }
      return true;
    }
    private void OnComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Any frequency or action change re-evaluates which controls are enabled.
      UpdateControlState();
    }
    private void OnCheckBoxCheckedChanged(object sender, RoutedEventArgs e)
    {
      UpdateControlState();
    }
  }
}
