/*
 * Dialog that prunes or resets torrents across every rover search and then saves the result. On
 * Loaded it binds three static option lists to the combo boxes and selects the first entry of
 * each. ApplyFilterClick reads those selections and the points text box, edits a deep copy of the
 * model's rovers, and passes the copy to the main window's SaveRoversAs with a callback that
 * closes this window on the dispatcher thread. The option lists are static, so every instance of
 * the window shares the same collections.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using TelraRix;
using TelraRix.Extension;

namespace Views
{
    /// <summary>
    /// Interaction logic for FilterWindow.xaml
    /// </summary>
    public partial class FilterWindow : SizeRestoringWindow
    {
        /// <summary>
        /// Entries for the condition box; the selected entry is matched against decoded strings in
        /// ApplyFilterClick, so changing an entry changes which branch it triggers.
        /// </summary>
        private static ObservableCollection<string> ConditionItems = new ObservableCollection<string>
        {
            TrackerData.DecodeString5(30271747),
            TrackerData.DecodeString3(361327561),
            TrackerData.DecodeString4(1906302248)
        };

        private static ObservableCollection<string> ControlFinderItems = new ObservableCollection<string>() { TrackerData.DecodeString2(306486565), TrackerData.DecryptString3(1354512542), TrackerData.DecryptString2(1140769434) };
        private static ObservableCollection<string> FieldItems = new ObservableCollection<string>() { TrackerData.DecodeString5(30271746), TrackerData.DecodeString3(361327561) };
        /// <summary>
        /// The base call sizes the window's height to its content.
        /// </summary>
        public FilterWindow() : base(SizeToContent.Height, false, false)
        {
            AppActions.LogUiEvent(TrackerData.DecodeString2(306486564), null);
            InitializeComponent();
            IntValueConverter.SetWindowIcon(this, AppActions.LoadDefaultImage(), 991, 1003);
            // Item sources and default selections are set only once the window has loaded, in
            // OnLoaded.
            this.Loaded += OnLoaded;
        }
        /// <summary>
        /// Load the window
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            AppActions.LogUiEvent(TrackerData.DecryptString2(1140769437), null);
            EventLogWindow.SetItemsSource(ConditionComboBox, FilterWindow.ConditionItems, 746, 765);
            EventLogWindow.SetItemsSource(ControlFinder, FilterWindow.ControlFinderItems, 89, 78);
            EventLogWindow.SetItemsSource(FieldComboBox, FilterWindow.FieldItems, 195, 212);
            // Index 0 is selected in each box so every box starts with a selection, even if the
            // user never touches it.
            PortableSettingsProvider.SetSelectedIndex(ConditionComboBox, 0, 417, 429);
            ControlFinder.SelectedIndex = 0;
            FieldComboBox.SelectedIndex = 0;
        }
       
        /// <summary>
        /// Remove torrents by what user has selected from filter
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void ApplyFilterClick(object sender, RoutedEventArgs e)
        {
            // Works on a deep copy of the model's rovers, so the live list is never edited in
            // place; only the copy passed to SaveRoversAs carries the changes.
            List<RoverData> rovers = new List<RoverData>(((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(1002, 1012)).model.Rovers).DeepCopy();
            foreach (RoverData roverData in rovers)
            {
                foreach (RoverSearch rRoverSearch in roverData.RoverSearches)
                {
                    // An index loop is used because torrents are removed while iterating; after
                    // each Remove, i is decremented so the element that shifts into slot i is
                    // checked next. Example: removing at i = 2 in a list of 5 sets i to 1, the
                    // loop raises it back to 2, and the former index 3 is examined.
                    for (int i = 0; i < rRoverSearch.Torrents.Count; i++)
                    {
                        // The points text and the field selection are read again for every
                        // torrent; a torrent is removed only when both hold, and continue skips
                        // the state checks for the removed slot.
                        if (rRoverSearch.Torrents[i].Points < RoverPanel.ConvertToInt32(PortableSettingsProvider.GetText(PointsTextBox, 986, 964), 461, 467)
                            && FilterItem.AreStringsEqual((string)RoverData.GetSelectedItem(FieldComboBox, 754, 650), TrackerData.DecodeString6(2142990066), 584, 517))
                        {
                            rRoverSearch.Torrents.Remove(rRoverSearch.Torrents[i]);
                            i--;
                            continue;
                        }
                        // Banned torrents are removed or returned to Normal depending on the
                        // condition selection; any other selection leaves them as they are.
                        if (rRoverSearch.Torrents[i].State == TorrentStates.Banned)
                        {
                            if (FilterItem.AreStringsEqual((string)RoverData.GetSelectedItem(ConditionComboBox, 179, 203), TrackerData.DecodeString5(30271745), 305, 380))
                            {
                                rRoverSearch.Torrents.Remove(rRoverSearch.Torrents[i]);
                                i--;
                            }
                            else if (FilterItem.AreStringsEqual((string)RoverData.GetSelectedItem(ConditionComboBox, 174, 214), TrackerData.DecodeString3(361327574), 68, 9))
                            {
                                rRoverSearch.Torrents[i].State = TorrentStates.Normal;
                            }
                        }
                        else if (rRoverSearch.Torrents[i].State == TorrentStates.Finished)
                        {
                            // Finished torrents are reset to Normal or kept Finished depending on
                            // the finder selection; a third entry leaves them untouched.
                            if (FilterItem.AreStringsEqual((string)RoverData.GetSelectedItem(ControlFinder, 631, 527), TrackerData.DecodeString4(1906302249), 79, 2))
                            {
                                rRoverSearch.Torrents[i].State = TorrentStates.Normal;
                            }
                            else if (FilterItem.AreStringsEqual((string)RoverData.GetSelectedItem(ControlFinder, 123, 3), TrackerData.DecodeString5(30271744), 157, 208))
                            {
                                rRoverSearch.Torrents[i].State = TorrentStates.Finished;
                            }
                        }
                    }
                }
            }

            // Declared first and assigned on the next line so the lambda can refer to itself when
            // it unsubscribes from SaveCompleted.
            Action closeHandler = null;
            closeHandler = () =>
            {
                // The callback returns early if there is no current application; otherwise
                // BeginInvoke queues the close on the application's dispatcher without waiting for
                // it to run.
                if (DoubleToStringConverter.GetCurrentApplication(991, 961) == null) return;
                IntToStringConverter2.GetDispatcher(DoubleToStringConverter.GetCurrentApplication(746, 756), 89, 78).BeginInvoke(new Action(() =>
                {
                    if (DoubleToStringConverter.GetCurrentApplication(195, 221) == null) return;
                    if (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(417, 447), 1002, 984) == null) return;
                    // The handler is removed only when SaveCompleted has subscribers.
                    if (((MainWindow2)SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(986, 964), 782, 828)).SaveCompleted != null)
                    {
                        ((MainWindow2)System.Windows.Application.Current.MainWindow).SaveCompleted -= closeHandler;
                    }
                    Close();
                }), new object[0]);
            };

            ((MainWindow2)System.Windows.Application.Current.MainWindow).SaveRoversAs(true, TrackerData.DecodeString6(2142990077), rovers, null, false, closeHandler);
        }
        /// <summary>
        /// Close the window
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void CloseClick(object sender, RoutedEventArgs e)
        {
            // Closes without saving, so the model's rovers stay unchanged.
            MainWindow5.CloseWindow(this, 493, 411);
        }
    }
}
