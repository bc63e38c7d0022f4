namespace TelraRix
{
    public partial class RoverData
    {
        /// <summary>
        /// key1 and key2 are passed to every helper in this file, but only ႨႷ reads them. The
        /// others return or do the same thing whatever numbers the caller passes.
        /// </summary>
        internal static void Add(global::System.Windows.UIElement element, global::System.Windows.DependencyPropertyChangedEventHandler handler, int key1, int key2)
        {
            // Each call adds one more subscription with +=. Calling this twice for the same
            // element and handler makes the handler run twice on every visibility change.
            element.IsVisibleChanged += handler;
        }

        internal static void AddLoadedHandler(global::System.Windows.FrameworkElement element, global::System.Windows.RoutedEventHandler handler, int key1, int key2)
        {
            // Loaded can be raised again when an element leaves and re-enters the visual tree. A
            // handler subscribed here has to tolerate running more than once.
            element.Loaded += handler;
        }

        internal static void AddMouseEnterHandler(global::System.Windows.UIElement element, global::System.Windows.Input.MouseEventHandler handler, int key1, int key2)
        {
            element.MouseEnter += handler;
        }

        internal static void AddMouseLeaveHandler(global::System.Windows.UIElement element, global::System.Windows.Input.MouseEventHandler handler, int key1, int key2)
        {
            element.MouseLeave += handler;
        }

        internal static void AddMouseRightButtonHandler(global::System.Windows.UIElement element, global::System.Windows.Input.MouseButtonEventHandler handler, int key1, int key2)
        {
            element.MouseRightButtonUp += handler;
        }

        internal static void AddResource(global::System.Windows.ResourceDictionary dictionary, object key, object value, int key1, int key2)
        {
            dictionary.Add(key, value);
        }

        internal static string GetFolderPath(global::System.Environment.SpecialFolder folder, int key1, int key2)
        {
            return global::System.Environment.GetFolderPath(folder);
        }

        internal static object GetNewValue(ref global::System.Windows.DependencyPropertyChangedEventArgs e, int key1, int key2)
        {
            return e.NewValue;
        }

        internal static object GetSelectedItem(global::System.Windows.Controls.Primitives.Selector selector, int key1, int key2)
        {
            return selector.SelectedItem;
        }

        internal static void LoadComponent(object component, global::System.Uri resourceLocator, int key1, int key2)
        {
            global::System.Windows.Application.LoadComponent(component, resourceLocator);
        }

        internal static void SetCanExecute(global::System.Windows.Input.CanExecuteRoutedEventArgs e, bool canExecute, int key1, int key2)
        {
            e.CanExecute = canExecute;
        }

        internal static void SetCustomCategory(global::Microsoft.Windows.Shell.JumpItem item, string category, int key1, int key2)
        {
            item.CustomCategory = category;
        }

        /// <summary>
        /// Returns the primary screen's work area, which leaves out the space the taskbar and
        /// docked bars take up. key1 and key2 are not read.
        /// </summary>
        internal static global::System.Windows.Rect ႨႥ(int key1, int key2)
        {
            return global::System.Windows.SystemParameters.WorkArea;
        }

        internal static double ႨႷ(ref global::System.Windows.Rect rect, int key1, int key2)
        {
            // Returns the height only when key1 XOR key2 is 45, and the width for every other
            // pair. For example, 40 and 5 give 45, so the height; 40 and 6 give 46, so the width.
            return (key1 ^ key2) == 45 ? rect.Height : rect.Width;
        }
    }
}
