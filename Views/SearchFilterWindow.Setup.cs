/*
 * A partial WPF window class whose three constructors open it with no item, with one RoverData
 * item or with a list of items. Each constructor runs InitializeComponent before
 * InitializeControls, which needs the XAML-named controls to exist. InitializeControls fills the
 * combo boxes, builds the dynamic panels and defers further setup to PopulateControls on Loaded.
 * Text pasted into QueryTextBox is escaped by OnPasteText and spliced in by hand, replacing WPF's
 * own paste.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using System.Xml.Serialization;
using System.IO.Compression;
using System.Windows.Threading;
using TelraRix;

namespace Views
{
    /// <summary>
    /// Interaction logic for SearchFilterWindow.xaml
    /// </summary>
    public partial class SearchFilterWindow : MainWindow5
    {
        bool contentLoaded = false;
        /// <summary>
        /// Set only by the single-item constructor; the other two constructors leave it null.
        /// </summary>
        RoverData selectedRover;
        /// <summary>
        /// Set only by the list constructor; the other two constructors leave it null.
        /// </summary>
        List<RoverData> roverList;
        bool exclusiveFormatChecked = false;
        CheckBox exclusiveFormatBox;
        bool isDirty = false;
        /// <summary>
        /// Read once when the window is built; the as cast yields null if the application's main
        /// window is not a MainWindow2.
        /// </summary>
        MainWindow2 appMainWindow = Application.Current.MainWindow as MainWindow2;
        public SearchFilterWindow()
        {
            AppActions.LogUiEvent("Creating Details dialog", null);
            InitializeComponent();
            this.Icon = BitmapFrame.Create(Application.GetResourceStream(new Uri("/Resources/Rabbit-Eyes-icon.png", UriKind.Relative)).Stream);
            InitializeControls();
        }

        public SearchFilterWindow(RoverData Info)
        {
            AppActions.LogUiEvent("Opening Details dialog", null);
            InitializeComponent();
            this.selectedRover = Info;
            this.Title = "Details for: " + this.selectedRover.Search;
            this.Icon = BitmapFrame.Create(Application.GetResourceStream(new Uri("/Resources/Rabbit-Eyes-icon.png", UriKind.Relative)).Stream);
            // Tag carries the item's GUID, while the list constructor stores its ID argument there
            // instead.
            this.Tag = this.selectedRover.GUID;
            InitializeControls();
        }

        public SearchFilterWindow(List<RoverData> Info, string ID)
        {
            AppActions.LogUiEvent("Opening Details dialog", null);
            InitializeComponent();
            roverList = Info;
            this.Title = "MULTIPLE";
            this.Icon = BitmapFrame.Create(Application.GetResourceStream(new Uri("/Resources/Rabbit-Eyes-icon.png", UriKind.Relative)).Stream);
            this.Tag = ID;
            InitializeControls();
        }

        private void InitializeControls()
        {
            DataObject.AddPastingHandler(QueryTextBox, new DataObjectPastingEventHandler(OnPasteText));
            // PopulateControls runs later, when the window loads, so the fields set in the
            // constructors are already in place by then.
            this.Loaded += PopulateControls;
            RoverCategoryComboBox.ItemsSource = AppActions.CategoryLabels;
            ResolutionComboBox.ItemsSource = AppActions.SecondaryLookupKeys;
            HowOftenComboBox.ItemsSource = Enum.GetValues(typeof(TelraRix.HowOftens));
            EpisodeDatePicker.SelectedDate = DateTime.Now;
            // Every Actions value except Mark and Alert is offered, in the order Enum.GetValues
            // returns them.
            ObservableCollection<Actions> Reversed = new ObservableCollection<Actions>();
            foreach (Actions Act in Enum.GetValues(typeof(Actions)))
            {
                if (Act != Actions.Mark && Act != Actions.Alert)
                {
                    Reversed.Add(Act);
                }
            }
            ActionComboBox.ItemsSource = Reversed;
            ManualActionLimitHintTextBlock.Text = "Sets max amount of seconds allowed to perform a manual action (" + TelraRix.Properties.Settings.Default.MinManualActionLimit + " is the default in WPF)";
            BuildSiteCheckBoxes();
            RebuildFormatList(false);
            RebuildDailyFormatsPanel();
            RebuildOnceFormatsPanel();
        }

        /// <summary>
        /// Only text data is handled; for other data formats the command is left alone and the
        /// default paste goes ahead.
        /// </summary>
        void OnPasteText(object sender, DataObjectPastingEventArgs e)
        {

            if (e.DataObject.GetDataPresent(DataFormats.Text, true))
            {
                string text = (string)e.DataObject.GetData(DataFormats.Text);
                // Ampersands must be escaped first; doing it after the other replacements would
                // turn "&gt;" into "&amp;gt;".
                text = text.Replace("&", "&amp;");
                // For example, pasting a<b/c inserts a&lt;b&#47;c once the slash has also been
                // replaced below.
                text = text.Replace(">", "&gt;");
                text = text.Replace("<", "&lt;");

                while (text.Contains("<"))
                {
                    text = text.Replace("<", "&lt;");
                }
                while (text.Contains("/"))
                {
                    text = text.Replace("/", "&#47;");
                }

                // For example, with Text "hello world", selection start 6 and length 5, pasting
                // "x" gives remaining "hello ", then "hello x", with the caret at 7.
                int selectionStart = QueryTextBox.SelectionStart;
                int selectionLength = QueryTextBox.SelectionLength;

                string remaining = QueryTextBox.Text.Substring(0, selectionStart);
                remaining += QueryTextBox.Text.Substring(selectionStart + selectionLength);

                // The insert point is the start of the selection, which is where the removed text
                // began, so it always lies within the shortened text.
                string temp = remaining.Substring(0, selectionStart) + text;
                temp += remaining.Substring(selectionStart);
                QueryTextBox.Text = temp;
                QueryTextBox.CaretIndex = selectionStart + text.Length;
                // Cancelling stops the default paste, which would otherwise insert the unescaped
                // text as well.
                e.CancelCommand();
            }
        }
    }
}
