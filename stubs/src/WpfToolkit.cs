// Stand-in for the WPF Toolkit (Microsoft.Windows.Controls): DataGrid, its columns, rows, headers and
// DatePicker as thin subclasses of WPF 4's own System.Windows.Controls types, so behaviour is WPF's.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using W = System.Windows.Controls;

[assembly: System.Windows.Markup.XmlnsDefinition("http://schemas.microsoft.com/wpf/2008/toolkit", "Microsoft.Windows.Controls")]

namespace Microsoft.Windows.Controls
{
    public class DataGrid : W.DataGrid
    {
        public DataGrid() { Columns = new DataGridColumnCollection(base.Columns); }

        // Typed view of the columns; WPF's own collection stays the one the grid uses.
        public new DataGridColumnCollection Columns { get; }

        public new DataGridCellInfo CurrentCell { get => new DataGridCellInfo(base.CurrentCell); set => base.CurrentCell = value.Info; }

        public new event DataGridSortingEventHandler Sorting;

        protected override void OnSorting(W.DataGridSortingEventArgs eventArgs)
        {
            var handler = Sorting;
            if (handler != null && eventArgs.Column is DataGridColumn column)
            {
                var args = new DataGridSortingEventArgs(column);
                handler(this, args);
                eventArgs.Handled = args.Handled;
            }
            base.OnSorting(eventArgs);
        }

        protected override DependencyObject GetContainerForItemOverride() => new DataGridRow();

        private static ControlTemplate _scrollViewerTemplate;

        // The theme's inner scroll viewer template makes WPF column headers; the one from WpfToolkit.xaml makes toolkit ones.
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (!(GetTemplateChild("DG_ScrollViewer") is ScrollViewer viewer)) return;
            if (_scrollViewerTemplate == null)
            {
                var resources = (ResourceDictionary)Application.LoadComponent(new Uri("/Stubs;component/src/WpfToolkit.xaml", UriKind.Relative));
                _scrollViewerTemplate = (ControlTemplate)resources["DataGridScrollViewerTemplate"];
            }
            viewer.Template = _scrollViewerTemplate;
        }
    }

    /// <summary>
    /// Remove and index assignment change only this view and leave the grid's own columns as they
    /// are. The toolkit's Columns changes the grid.
    /// </summary>
    public sealed class DataGridColumnCollection : Collection<DataGridColumn>
    {
        private readonly ObservableCollection<W.DataGridColumn> _columns;

        internal DataGridColumnCollection(ObservableCollection<W.DataGridColumn> columns)
        {
            _columns = columns;
            columns.CollectionChanged += (sender, e) => Refresh();
            Refresh();
        }

        private void Refresh()
        {
            Items.Clear();
            foreach (var column in _columns.OfType<DataGridColumn>()) Items.Add(column);
        }

        protected override void InsertItem(int index, DataGridColumn item)
        {
            if (index < Count) _columns.Insert(_columns.IndexOf(this[index]), item);
            else _columns.Add(item);
        }

        protected override void ClearItems() => _columns.Clear();
    }

    public abstract class DataGridColumn : W.DataGridBoundColumn { }

    public class DataGridTextColumn : DataGridColumn
    {
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            var block = new TextBlock { Style = ElementStyle ?? W.DataGridTextColumn.DefaultElementStyle };
            Bind(block, TextBlock.TextProperty);
            return block;
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            var box = new TextBox { Style = EditingElementStyle ?? W.DataGridTextColumn.DefaultEditingElementStyle };
            Bind(box, TextBox.TextProperty);
            return box;
        }

        protected override object PrepareCellForEdit(FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            if (!(editingElement is TextBox box)) return null;
            box.Focus();
            box.SelectAll();
            return box.Text;
        }

        private void Bind(FrameworkElement element, DependencyProperty property)
        {
            if (Binding != null) BindingOperations.SetBinding(element, property, Binding);
            else BindingOperations.ClearBinding(element, property);
        }
    }

    public class DataGridRow : W.DataGridRow { }

    public struct DataGridCellInfo
    {
        internal readonly W.DataGridCellInfo Info;

        internal DataGridCellInfo(W.DataGridCellInfo info) { Info = info; }

        public DataGridCellInfo(object item, DataGridColumn column) { Info = new W.DataGridCellInfo(item, column); }

        public object Item => Info.Item;
    }

    public delegate void DataGridSortingEventHandler(object sender, DataGridSortingEventArgs e);

    public class DataGridSortingEventArgs : W.DataGridSortingEventArgs
    {
        public DataGridSortingEventArgs(DataGridColumn column) : base(column) { }

        public new DataGridColumn Column => (DataGridColumn)base.Column;
    }

    public class DatePicker : W.DatePicker { }
}

namespace Microsoft.Windows.Controls.Primitives
{
    public class DataGridColumnHeader : W.Primitives.DataGridColumnHeader { }

    public class DataGridColumnHeadersPresenter : W.Primitives.DataGridColumnHeadersPresenter
    {
        protected override DependencyObject GetContainerForItemOverride() => new DataGridColumnHeader();
    }
}
