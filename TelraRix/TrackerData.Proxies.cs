namespace TelraRix
{
    public partial class TrackerData
    {
        /// <summary>
        /// Like the other helpers in this file, this ignores key1 and key2. Each call adds one more
        /// subscription, so repeated calls run the handler once per call.
        /// </summary>
        internal static void AddCheckedHandler(global::System.Windows.Controls.Primitives.ToggleButton button, global::System.Windows.RoutedEventHandler handler, int key1, int key2)
        {
            button.Checked += handler;
        }

        internal static string GetExceptionMessage(global::System.Exception exception, int key1, int key2)
        {
            return exception.Message;
        }

        internal static int GetMaxThreads(global::Amib.Threading.SmartThreadPool pool, int key1, int key2)
        {
            return pool.MaxThreads;
        }

        internal static global::System.Windows.Resources.StreamResourceInfo GetResourceStream(global::System.Uri uri, int key1, int key2)
        {
            // The URI has to name a resource the application can resolve. The stream in the
            // returned info is handed to the caller.
            return global::System.Windows.Application.GetResourceStream(uri);
        }

        internal static string GetVersionHistory(global::TelraRix.Definition.GetAppVersionHistoryResponse response, int key1, int key2)
        {
            return response.VersionHistory;
        }

        internal static void SetIsOpen(global::System.Windows.Controls.ContextMenu menu, bool isOpen, int key1, int key2)
        {
            // Setting IsOpen to true opens the menu from code, with no right click needed. Setting
            // it to false closes it.
            menu.IsOpen = isOpen;
        }
    }
}
