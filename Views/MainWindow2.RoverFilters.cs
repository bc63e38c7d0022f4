/*
 * Filters the rover views of a WPF window from several inputs: the rover list, the action,
 * category, status and timing lists, the search box and the match-all toggle. Their handlers
 * adjust the list selections and then call ApplyFilters. ApplyFilters installs FilterRover as the
 * predicate of two collection views and queues SelectFirstRover on the dispatcher. The isDirty
 * field acts as a guard: while it is set, changing a SelectedIndex does not start another round of
 * filtering through these handlers.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Threading;
using Ookii.Dialogs.Wpf;
using TelraRix;
using TelraRix.Extension;
using TelraRix.Properties;
using Color = System.Windows.Media.Color;
using Control = System.Windows.Controls.Control;
using DataFormats = System.Windows.DataFormats;
using DataObject = System.Windows.DataObject;
using DragDropEffects = System.Windows.DragDropEffects;
using Keyboard = System.Windows.Input.Keyboard;
using MessageBox = System.Windows.MessageBox;
using Orientation = System.Windows.Controls.Orientation;
using Path = System.IO.Path;
using Point = System.Windows.Point;
using Rectangle = System.Windows.Shapes.Rectangle;
using Size = System.Windows.Size;
using Uri = System.Uri;

namespace Views
{
public partial class MainWindow2 : MainWindow5, IComponentConnector
{
  private void UpdateListSelections(object sender)
  {
    // isDirty is raised before any list is cleared, so the SelectionChanged events those changes
    // fire return early.
    this.isDirty = true;
    // Unless the setting allows multi-select without modifiers, a click with neither Ctrl nor
    // Shift held clears every list except the sender, so only the clicked list keeps a selection.
    if (!Settings.Default.MultiSelectFiltersWOModifiers && !Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl) && !Keyboard.IsKeyDown(Key.LeftShift) && !Keyboard.IsKeyDown(Key.RightShift))
    {
      if ((object) this.RoverListBox != sender)
        this.RoverListBox.SelectedIndex = -1;
      if ((object) ActionList != sender)
        ActionList.SelectedIndex = -1;
      if ((object) CategoryFilterListBox != sender)
        CategoryFilterListBox.SelectedIndex = -1;
      if ((object) StatusListBox != sender)
        StatusListBox.SelectedIndex = -1;
      if ((object) TimingListBox != sender)
        TimingListBox.SelectedIndex = -1;
    }
    // Any selection in a secondary list deselects the rover list, leaving its SelectedIndex at -1.
    if (ActionList.SelectedItems.Count > 0 || CategoryFilterListBox.SelectedItems.Count > 0 || StatusListBox.SelectedItems.Count > 0 || TimingListBox.SelectedItems.Count > 0)
      ((Selector) this.RoverListBox).SelectedIndex = -1;
    this.isDirty = false;
  }

  /// <summary>
  /// The search text and the secondary lists are cleared under the guard. The guard is dropped
  /// before the rover list is set to index 0, so that last change raises the handlers normally.
  /// </summary>
  public void ResetFilterLists()
  {
    this.isDirty = true;
    this.FilterTextBox.Clear();
    ActionList.SelectedIndex = -1;
    CategoryFilterListBox.SelectedIndex = -1;
    StatusListBox.SelectedIndex = -1;
    ((Selector) TimingListBox).SelectedIndex = -1;
    this.isDirty = false;
    ((Selector) this.RoverListBox).SelectedIndex = 0;
  }

  private void OnListSelectionChanged(object sender, SelectionChangedEventArgs e)
  {
    // Events are ignored during guarded updates, and also whenever the app is not in auto-start
    // mode.
    if (this.isDirty)
      return;
    if (!((TelraRixApp) Application.Current).IsAutoStart)
      return;
    if (Settings.Default.MultiSelectFiltersWOModifiers)
    {
      // With multi-select enabled, the other lists are reset but the rover selection is saved and
      // restored under the guard, so it survives the reset.
      int roverIndex = this.RoverListBox.SelectedIndex;
      this.ResetFilterLists();
      this.isDirty = true;
      this.RoverListBox.SelectedIndex = roverIndex;
      this.isDirty = false;
    }
    this.UpdateListSelections(sender);
    this.ApplyFilters();
  }

  private void OnFilterListChanged(object sender, SelectionChangedEventArgs e)
  {
    if (this.isDirty)
      return;
    this.UpdateListSelections(sender);
    this.ApplyFilters();
  }

  private void OnMatchAllChanged(object sender, RoutedEventArgs e)
  {
    // Selection modes are updated before refiltering, so the lists match the new mode. The choice
    // is then saved to settings.
    this.UpdateSelectionModes();
    this.ApplyFilters();
    bool? isChecked = ((ToggleButton) this.MatchAllRadio).IsChecked;
    if (isChecked == true)
      Settings.Default.MatchAllFilters = true;
    else
      Settings.Default.MatchAllFilters = false;
    AppActions.SaveSettings();
  }

  private void OnSearchTextChanged(object sender, TextChangedEventArgs e)
  {
    // The search work is queued on the dispatcher to StateCompletion.CompleteState, carrying the
    // sender and this window. It runs after the current text-change event returns.
    StateCompletion state = new StateCompletion();
    state.State = sender;
    state.Owner = this;
    if (this.isDirty)
      return;
    if (Application.Current == null)
      return;
    Application.Current.Dispatcher.BeginInvoke((Delegate) new Action(state.CompleteState), new object[0]);
  }

  private void OnClearFilterTextClick(object sender, RoutedEventArgs e) => this.FilterTextBox.Clear();

  public void ApplyFilters()
  {
    try
    {
      this.RefreshRoverFilters();
    }
    catch (Exception ex)
    {
      // Any exception from refreshing is reported as a debug-level Database event instead of
      // propagating out of the UI handler.
      AppActions.DispatchEvent(new TelraRix.Event(2056 /*0x0808*/, "Database", EventLevels.Debug, "Error retreiving downloaded data.", (string) null, (string) null, ex, null, null, null, null), true, false, true);
    }
  }

  private void RefreshRoverFilters()
  {
    if (((TelraRixApp) Application.Current).model.Rovers == null || ((TelraRixApp) Application.Current).model.Rovers.Count <= 0)
    {
      // With no rovers loaded, the current selection is cleared through SelectRover(null).
      this.SelectRover((TelraRix.RoverData) null);
    }
    else
    {
      // Assigning Filter makes each view re-evaluate its items right away, and isSearching stays
      // set for that time. SelectFirstRover is queued so that it runs after both views have
      // refreshed.
      this.isSearching = true;
      ((CollectionView) this.RoversDataGrid.Items).Filter = new Predicate<object>(this.FilterRover);
      ((CollectionView) this.RoverListBox2.Items).Filter = new Predicate<object>(this.FilterRover);
      this.isSearching = false;
      if (Application.Current != null)
        Application.Current.Dispatcher.BeginInvoke((Delegate) new Action(this.SelectFirstRover), new object[0]);
    }
  }

  private bool FilterRover(object item)
  {
    TelraRix.RoverData d = (TelraRix.RoverData) item;
    // An empty search box skips this test. Otherwise the rover's Search text and the box text both
    // pass through GetParentDirectory before ContainsText compares them.
    if (!string.IsNullOrEmpty(this.FilterTextBox.Text) && !MainWindow5.ContainsText(SubscriptionDialog.GetParentDirectory(d.Search, 247, 224), SubscriptionDialog.GetParentDirectory(this.FilterTextBox.Text, 35, 52), true, 87, 108))
      return false;
    if (((ToggleButton) this.MatchAllRadio).IsChecked == true)
    {
      // In match-all mode, secondary matching applies when any list has a selection or the rover
      // list is off index 0. When all lists are cleared and the rover list is at 0, every item
      // passes.
      if (this.RoverListBox.SelectedIndex != 0 || ActionList.SelectedIndex != -1 || CategoryFilterListBox.SelectedIndex != -1 || ((Selector) StatusListBox).SelectedIndex != -1 || ((Selector) TimingListBox).SelectedIndex != -1)
        return this.MatchesSecondaryFilters(d);
      return true;
    }
    // In any-match mode only the rover list decides, and index 0 lets every rover through.
    if (((Selector) this.RoverListBox).SelectedIndex != 0)
      return this.MatchesFilters(d);
    return true;
  }

  private bool MatchesSecondaryFilters(TelraRix.RoverData rover)
  {
    // A list is checked only when it is visible and has a selection, and only its single
    // SelectedValue or SelectedItem is compared. A rover must match every list that is checked.
    if (StatusListBox.Visibility == Visibility.Visible && StatusListBox.SelectedItems.Count > 0)
    {
      if ((StatusListBox.SelectedValue as FilterItem).Text != rover.Status.ToString())
        return false;
    }
    if (ActionList.Visibility == Visibility.Visible && ActionList.SelectedItems.Count > 0)
    {
      if ((ActionList.SelectedValue as FilterItem).Text != rover.Action.ToString())
        return false;
    }
    if (TimingListBox.Visibility == Visibility.Visible && TimingListBox.SelectedItems.Count > 0)
    {
      // The "*" is removed through SafeReplace before comparing, so an item text of "A*" is
      // compared as "A".
      if ((TimingListBox.SelectedValue as FilterItem).Text.SafeReplace("*", "", true) != ((object) rover.Timing).ToString())
        return false;
    }
    if (((UIElement) CategoryFilterListBox).Visibility == Visibility.Visible && CategoryFilterListBox.SelectedItems.Count > 0)
    {
      if ((((Selector) CategoryFilterListBox).SelectedItem as FilterItem).Text.SafeReplace("*", "", true) != rover.Category.ToString())
        return false;
    }
    return true;
  }
}
}
