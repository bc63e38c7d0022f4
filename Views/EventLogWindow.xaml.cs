/*
 * Shows the application's shared event collection in a grid, with the visible columns, the title
 * and the source collection chosen by a per-window event level. The constructor wires the load,
 * key, closing and closed handlers and subscribes to the collection's change notifications. Each
 * change is queued onto the dispatcher and rebinds the grid through the same routine the load
 * handler uses. The clear commands mark events as not visible rather than removing them, and a
 * filter predicate, reapplied after each rebind, hides those items. Closing unsubscribes and
 * detaches the grid.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using System.Linq.Expressions;
using TelraRix;

namespace Views
{
    public partial class EventLogWindow : SizeRestoringWindow
    {
        /// <summary>
        /// Read once from settings when the window is built. The toggle command changes only this
        /// field, so a new window starts again from the saved level.
        /// </summary>
        public EventLevels StatusEventLevel = (EventLevels)TelraRix.Properties.Settings.Default.StatusEventLevel;

        public EventLogWindow()
            : base(SizeToContent.Manual, false, false)
        {
            AppActions.LogUiEvent("Logs ctor", null);


            InitializeComponent();

            // The first layout, binding and row selection wait for Loaded rather than running in
            // the constructor.
            Loaded += New_Click;
            KeyUp += ProcessKey;

            this.Closing += Logs_FormClosing;

            // The Closed handler only logs. Unsubscribing and detaching happen earlier, in the
            // Closing handler.
            this.Closed += client_UpdateProgressReceived;
            ((TelraRixApp)Application.Current).events.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(NotifyCollectionChangedEventHandler);
        }

        private void ProcessKey(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }
        /// <summary>
        /// Runs on Loaded. It adds Ctrl+Shift+F12 as a shortcut for the level toggle, binds the
        /// grid, then selects the first row so the selection-dependent command can be enabled
        /// straight away.
        /// </summary>
        void New_Click(object sender, RoutedEventArgs e)
        {
            AppActions.LogUiEvent("Logs.New_Click", null);
            (Resources["ToggleLevelCommand"] as RoutedUICommand).InputGestures.Add(new KeyGesture(Key.F12, ModifierKeys.Control | ModifierKeys.Shift));

            Logs_Loaded();
            if (ResultsGrid != null)
            {
                if (ResultsGrid.Items.Count > 0)
                {
                    ResultsGrid.SelectedIndex = 0;
                }
            }
        }

        void Logs_FormClosing(object sender, CancelEventArgs e)
        {
            Binding binding;
            if (Application.Current != null)
                if (Application.Current.MainWindow != null)
                {
                    // A fresh delegate for the same method on this instance removes the one added
                    // in the constructor, because delegate equality compares target and method.
                    AppActions.LogUiEvent("Logs_FormClosing", null);
                    (Application.Current as TelraRixApp).events.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(NotifyCollectionChangedEventHandler);

                    // Replacing the ItemsSource binding with an empty one stops the closing grid
                    // from tracking the application's collection.
                    binding = new Binding();
                    ResultsGrid.SetBinding(ItemsControl.ItemsSourceProperty, binding);
                }
        }

        void client_UpdateProgressReceived(object sender, EventArgs e)
        {
            if (Application.Current != null)
                if (Application.Current.MainWindow != null)
                    AppActions.LogUiEvent("client_UpdateProgressReceived", null);
        }

        /// <summary>
        /// Change notifications may come from any thread, so the refresh is queued with BeginInvoke
        /// to run later on the application's dispatcher.
        /// </summary>
        void NotifyCollectionChangedEventHandler(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (Application.Current != null)
                Application.Current.Dispatcher.BeginInvoke(new Action(RefreshEvents));
        }

        void RefreshEvents()
        {
            if (Application.Current == null)
                return;
            if (Application.Current.MainWindow == null)
                return;
            // An empty collection skips the rebind, so clearing the underlying list leaves the
            // current binding in place.
            if (((TelraRixApp)Application.Current).events.Count > 0)
                Logs_Loaded();
        }

        void CanExecuteSearchHistoryClear(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        /// <summary>
        /// Hides only the selected rows by clearing Visible on each one. Nothing is removed from
        /// any collection.
        /// </summary>
        void HandleSearchHistoryClearExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            foreach (Event downloadEvents in ResultsGrid.SelectedItems)
                downloadEvents.Visible = false;
            // Reapplying the filter makes the view re-evaluate every item, so the rows just hidden
            // disappear.
            Load();

            e.Handled = true;
        }

        void Handle(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        /// <summary>
        /// Hides every event in the collection that matches the current level, the same collection
        /// that Logs_Loaded binds. For example, at Log it walks VisibleEventsLog.
        /// </summary>
        void Handle(object sender, ExecutedRoutedEventArgs e)
        {
            if (StatusEventLevel == EventLevels.Debug)
            {
                foreach (Event downloadEvents in ((TelraRixApp)Application.Current).events)
                    downloadEvents.Visible = false;
            }
            else if (StatusEventLevel == EventLevels.Log)
            {
                foreach (Event downloadEvents in ((TelraRixApp)Application.Current).VisibleEventsLog)
                    downloadEvents.Visible = false;
            }
            else
            {
                foreach (Event downloadEvents in ((TelraRixApp)Application.Current).VisibleEvents)
                    downloadEvents.Visible = false;
            }

            Load();
            e.Handled = true;
        }

        /// <summary>
        /// Setting Items.Filter replaces any earlier predicate and refreshes the view. Any
        /// exception from setting it is caught here, and the grid then stays as it was.
        /// </summary>
        void Load()
        {
            try
            {
                ResultsGrid.Items.Filter = new Predicate<object>(CustomFilter);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Items are cast straight to Event. Only items whose Visible flag is true pass.
        /// </summary>
        bool CustomFilter(object item)
        {
            Event Event = (Event)item;
            return (Event.Visible == true);
        }

        /// <summary>
        /// Sets columns, title and source for the level. Debug shows every column plus the filter
        /// panel. Log hides Detail and the panel. Any other level also hides Level, leaving only
        /// Message and Time.
        /// </summary>
        void Logs_Loaded()
        {
            if (StatusEventLevel == EventLevels.Debug)
            {
                LevelColumn.Visibility = Visibility.Visible;
                MessageColumn.Visibility = Visibility.Visible;
                TimeColumn.Visibility = Visibility.Visible;
                DetailColumn.Visibility = Visibility.Visible;
                FilterPanel.Visibility = Visibility.Visible;
                this.Title = "Logs";
            }
            else if (StatusEventLevel == EventLevels.Log)
            {
                LevelColumn.Visibility = Visibility.Visible;
                MessageColumn.Visibility = Visibility.Visible;
                TimeColumn.Visibility = Visibility.Visible;
                DetailColumn.Visibility = Visibility.Collapsed;
                FilterPanel.Visibility = Visibility.Collapsed;
                this.Title = "Event Log";
            }
            else
            {
                LevelColumn.Visibility = Visibility.Collapsed;
                MessageColumn.Visibility = Visibility.Visible;
                TimeColumn.Visibility = Visibility.Visible;
                DetailColumn.Visibility = Visibility.Collapsed;
                FilterPanel.Visibility = Visibility.Collapsed;
                this.Title = "Logs";
            }
            // The path depends on the level, as in Clear: Debug binds events, Log binds
            // VisibleEventsLog, and any other level binds VisibleEvents. Rebinding replaces
            // ItemsSource, so the filter must be applied again afterwards.
            Binding b = new Binding();
            b.Source = (TelraRixApp)Application.Current;
            if (StatusEventLevel == EventLevels.Debug)
                b.Path = new PropertyPath("events");
            else if (StatusEventLevel == EventLevels.Log)
                b.Path = new PropertyPath("VisibleEventsLog");
            else
                b.Path = new PropertyPath("VisibleEvents");

            // ItemsSource is a one-way target, so this trigger has no visible effect on this
            // binding.
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            ResultsGrid.SetBinding(ItemsControl.ItemsSourceProperty, b);

            // The filter is applied again because the rebind above replaced ItemsSource.
            Load();


        }

        /// <summary>
        /// Enabled only when the grid exists and has at least one selected row. This is the
        /// condition the clear-selected command relies on.
        /// </summary>
        void New_OnQueryCheck(object sender, CanExecuteRoutedEventArgs e)
        {
            if (ResultsGrid == null || ResultsGrid.SelectedItems == null || ResultsGrid.SelectedItems.Count <= 0)
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = true;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Toggles between two views. Debug or Log goes to Information, and anything else goes to
        /// Debug. For example, a window opened at Log goes to Information, then Debug, then
        /// Information, so Log is reached only from the saved setting.
        /// </summary>
        void New_OnExecCheck(object sender, ExecutedRoutedEventArgs e)
        {
            if (StatusEventLevel == EventLevels.Debug || StatusEventLevel == EventLevels.Log)
            {
                StatusEventLevel = EventLevels.Information;
            }
            else
            {
                StatusEventLevel = EventLevels.Debug;
            }
            // Rebinding applies the new level's columns, title and collection at once.
            Logs_Loaded();
            e.Handled = true;
        }

        /// <summary>
        /// Attaches the handler to the grid's Sorting event.
        /// </summary>
        internal static void AddSortingHandler(global::Microsoft.Windows.Controls.DataGrid grid, global::Microsoft.Windows.Controls.DataGridSortingEventHandler handler, int key1, int key2)
        {
            grid.Sorting += handler;
        }

        /// <summary>
        /// Persists the given settings object by calling Save.
        /// </summary>
        internal static void SaveSettings(global::System.Configuration.ApplicationSettingsBase settings, int key1, int key2)
        {
            settings.Save();
        }

        /// <summary>
        /// Sets whether the dialog adds an extension to typed file names.
        /// </summary>
        internal static void SetDialogOption(global::Ookii.Dialogs.Wpf.VistaFileDialog dialog, bool value, int key1, int key2)
        {
            dialog.AddExtension = value;
        }

        /// <summary>
        /// Assigns ItemsSource directly. Any binding on that property is replaced.
        /// </summary>
        internal static void SetItemsSource(global::System.Windows.Controls.ItemsControl control, global::System.Collections.IEnumerable source, int key1, int key2)
        {
            control.ItemsSource = source;
        }

        /// <summary>
        /// Copies the given string into the request's Uuid.
        /// </summary>
        internal static void SetRequestUuid(global::TelraRix.Definition.GetDefinitionRequest request, string uuid, int key1, int key2)
        {
            request.Uuid = uuid;
        }

        /// <summary>
        /// Returns the zone's UTC offset at the given date. For a zone at UTC+2 on that date the
        /// result is two hours, and no subtraction takes place.
        /// </summary>
        internal static global::System.TimeSpan SubtractDates(global::System.TimeZone zone, global::System.DateTime date, int key1, int key2)
        {
            return zone.GetUtcOffset(date);
        }
    }
}
