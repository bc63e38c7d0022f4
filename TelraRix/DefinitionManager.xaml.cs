/*
 * Provides a window for browsing and changing the rows of definition types kept by a remote
 * service. The constructor asks the service for the type list and the administrator flag. Changing
 * the selected type or either filter checkbox requests that type's properties and rows, and the
 * reply rebuilds the grid columns and stores the result in _DefinitionEdit. Add and Edit build a
 * separate owned editor window whose input controls are generated from those properties and tagged
 * with EditorContext values. Submit walks those controls, validates them and sends a request, and
 * the submit and deprecate replies rebuild the grid the same way the type query does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using TelraRix.Definition;
using TelraRix.Extension;
using Views;
using Xceed.Wpf.Toolkit;

namespace TelraRix
{
    public partial class DefinitionManager : MainWindow5
    {
        /// <summary>
        /// Set from the start reply and false until it arrives, so the all-users checkbox is
        /// cleared by CbAllUsers_Checked before then.
        /// </summary>
        private bool _isAdministrator;
        /// <summary>
        /// Last definition received for the selected type, replaced by every type, submit and
        /// deprecate reply. It stays null until the first reply, and the Add command does nothing
        /// while it is null.
        /// </summary>
        private DefinitionEdit _DefinitionEdit;
        /// <summary>
        /// Backing list for TypeComboBox, bound in the constructor and filled by
        /// OnStartDefinitionManagerCallbackWCF.
        /// </summary>
        private readonly List<string> _definitionTypes = new List<string>();

        /// <summary>
        /// Only asks for the type list here; rows are loaded later, once a type is selected.
        /// </summary>
        public DefinitionManager()
        {
            InitializeComponent();
            Icon = AppActions.LoadDefaultImage();
            KeyUp += Window_KeyUp;
            // The list is still empty here, so GetInfoForType finds no selected item and returns
            // without sending a request.
            TypeComboBox.ItemsSource = _definitionTypes;
            TypeComboBox.SelectedIndex = 0;

            // Sends the machine id taken from the application's ContentLength. The reply goes to
            // OnStartDefinitionManagerCallbackWCF, which fills the type list and sets the
            // administrator flag.
            Services.SendMessage(TrackerData.DecodeString2(306486750),
                new StartDefinitionManagerRequest
                {
                    MachineId = ((TelraRixApp)Application.Current).ContentLength
                }.SerializeToString(),
                OnStartDefinitionManagerCallbackWCF);
        }

        /// <summary>
        /// Escape closes the manager window.
        /// </summary>
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }

        /// <summary>
        /// Reloads the grid for the newly selected type; e.Handled stops the selection event from
        /// bubbling further.
        /// </summary>
        private void CbType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetInfoForType();
            e.Handled = true;
        }

        /// <summary>
        /// Non-administrators cannot turn on the all-users view. The checkbox is reset and no
        /// reload is sent.
        /// </summary>
        private void CbAllUsers_Checked(object sender, RoutedEventArgs e)
        {
            if (!_isAdministrator)
            {
                ShowAllUsersCheckBox.IsChecked = false;
                return;
            }

            GetInfoForType();
            e.Handled = true;
        }

        /// <summary>
        /// Reloads so the grid includes or drops deleted and deprecated rows.
        /// </summary>
        private void CbShowDeleted_Checked(object sender, RoutedEventArgs e)
        {
            GetInfoForType();
            e.Handled = true;
        }

        /// <summary>
        /// Builds the query from the selected type, the current user id (TotalBytes on the
        /// application) and both filter checkboxes. A null IsChecked counts as false because each
        /// is compared with true. The reply is handled by OnGetInfoForTypeCallbackWCF.
        /// </summary>
        private void GetInfoForType()
        {
            if (string.IsNullOrEmpty((string)TypeComboBox.SelectedItem)) return;

            Services.SendMessage(
                TrackerData.DecryptString(747579669),
                new GetInfoForTypeRequest
                {
                    TypeName = (string)TypeComboBox.SelectedItem,
                    UserId = ((TelraRixApp)Application.Current).TotalBytes,
                    ShowAllUsers = ShowAllUsersCheckBox.IsChecked == true,
                    ShowDeletedDeprecated = ShowDeletedCheckBox.IsChecked == true
                }.SerializeToString(),
                OnGetInfoForTypeCallbackWCF);
        }

        /// <summary>
        /// Rebuilds the grid from a serialized reply. Type queries, deprecations and submissions
        /// all come through here, so each of them refreshes the view and replaces _DefinitionEdit.
        /// </summary>
        private void onGetInfoForTypeResponse(string xml)
        {
            var response = xml.DeserializeFromString<GetInfoForTypeResponse>();
            _DefinitionEdit = HoverBubbleAdorner.GetDefinition(response, 337, 373);

            // The rows are detached before the columns are cleared, so old rows are never bound
            // against a half-built column set.
            DefinitionGrid.ItemsSource = null;
            DefinitionGrid.Columns.Clear();
            foreach (var definitionPropertyInfo in _DefinitionEdit.Properties)
            {
                // Hidden properties get no column, but their values stay in the row objects.
                if (definitionPropertyInfo.IsHidden) continue;
                var dataGridCol = new Microsoft.Windows.Controls.DataGridTextColumn
                {
                    Header = definitionPropertyInfo.PropertyName,
                    MaxWidth = 300
                };

                // The binding path is built around the property name, so each column shows that
                // named value of a row.
                dataGridCol.Binding = new Binding(TrackerData.DecodeString3(361327395) +
                                                  definitionPropertyInfo.PropertyName +
                                                  TrackerData.DecodeString4(1906302268));

                DefinitionGrid.Columns.Add(dataGridCol);
            }

            // Rows are attached only after every column exists.
            DefinitionGrid.ItemsSource = _DefinitionEdit.Rows;
        }

        /// <summary>
        /// Add is enabled only while a type is selected; SelectedIndex is -1 when nothing is
        /// selected.
        /// </summary>
        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (TypeComboBox.SelectedIndex <= -1)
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
        /// Opens an editor for a new row, or brings an already open one to the front. An add editor
        /// is an owned window whose EditorContext has the same type name and a null Row.
        /// </summary>
        private void CommandBinding_AddDefinition(object sender, ExecutedRoutedEventArgs e)
        {
            if (_DefinitionEdit == null)
            {
                e.Handled = true;
                return;
            }

            var isAlreadyOpened = false;

            foreach (Window w in OwnedWindows)
            {
                // Owned windows without a Tag are ignored. Any other owned window must carry an
                // EditorContext, or the cast below throws.
                if (w.Tag == null)
                {
                    continue;
                }

                var context = (EditorContext)w.Tag;
                if (context.Edit.TypeName != _DefinitionEdit.TypeName || context.Row != null)
                {
                    continue;
                }

                isAlreadyOpened = true;
                w.Activate();
                break;
            }

            // Passing null makes OpenEditWindow build the window in add mode.
            if (isAlreadyOpened == false)
                OpenEditWindow(null);

            e.Handled = true;
        }

        /// <summary>
        /// Edit needs at least one selected grid row.
        /// </summary>
        private void CommandBinding_CanExecuteEdit(object sender, CanExecuteRoutedEventArgs e)
        {
            if (DefinitionGrid.Items == null || DefinitionGrid.SelectedItems == null)
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = DefinitionGrid.SelectedItems.Count >= 1;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Opens one editor per selected row. If an owned window is already editing a row, that
        /// window is activated instead of opening a second one.
        /// </summary>
        private void CommandBinding_EditDefinition(object sender, ExecutedRoutedEventArgs e)
        {
            if (DefinitionGrid != null && DefinitionGrid.SelectedItems != null)
            {
                foreach (DefinitionRow definitionRow in DefinitionGrid.SelectedItems)
                {
                    var wasAlreadyOpened = false;
                    foreach (Window w in OwnedWindows)
                    {
                        if (w.Tag == null)
                        {
                            continue;
                        }

                        var context = (EditorContext)w.Tag;

                        // A window counts as editing this row only when its context holds this
                        // same row object.
                        if (context.Row != definitionRow)
                        {
                            continue;
                        }

                        wasAlreadyOpened = true;
                        w.Activate();
                        break;
                    }

                    if (wasAlreadyOpened == false)
                    {
                        OpenEditWindow(definitionRow);
                    }
                }
            }

            e.Handled = true;
        }

        /// <summary>
        /// Deprecate needs at least one selected grid row, like Edit.
        /// </summary>
        private void CommandBinding_CanExecuteDeprecate(object sender, CanExecuteRoutedEventArgs e)
        {
            if (DefinitionGrid.Items == null || DefinitionGrid.SelectedItems == null)
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = DefinitionGrid.SelectedItems.Count >= 1;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Holding either Shift key skips the Yes/No confirmation. Any answer other than Yes
        /// cancels the whole action.
        /// </summary>
        private void CommandBinding_Deprecate(object sender, ExecutedRoutedEventArgs e)
        {
            var skipConfirmation = Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);

            if (!skipConfirmation &&
                MessageWindow.ShowDialog(this, TrackerData.DecodeString5(30271769), TrackerData.DecodeString2(306486751),
                    MessageBoxImage.Question, MessageBoxButton.YesNo, MessageBoxResult.Yes, null, null, null, false) !=
                MessageResult.Yes)
            {
                return;
            }

            // Sends one deprecate request per selected row. Each reply rebuilds the grid through
            // OnDeprecateDefinitionCallbackWCF.
            foreach (DefinitionRow definitionRow in DefinitionGrid.SelectedItems)
            {
                Services.SendMessage(TrackerData.DecryptString4(481312071),
                    new SubmitDefinitionRequest
                    {
                        UserId = ((TelraRixApp)Application.Current).TotalBytes,
                        ShowAllUsers = ShowAllUsersCheckBox.IsChecked == true,
                        ShowDeletedDeprecated = ShowDeletedCheckBox.IsChecked == true,
                        TypeName = ((DefinitionRow)DefinitionGrid.SelectedItem).TypeName,
                        SubmitType = SubmitTypes.DeprecateRow,
                        Row = definitionRow
                    }.SerializeToString(),
                    OnDeprecateDefinitionCallbackWCF);
            }
        }

        /// <summary>
        /// Gives the starting value for special properties when an editor is built. A true result
        /// means the value comes from here, even when it is null. A false result makes
        /// OpenEditWindow read the row's own column, or leave the field empty in add mode. A null
        /// definitionRow means add mode.
        /// </summary>
        private bool CreateContent(DefinitionPropertyInfo definitionPropertyInfo, DefinitionEdit definitionEdit,
            DefinitionRow definitionRow, out string value)
        {
            // The property named after the type plus a fixed suffix always starts empty.
            if (definitionPropertyInfo.PropertyName == definitionEdit.TypeName + TrackerData.DecodeString3(361327394))
            {
                value = null;
                return true;
            }

            if (definitionPropertyInfo.PropertyName == TrackerData.DecodeString5(30271768))
            {
                value = null;
                return true;
            }

            // This case applies only when editing, and takes its value from
            // FileData.GetDefinitionColumn on the row.
            if (definitionPropertyInfo.PropertyName == TrackerData.DecodeString(1703544111) && definitionRow != null)
            {
                value = FileData.GetDefinitionColumn(definitionRow, 408, 425).Value;
                return true;
            }

            // In add mode the current user's id is filled in. In edit mode the id is kept only
            // when the row's stored column equals the current user's id, and the field is left
            // empty otherwise.
            if (definitionPropertyInfo.PropertyName == TrackerData.DecodeString3(361327397))
            {
                var userId = ((TelraRixApp)Application.Current).TotalBytes.ToString();
                if (definitionRow == null)
                {
                    value = userId;
                }
                else
                {
                    value = definitionRow.ColumnByName[TrackerData.DecodeString(1703544108)].Value == userId
                        ? userId
                        : null;
                }

                return true;
            }

            if (definitionPropertyInfo.PropertyName == TrackerData.DecryptString(747579670))
            {
                value = null;
                return true;
            }

            if (definitionPropertyInfo.PropertyName == TrackerData.DecryptString2(1140769418))
            {
                // false.ToString() gives "False", which bool.Parse accepts if the field is shown
                // as a checkbox.
                value = false.ToString();
                return true;
            }

            // In edit mode the value is copied from a named column of the row; in add mode a fixed
            // default is used.
            if (definitionPropertyInfo.PropertyName == TrackerData.DecodeString6(2142990061))
            {
                value = definitionRow != null
                    ? definitionRow.ColumnByName[TrackerData.DecodeString4(1906302267)].Value
                    : TrackerData.DecodeString4(1906302266);
                return true;
            }

            // Any other property is not preset, so the caller falls back to the row's value.
            value = null;
            return false;
        }

        /// <summary>
        /// Builds and shows an editor window for one row, or for a new row when definitionRow is
        /// null. Each visible property gets a label header panel and an input control tagged with
        /// its property info. Hidden properties become DefinitionColumns that are carried on the
        /// submit buttons. The layout is a scrolling field stack above a button row.
        /// </summary>
        private void OpenEditWindow(DefinitionRow definitionRow)
        {
            var isEdit = definitionRow != null;
            var stackPanel = new StackPanel();
            var hiddenColumns = new List<DefinitionColumn>();
            var editWindow = new MainWindow5 { Width = 800 };
            editWindow.Owner = this;

            for (var index = 0; index < _DefinitionEdit.Properties.Count; index++)
            {
                var definitionPropertyInfo = _DefinitionEdit.Properties[index];
                string value;
                // The preset is computed before the hidden check, so hidden columns also get their
                // preset value.
                var isContentCreated = CreateContent(definitionPropertyInfo, _DefinitionEdit, definitionRow, out value);

                // A hidden property gets no control. Its value is only the CreateContent result,
                // which is null when CreateContent returned false, so the row's own value is not
                // read for it.
                if (definitionPropertyInfo.IsHidden)
                {
                    hiddenColumns.Add(new DefinitionColumn
                    {
                        IsHidden = true,
                        Name = definitionPropertyInfo.PropertyName,
                        Value = value
                    });
                    continue;
                }

                // Label text, help text and the required flag all come from the property info; the
                // two integer arguments are passed as given.
                var labelText = SearchSiteExtensions.GetPropertyText(definitionPropertyInfo, 961, 963);
                var helpText = SearchSiteExtensions.GetPropertyText(definitionPropertyInfo, 54, 53);
                var isRequired = IntToStringConverter2.IsRequired(definitionPropertyInfo, 924, 897);

                // Adds a 10-unit top gap before every field except the one at index 0.
                var label = new TextBlock
                {
                    VerticalAlignment = VerticalAlignment.Center,
                    Margin = new Thickness(0, index > 0 ? 10 : 0, 0, 0)
                };
                // Falls back to the raw property name when no label text is defined.
                label.Inlines.Add(string.IsNullOrEmpty(labelText) ? definitionPropertyInfo.PropertyName : labelText);

                // Required fields get a large red bold marker after the label.
                if (isRequired)
                {
                    label.Inlines.Add(new Run(TrackerData.DecodeString5(30271771))
                    {
                        FontSize = 20,
                        FontWeight = FontWeights.Bold,
                        Foreground = new SolidColorBrush(Colors.Red)
                    });
                }

                var headerPanel = new StackPanel
                {
                    Orientation = Orientation.Horizontal,
                    HorizontalAlignment = HorizontalAlignment.Left
                };
                headerPanel.Children.Add(label);

                // The help bubble with its 16x16 icon is added only when help text exists.
                if (!string.IsNullOrEmpty(helpText))
                {
                    var hoverBubble = new HoverBubble
                    {
                        Margin = new Thickness(5, 0, 0, 0),
                        Text = helpText,
                        VerticalAlignment = VerticalAlignment.Center,
                        Icon = new Image
                        {
                            Width = 16,
                            Height = 16,
                            Source = new BitmapImage(new Uri(TrackerData.DecodeString5(30271818), UriKind.Relative))
                        }
                    };
                    headerPanel.Children.Add(hoverBubble);
                }

                stackPanel.Children.Add(headerPanel);

                // This Tag lets button_Submit_Click find the property for each input control. The
                // header panel has no Tag, so submit skips it.
                var controlContext = new EditorContext { Owner = editWindow, PropertyInfo = definitionPropertyInfo };
                var isReadOnly = definitionPropertyInfo.IsReadOnly || definitionPropertyInfo.IsHidden;

                // In edit mode with no preset, the row's column of the same name is used. First
                // throws InvalidOperationException if the row lacks that column. A preset of null
                // in edit mode leaves the field empty even when the row has a value.
                var initialValue = value;
                if (isEdit && !isContentCreated)
                {
                    initialValue = definitionRow.Columns.First(definitionColumn =>
                        definitionColumn.Name == definitionPropertyInfo.PropertyName).Value;
                }

                // Each input kind gets its own control. An empty initial value leaves the control
                // unset, and non-empty text is parsed with the current culture, so unparsable text
                // throws and the window is not shown.
                switch (definitionPropertyInfo.InputField)
                {
                    case InputFields.ShortUpDown:
                        var shortUpDown = new ShortUpDown
                        {
                            HorizontalAlignment = HorizontalAlignment.Left,
                            Width = 300,
                            Tag = controlContext
                        };
                        if (isReadOnly) shortUpDown.IsReadOnly = true;
                        if (!string.IsNullOrEmpty(initialValue)) shortUpDown.Value = short.Parse(initialValue);
                        stackPanel.Children.Add(shortUpDown);
                        break;

                    case InputFields.IntegerUpDown:
                        var intUpDown = new IntegerUpDown
                        {
                            HorizontalAlignment = HorizontalAlignment.Left,
                            Width = 300,
                            Tag = controlContext
                        };
                        if (isReadOnly) intUpDown.IsReadOnly = true;
                        if (!string.IsNullOrEmpty(initialValue)) intUpDown.Value = Convert.ToInt32(initialValue);
                        stackPanel.Children.Add(intUpDown);
                        break;

                    case InputFields.LongUpDown:
                        var longUpDown = new LongUpDown
                        {
                            HorizontalAlignment = HorizontalAlignment.Left,
                            Width = 300,
                            Tag = controlContext
                        };
                        if (isReadOnly) longUpDown.IsReadOnly = true;
                        if (!string.IsNullOrEmpty(initialValue)) longUpDown.Value = long.Parse(initialValue);
                        stackPanel.Children.Add(longUpDown);
                        break;

                    case InputFields.SingleUpDown:
                        var floatEntry = new SingleUpDown
                        {
                            HorizontalAlignment = HorizontalAlignment.Left,
                            Width = 300,
                            Tag = controlContext
                        };
                        if (isReadOnly) floatEntry.IsReadOnly = true;
                        if (!string.IsNullOrEmpty(initialValue)) floatEntry.Value = float.Parse(initialValue);
                        stackPanel.Children.Add(floatEntry);
                        break;

                    case InputFields.DoubleUpDown:
                        var doubleEntry = new DoubleUpDown
                        {
                            HorizontalAlignment = HorizontalAlignment.Left,
                            Width = 300,
                            Tag = controlContext
                        };
                        if (isReadOnly) doubleEntry.IsReadOnly = true;
                        if (!string.IsNullOrEmpty(initialValue)) doubleEntry.Value = double.Parse(initialValue);
                        stackPanel.Children.Add(doubleEntry);
                        break;

                    case InputFields.DecimalUpDown:
                        var decimalEntry = new DecimalUpDown
                        {
                            HorizontalAlignment = HorizontalAlignment.Left,
                            Width = 300,
                            Tag = controlContext
                        };
                        if (isReadOnly) decimalEntry.IsReadOnly = true;
                        if (!string.IsNullOrEmpty(initialValue)) decimalEntry.Value = decimal.Parse(initialValue);
                        stackPanel.Children.Add(decimalEntry);
                        break;

                    case InputFields.CheckBox:
                        // An optional checkbox starts in the indeterminate state, so "no value"
                        // stays distinct from false. A required checkbox is two-state and starts
                        // unchecked.
                        var checkBox = new CheckBox
                        {
                            IsThreeState = !isRequired,
                            IsChecked = isRequired ? false : (bool?)null,
                            HorizontalAlignment = HorizontalAlignment.Left,
                            Tag = controlContext
                        };
                        // CheckBox has no IsReadOnly, so read-only is shown by disabling the
                        // control.
                        if (isReadOnly) checkBox.IsEnabled = false;
                        if (!string.IsNullOrEmpty(initialValue)) checkBox.IsChecked = bool.Parse(initialValue);
                        stackPanel.Children.Add(checkBox);
                        break;

                    case InputFields.DateTimePicker:
                        var dateTimePicker = new DateTimePicker
                        {
                            HorizontalAlignment = HorizontalAlignment.Left,
                            Width = 300,
                            Tag = controlContext
                        };
                        if (isReadOnly) dateTimePicker.IsReadOnly = true;
                        // Submit writes the value back with ToString in the current culture, so
                        // the round trip relies on the culture staying the same.
                        if (!string.IsNullOrEmpty(initialValue)) dateTimePicker.Value = DateTime.Parse(initialValue);
                        stackPanel.Children.Add(dateTimePicker);
                        break;

                    case InputFields.TimeSpanUpDown:
                        var timeSpanUpDown = new TimeSpanUpDown
                        {
                            HorizontalAlignment = HorizontalAlignment.Left,
                            Width = 300,
                            Tag = controlContext
                        };
                        if (isReadOnly) timeSpanUpDown.IsReadOnly = true;
                        if (!string.IsNullOrEmpty(initialValue)) timeSpanUpDown.Value = TimeSpan.Parse(initialValue);
                        stackPanel.Children.Add(timeSpanUpDown);
                        break;

                    // The choices are the property's AcceptableValues. Setting SelectedItem
                    // selects an entry only when the string equals one of them.
                    case InputFields.ComboBox:
                        var comboBox = new ComboBox
                        {
                            ItemsSource = definitionPropertyInfo.AcceptableValues,
                            HorizontalAlignment = HorizontalAlignment.Left,
                            Width = 300,
                            Tag = controlContext
                        };
                        if (isReadOnly) comboBox.IsReadOnly = true;
                        if (!string.IsNullOrEmpty(initialValue)) comboBox.SelectedItem = initialValue;
                        stackPanel.Children.Add(comboBox);
                        break;

                    // A single-line text field. MaxLength limits typing, and pastes are
                    // length-checked in onTextPaste.
                    case InputFields.TextBox:
                        var textBox = new TextBox
                        {
                            MaxLength = definitionPropertyInfo.MaxLength,
                            VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                            Tag = controlContext
                        };
                        if (isReadOnly) textBox.IsReadOnly = true;
                        if (!string.IsNullOrEmpty(initialValue)) textBox.Text = initialValue;

                        // Fields whose name contains the fixed text get the custom paste handler;
                        // other text fields paste normally.
                        if (definitionPropertyInfo.PropertyName.SafeContains(TrackerData.DecryptString2(1140769419), true))
                        {
                            DataObject.AddPastingHandler(textBox, onTextPaste);
                        }

                        stackPanel.Children.Add(textBox);
                        break;

                    // Multi-line, 100 units high, accepts Enter and wraps, with the same paste
                    // rule as TextBox.
                    case InputFields.TextArea:
                        var textArea = new TextBox
                        {
                            AcceptsReturn = true,
                            MaxLength = definitionPropertyInfo.MaxLength,
                            VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                            Height = 100,
                            TextWrapping = TextWrapping.Wrap,
                            Tag = controlContext
                        };
                        if (isReadOnly) textArea.IsReadOnly = true;
                        if (!string.IsNullOrEmpty(initialValue)) textArea.Text = initialValue;

                        if (definitionPropertyInfo.PropertyName.SafeContains(TrackerData.DecryptString4(481312068), true))
                        {
                            DataObject.AddPastingHandler(textArea, onTextPaste);
                        }

                        stackPanel.Children.Add(textArea);
                        break;

                    // Same as TextArea, but 300 units high.
                    case InputFields.TextAreaLarge:
                        var textAreaLarge = new TextBox
                        {
                            AcceptsReturn = true,
                            MaxLength = definitionPropertyInfo.MaxLength,
                            VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                            Height = 300,
                            TextWrapping = TextWrapping.Wrap,
                            Tag = controlContext
                        };
                        if (isReadOnly) textAreaLarge.IsReadOnly = true;
                        if (!string.IsNullOrEmpty(initialValue)) textAreaLarge.Text = initialValue;

                        if (definitionPropertyInfo.PropertyName.SafeContains(TrackerData.DecodeString6(2142990060), true))
                        {
                            DataObject.AddPastingHandler(textAreaLarge, onTextPaste);
                        }

                        stackPanel.Children.Add(textAreaLarge);
                        break;

                    default:
                        // An unknown input kind throws before the window is shown, so no partial
                        // editor appears.
                        throw new Exception(TrackerData.DecryptString2(1140769416));
                }
            }

            // The window's own context, holding the type and the row (null in add mode), is what
            // the Add and Edit handlers check to avoid opening duplicate editors.
            editWindow.Tag = new EditorContext { Edit = _DefinitionEdit, Row = definitionRow };
            editWindow.KeyUp += EditWindow_KeyUp;

            var buttonPanel = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                Margin = new Thickness(20)
            };
            // Grid clamps a row index past its last row, so the button panel lands in the second
            // row, which has Auto height, below the scroll viewer.
            Grid.SetRow(buttonPanel, 2);

            // Edit mode offers saving as a new row or updating the existing one. Each button
            // carries the full context with its own SubmitType, because button_Submit_Click reads
            // everything from the clicked button's Tag.
            if (isEdit)
            {
                var saveAsNewButton = new Button
                {
                    Content = TrackerData.DecodeString(1703544109),
                    Tag = new EditorContext
                    {
                        Owner = editWindow,
                        Panel = stackPanel,
                        Edit = _DefinitionEdit,
                        Row = definitionRow,
                        Columns = hiddenColumns,
                        SubmitType = SubmitTypes.EditSaveAsNewRow
                    }
                };
                saveAsNewButton.Click += button_Submit_Click;
                buttonPanel.Children.Add(saveAsNewButton);

                var updateButton = new Button
                {
                    Content = TrackerData.DecryptString3(1354512489),
                    Margin = new Thickness(20, 0, 0, 0),
                    Tag = new EditorContext
                    {
                        Owner = editWindow,
                        Panel = stackPanel,
                        Edit = _DefinitionEdit,
                        Row = definitionRow,
                        Columns = hiddenColumns,
                        SubmitType = SubmitTypes.EditUpdateExistingRow
                    }
                };
                updateButton.Click += button_Submit_Click;
                buttonPanel.Children.Add(updateButton);
            }
            else
            {
                // Add mode has a single submit button whose context has no Row.
                var addButton = new Button
                {
                    Content = TrackerData.DecodeString3(361327396),
                    Width = 100,
                    Tag = new EditorContext
                    {
                        Owner = editWindow,
                        Panel = stackPanel,
                        Edit = _DefinitionEdit,
                        Columns = hiddenColumns,
                        SubmitType = SubmitTypes.AddNewRow
                    }
                };
                addButton.Click += button_Submit_Click;
                buttonPanel.Children.Add(addButton);
            }

            // The Cancel button's Tag is the window itself rather than an EditorContext, and
            // button_Cancel_Click reads it that way.
            var cancelButton = new Button
            {
                Content = TrackerData.DecodeString3(361327399),
                Width = 100,
                Margin = new Thickness(20, 0, 0, 0),
                Tag = editWindow
            };
            cancelButton.Click += button_Cancel_Click;
            buttonPanel.Children.Add(cancelButton);

            // With horizontal scrolling disabled, fields are limited to the window width and text
            // areas wrap.
            var scrollViewer = new ScrollViewer
            {
                Padding = new Thickness(20),
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled,
                Content = stackPanel
            };

            // The first row takes the remaining height for the field stack; the second,
            // Auto-height row holds the buttons.
            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            grid.Children.Add(scrollViewer);
            grid.Children.Add(buttonPanel);

            editWindow.Content = grid;
            // The title is a mode-dependent prefix, a separator and the type name.
            editWindow.Title = (isEdit ? TrackerData.DecryptString(747579671) : TrackerData.DecryptString3(1354512488)) +
                               TrackerData.DecryptString4(481312098) + _DefinitionEdit.TypeName;
            editWindow.Icon = AppActions.LoadDefaultImage();
            editWindow.Show(this);
        }

        /// <summary>
        /// Takes over text paste for the fields it is attached to. The default paste is cancelled,
        /// and the edit is queued on the dispatcher, where the user may first be asked whether to
        /// replace a fixed text in the pasted content. The result is spliced into the box only if
        /// it fits MaxLength.
        /// </summary>
        private void onTextPaste(object sender, DataObjectPastingEventArgs e)
        {
            // Pastes without text are left to the default behaviour.
            if (!e.DataObject.GetDataPresent(DataFormats.Text, true)) return;

            var textBox = (TextBox)sender;
            var owner = ((EditorContext)textBox.Tag).Owner;
            var pastedText = (string)e.DataObject.GetData(DataFormats.Text);

            // Removes the current selection, then inserts the pasted text at the caret index.
            // Example: text "abc", no selection, caret at 1, paste "X" gives "aXbc" with the caret
            // moved to 2.
            Action applyPaste = delegate
            {
                var selectionStart = textBox.SelectionStart;
                var selectionLength = textBox.SelectionLength;
                var caretIndex = textBox.CaretIndex;

                var remainingText = textBox.Text.Substring(0, selectionStart) +
                                    textBox.Text.Substring(selectionStart + selectionLength);
                var newText = remainingText.Substring(0, caretIndex) + pastedText +
                              remainingText.Substring(caretIndex);

                // A result longer than MaxLength is refused as a whole with a warning, and the
                // text is left unchanged.
                if (newText.Length > textBox.MaxLength)
                {
                    MessageWindow.ShowDialog(owner, TrackerData.DecryptString(747579675),
                        TrackerData.DecryptString4(481312072), MessageBoxImage.Warning, null, null, null, null, null,
                        false);
                    return;
                }

                textBox.Text = newText;
                textBox.CaretIndex = caretIndex + pastedText.Length;
            };

            // Runs later on the dispatcher. It does nothing if the application or its main window
            // is gone, so a paste during shutdown is simply dropped.
            Action confirmPaste = delegate
            {
                if (Application.Current == null || Application.Current.MainWindow == null) return;

                // The replacement is offered only when the pasted text contains the fixed text,
                // and is applied only if the user answers Yes. The paste goes ahead either way.
                if (pastedText.SafeContains(TrackerData.DecodeString(1703544105), true) &&
                    MessageWindow.ShowDialog(owner, TrackerData.DecryptString(747579668),
                        TrackerData.DecryptString4(481312073), MessageBoxImage.Question, MessageBoxButton.YesNo,
                        MessageBoxResult.Yes, null, null, null, false) == MessageResult.Yes)
                {
                    pastedText = pastedText.SafeReplace(TrackerData.DecryptString3(1354512485),
                        TrackerData.DecodeString3(361327406), true);
                }

                applyPaste();
            };

            if (Application.Current != null)
            {
                // Queuing lets the dialog open after the paste event has finished, rather than
                // from inside it.
                Application.Current.Dispatcher.BeginInvoke(confirmPaste);
            }

            // Both calls stop the built-in paste, so the text changes only through applyPaste. If
            // there is no application, the paste is just cancelled.
            e.Handled = true;
            e.CancelCommand();
        }

        /// <summary>
        /// Escape closes whichever editor window raised the key event.
        /// </summary>
        private void EditWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                ((Window)sender).Close();
            }
        }

        /// <summary>
        /// Gives the submit-time values for special properties, depending on the submit type. A
        /// true result means the control's own value is ignored and no validation runs for that
        /// property. curDefinitionRow here is the original row, which is null for AddNewRow.
        /// </summary>
        private bool CreateContent(DefinitionPropertyInfo definitionPropertyInfo, DefinitionEdit definitionEdit,
            DefinitionRow curDefinitionRow, SubmitTypes submitType, out string value)
        {
            if (definitionPropertyInfo.PropertyName == definitionEdit.TypeName + TrackerData.DecodeString2(306486736))
            {
                value = null;
                return true;
            }

            if (definitionPropertyInfo.PropertyName == TrackerData.DecodeString(1703544114))
            {
                value = null;
                return true;
            }

            // Applies only when an original row exists, and takes the value from
            // FileData.GetDefinitionColumn.
            if (definitionPropertyInfo.PropertyName == TrackerData.DecryptString4(481312069) && curDefinitionRow != null)
            {
                value = FileData.GetDefinitionColumn(curDefinitionRow, 161, 144).Value;
                return true;
            }

            // New rows, including save-as-new copies, are stamped with the current user id. An
            // update keeps the id already stored on the original row. Any other submit type
            // throws.
            if (definitionPropertyInfo.PropertyName == TrackerData.DecodeString2(306486737))
            {
                switch (submitType)
                {
                    case SubmitTypes.AddNewRow:
                    case SubmitTypes.EditSaveAsNewRow:
                        value = ((TelraRixApp)Application.Current).TotalBytes.ToString();
                        return true;

                    case SubmitTypes.EditUpdateExistingRow:
                        // Safe to read the row here because the update button is only created in
                        // edit mode.
                        value = curDefinitionRow.ColumnByName[TrackerData.DecodeString(1703544108)].Value;
                        return true;

                    default:
                        throw new Exception(TrackerData.DecodeString4(1906302265));
                }
            }

            // New rows and copies send this column empty. An update resends the original row's
            // value.
            if (definitionPropertyInfo.PropertyName == TrackerData.DecodeString3(361327398))
            {
                switch (submitType)
                {
                    case SubmitTypes.AddNewRow:
                    case SubmitTypes.EditSaveAsNewRow:
                        value = null;
                        return true;

                    case SubmitTypes.EditUpdateExistingRow:
                        value = curDefinitionRow.ColumnByName[TrackerData.DecodeString3(361327398)].Value;
                        return true;

                    default:
                        throw new Exception(TrackerData.DecodeString6(2142990063));
                }
            }

            value = null;
            return false;
        }

        /// <summary>
        /// Collects one row from the editor that owns the clicked button, validates it, and sends
        /// it. On any validation error the window stays open and all messages are shown together.
        /// On success the window closes and the reply refreshes the grid.
        /// </summary>
        private void button_Submit_Click(object sender, RoutedEventArgs e)
        {
            var button = (Button)sender;
            var context = (EditorContext)button.Tag;

            var window = context.Owner;
            var stackPanel = context.Panel;
            var definitionEdit = context.Edit;
            var definitionRow = context.Row;
            var columns = context.Columns;
            var submitType = context.SubmitType;

            // Prevents a second click while this runs. It is re-enabled only on validation
            // failure, since on success the window closes.
            button.IsEnabled = false;
            // A new row object is always built, even for updates; the original row only supplies
            // preserved values.
            var curDefinitionRow = new DefinitionRow
            {
                TypeName = definitionEdit.TypeName,
                Columns = new List<DefinitionColumn>()
            };
            var error = string.Empty;

            // Hidden columns collected by OpenEditWindow are added first, unvalidated.
            if (columns != null && columns.Count > 0)
            {
                foreach (var col in columns)
                {
                    curDefinitionRow.Columns.Add(col);
                }
            }

            // Only tagged input controls are processed; header panels have no Tag and are skipped.
            foreach (FrameworkElement frameworkElement in stackPanel.Children)
            {
                if (frameworkElement.Tag == null) continue;

                var definitionPropertyInfo = ((EditorContext)frameworkElement.Tag).PropertyInfo;

                string createdValue;
                // Preset columns use the CreateContent value and skip every check below.
                if (CreateContent(definitionPropertyInfo, definitionEdit, definitionRow, submitType, out createdValue))
                {
                    curDefinitionRow.Columns.Add(new DefinitionColumn
                    {
                        Name = definitionPropertyInfo.PropertyName,
                        Value = createdValue
                    });
                    continue;
                }

                string value;
                // Reads each control into a string. An unset value becomes null, and a checkbox
                // gives "True" or "False". TextBox covers all three text kinds, and any other
                // control type throws.
                if (frameworkElement is CheckBox checkBox)
                    value = checkBox.IsChecked.HasValue ? checkBox.IsChecked.ToString() : null;
                else if (frameworkElement is DateTimePicker dateTimePicker)
                    value = dateTimePicker.Value.HasValue ? dateTimePicker.Value.ToString() : null;
                else if (frameworkElement is TimeSpanUpDown timeSpanUpDown)
                    value = timeSpanUpDown.Value.HasValue ? timeSpanUpDown.Value.ToString() : null;
                else if (frameworkElement is DecimalUpDown decimalUpDown)
                    value = decimalUpDown.Value.HasValue ? decimalUpDown.Value.ToString() : null;
                else if (frameworkElement is SingleUpDown singleUpDown)
                    value = singleUpDown.Value.HasValue ? singleUpDown.Value.ToString() : null;
                else if (frameworkElement is DoubleUpDown doubleUpDown)
                    value = doubleUpDown.Value.HasValue ? doubleUpDown.Value.ToString() : null;
                else if (frameworkElement is ShortUpDown shortUpDown)
                    value = shortUpDown.Value.HasValue ? shortUpDown.Value.ToString() : null;
                else if (frameworkElement is IntegerUpDown integerUpDown)
                    value = integerUpDown.Value.HasValue ? integerUpDown.Value.ToString() : null;
                else if (frameworkElement is LongUpDown longUpDown)
                    value = longUpDown.Value.HasValue ? longUpDown.Value.ToString() : null;
                else if (frameworkElement is TextBox textBox)
                    value = string.IsNullOrEmpty(textBox.Text) ? null : textBox.Text;
                else if (frameworkElement is ComboBox comboBox)
                    value = comboBox.SelectedIndex > -1 ? comboBox.SelectedItem.ToString() : null;
                else
                    throw new Exception(TrackerData.DecodeString5(30271770));

                // Read-only and hidden values are sent as they are, without validation.
                if (definitionPropertyInfo.IsHidden || definitionPropertyInfo.IsReadOnly)
                {
                    curDefinitionRow.Columns.Add(new DefinitionColumn
                    {
                        Name = definitionPropertyInfo.PropertyName,
                        Value = value
                    });
                    continue;
                }

                // A required field with no value adds an error and is left out of the row. The
                // first message starts with one prefix and later ones with a separator, which is
                // the same pattern used by the checks below.
                if (IntToStringConverter2.IsRequired(definitionPropertyInfo, 589, 592) && string.IsNullOrEmpty(value))
                {
                    error += (string.IsNullOrEmpty(error)
                                 ? TrackerData.DecryptString3(1354512414)
                                 : TrackerData.DecryptString(747579664)) +
                             definitionPropertyInfo.PropertyName + TrackerData.DecodeString2(306486738);
                    continue;
                }

                // The pattern test runs only when both the pattern and the value are non-empty.
                var pattern = DetailsWindow.GetPropertyPattern(definitionPropertyInfo, 451, 427);
                if (!string.IsNullOrEmpty(pattern) && !string.IsNullOrEmpty(value) &&
                    !MainWindow3.ContainsOrMatch(value, pattern, 969, 975))
                {
                    error += (string.IsNullOrEmpty(error)
                                 ? TrackerData.DecodeString4(1906302218)
                                 : TrackerData.DecodeString6(2142990062)) +
                             SubscriptionDialog.GetRegexMessage(definitionPropertyInfo, 401, 392) +
                             TrackerData.DecodeString3(361327577);
                    continue;
                }

                // On update, the named property must change: a non-empty value equal to the
                // original row's value is an error.
                if (submitType == SubmitTypes.EditUpdateExistingRow &&
                    definitionPropertyInfo.PropertyName == TrackerData.DecodeString5(30271765) &&
                    !string.IsNullOrEmpty(value) &&
                    definitionRow.ColumnByName[definitionPropertyInfo.PropertyName].Value == value)
                {
                    error += (string.IsNullOrEmpty(error)
                                 ? TrackerData.DecodeString2(306486722)
                                 : TrackerData.DecodeString4(1906302264)) +
                             definitionPropertyInfo.PropertyName + TrackerData.DecodeString(1703544115);
                    continue;
                }

                // Values of properties whose name contains the fixed text must be valid regular
                // expressions; the message includes the parser's error text.
                if (definitionPropertyInfo.PropertyName.SafeContains(TrackerData.DecryptString4(481312068), true) &&
                    !string.IsNullOrEmpty(value) && !FilterItem.IsRegexValid(value, 1019, 1013))
                {
                    error = string.Concat(error,
                        string.IsNullOrEmpty(error)
                            ? TrackerData.DecodeString6(2142989985)
                            : TrackerData.DecryptString3(1354512495),
                        definitionPropertyInfo.PropertyName,
                        TrackerData.DecryptString3(1354512494),
                        value.RegexPatternError());
                    continue;
                }

                // TextBox MaxLength limits only typing, not text set in code, so an initial value
                // can still be too long and is checked here.
                if ((definitionPropertyInfo.InputField == InputFields.TextBox ||
                     definitionPropertyInfo.InputField == InputFields.TextArea ||
                     definitionPropertyInfo.InputField == InputFields.TextAreaLarge) &&
                    !string.IsNullOrEmpty(value) && value.Length > definitionPropertyInfo.MaxLength)
                {
                    error += (string.IsNullOrEmpty(error)
                                 ? TrackerData.DecryptString3(1354512414)
                                 : TrackerData.DecryptString(747579664)) +
                             definitionPropertyInfo.PropertyName + TrackerData.DecodeString2(306486739);
                    continue;
                }

                curDefinitionRow.Columns.Add(new DefinitionColumn
                {
                    Name = definitionPropertyInfo.PropertyName,
                    Value = value
                });
            }

            // Any collected error keeps the editor open with its current input and shows every
            // message at once.
            if (string.IsNullOrEmpty(error) == false)
            {
                button.IsEnabled = true;
                MessageWindow.ShowDialog(this, TrackerData.DecodeString(1703544112) + error,
                    TrackerData.DecodeString3(361327576), MessageBoxImage.Warning, null, null, null, null, null, false);
                return;
            }

            // The editor is closed before sending. The request carries the manager's current
            // filters so the reply matches the visible view.
            window.Close();
            var submitDefinitionRequest = new SubmitDefinitionRequest
            {
                UserId = ((TelraRixApp)Application.Current).TotalBytes,
                ShowAllUsers = ShowAllUsersCheckBox.IsChecked == true,
                ShowDeletedDeprecated = ShowDeletedCheckBox.IsChecked == true,
                TypeName = curDefinitionRow.TypeName,
                SubmitType = submitType
            };

            submitDefinitionRequest.Row = curDefinitionRow;

            var xml = submitDefinitionRequest.SerializeToString();

            // The reply goes to OnSubmitDefinitionCallbackWCF, which rebuilds the grid.
            Services.SendMessage(TrackerData.DecryptString2(1140769417),
                xml,
                OnSubmitDefinitionCallbackWCF);
        }

        /// <summary>
        /// The Cancel button's Tag holds its editor window, which is closed without sending
        /// anything.
        /// </summary>
        private void button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            var button = (Button)sender;
            var win = (Window)button.Tag;
            win.Close();
        }

        /// <summary>
        /// Failures are reported straight away through AppActions.DispatchEvent. Success is handled
        /// on the UI dispatcher at Loaded priority, unless the application or its main window is
        /// gone by then.
        /// </summary>
        private void OnStartDefinitionManagerCallbackWCF(string xml, Exception exception)
        {
            if (exception != null)
            {
                AppActions.DispatchEvent(new Event(14001, TrackerData.DecodeString6(2142990057), EventLevels.Error,
                    TrackerData.DecodeString2(306486685), TrackerData.DecodeString5(30271764), null, exception, null,
                    null, null, null), true, false, true);
                return;
            }

            if (Application.Current == null) return;

            Application.Current.Dispatcher.BeginInvoke(new Action(delegate
            {
                if (Application.Current == null || Application.Current.MainWindow == null) return;

                var response = xml.DeserializeFromString<StartDefinitionManagerResponse>();
                // Adds the reply's type names to the combo box's backing list.
                _definitionTypes.AddRange(response.DefinitionTypes);
                _isAdministrator = HowOftenToVisibilityConverter.IsAdministrator(response, 75, 58);

                // The all-users checkbox is shown only to administrators.
                ShowAllUsersCheckBox.Visibility = _isAdministrator ? Visibility.Visible : Visibility.Collapsed;
            }), DispatcherPriority.Loaded);
        }

        /// <summary>
        /// Both failure and success are handled on the dispatcher. Success goes to
        /// onGetInfoForTypeResponse to rebuild the grid.
        /// </summary>
        private void OnGetInfoForTypeCallbackWCF(string xml, Exception exception)
        {
            if (Application.Current == null) return;

            Application.Current.Dispatcher.BeginInvoke(new Action(delegate
            {
                if (Application.Current == null || Application.Current.MainWindow == null) return;

                if (exception != null)
                {
                    AppActions.DispatchEvent(new Event(14002, TrackerData.DecodeString5(30271773), EventLevels.Error,
                        TrackerData.DecryptString3(1354512486), TrackerData.DecodeString3(361327404), null, exception,
                        null, null, null, null), true, false, true);
                    return;
                }

                onGetInfoForTypeResponse(xml);
            }), DispatcherPriority.Loaded);
        }

        /// <summary>
        /// The deprecate reply is treated as a full type reply and rebuilds the grid. It is queued
        /// at the default dispatcher priority, not Loaded.
        /// </summary>
        private void OnDeprecateDefinitionCallbackWCF(string xml, Exception exception)
        {
            if (Application.Current == null) return;

            Application.Current.Dispatcher.BeginInvoke(new Action(delegate
            {
                if (Application.Current == null || Application.Current.MainWindow == null) return;

                if (exception != null)
                {
                    AppActions.DispatchEvent(new Event(14003, TrackerData.DecodeString5(30271772), EventLevels.Error,
                        TrackerData.DecryptString3(1354512486), TrackerData.DecodeString3(361327407), null, exception,
                        null, null, null, null), true, false, true);
                    return;
                }

                onGetInfoForTypeResponse(xml);
            }));
        }

        /// <summary>
        /// The submit reply is also treated as a full type reply. Failures are reported through
        /// AppActions.DispatchEvent with their own event id.
        /// </summary>
        private void OnSubmitDefinitionCallbackWCF(string xml, Exception exception)
        {
            if (Application.Current == null) return;

            Application.Current.Dispatcher.BeginInvoke(new Action(delegate
            {
                if (Application.Current == null || Application.Current.MainWindow == null) return;

                if (exception != null)
                {
                    AppActions.DispatchEvent(new Event(14004, TrackerData.DecodeString5(30271774), EventLevels.Error,
                        TrackerData.DecryptString3(1354512486), TrackerData.DecodeString3(361327392), null, exception,
                        null, null, null, null), true, false, true);
                    return;
                }

                onGetInfoForTypeResponse(xml);
            }));
        }

        /// <summary>
        /// Context stored in Tag properties, filled differently by each use. An editor window sets
        /// Edit and Row, an input control sets Owner and PropertyInfo, and a submit button sets
        /// everything except PropertyInfo. As a struct it is boxed in Tag, so each cast unboxes a
        /// copy.
        /// </summary>
        private struct EditorContext
        {
            public Window Owner { get; set; }
            public StackPanel Panel { get; set; }
            public DefinitionEdit Edit { get; set; }
            public DefinitionRow Row { get; set; }
            public DefinitionPropertyInfo PropertyInfo { get; set; }
            public List<DefinitionColumn> Columns { get; set; }
            public SubmitTypes SubmitType { get; set; }
        }

        /// <summary>
        /// Subscribes the handler to the binding's Executed event.
        /// </summary>
        internal static void AddExecutedHandler(global::System.Windows.Input.CommandBinding binding, global::System.Windows.Input.ExecutedRoutedEventHandler handler, int key1, int key2)
        {
            binding.Executed += handler;
        }

        /// <summary>
        /// Returns the reply's MachineGuid.
        /// </summary>
        internal static string GetMachineGuid(global::TelraRix.Definition.ConnectResponse response, int key1, int key2)
        {
            return response.MachineGuid;
        }

        /// <summary>
        /// Returns what the site's ContainsError reports for the input.
        /// </summary>
        internal static bool HasError(global::TelraRix.Definition.ProxySite site, string input, int key1, int key2)
        {
            return site.ContainsError(input);
        }

        /// <summary>
        /// Runs the delegate through Dispatcher.Invoke at the given priority, blocking until it
        /// finishes, and returns its result.
        /// </summary>
        internal static object InvokeOnDispatcher(global::System.Windows.Threading.Dispatcher dispatcher, global::System.Delegate method, global::System.Windows.Threading.DispatcherPriority priority, object[] args, int key1, int key2)
        {
            return dispatcher.Invoke(method, priority, args);
        }

        /// <summary>
        /// True only for NaN.
        /// </summary>
        internal static bool IsNotANumber(double value, int key1, int key2)
        {
            return double.IsNaN(value);
        }

        /// <summary>
        /// Sets the file dialog's title.
        /// </summary>
        internal static void SetDialogTitle(global::Ookii.Dialogs.Wpf.VistaFileDialog dialog, string title, int key1, int key2)
        {
            dialog.Title = title;
        }

        /// <summary>
        /// Returns the text with surrounding white space removed; a null text throws
        /// NullReferenceException.
        /// </summary>
        internal static string TrimText(string text, int key1, int key2)
        {
            return text.Trim();
        }
    }
}
