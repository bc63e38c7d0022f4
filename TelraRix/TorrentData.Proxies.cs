namespace TelraRix
{
    public partial class TorrentData
    {
        /// <summary>
        /// GetDialogFileName and GetFileName both return dialog.FileName and ignore key1 and key2,
        /// so either one can stand in for the other.
        /// </summary>
        internal static string GetDialogFileName(global::Ookii.Dialogs.Wpf.VistaFileDialog dialog, int key1, int key2)
        {
            return dialog.FileName;
        }

        internal static string GetFileName(global::Ookii.Dialogs.Wpf.VistaFileDialog dialog, int key1, int key2)
        {
            return dialog.FileName;
        }

        internal static global::TelraRix.Definition.Version2 GetResponseVersion(global::TelraRix.Definition.ConnectResponse response, int key1, int key2)
        {
            return response.TRVersion;
        }

        internal static string GetSiteInfo(global::TelraRix.Definition.SearchSite site, int key1, int key2)
        {
            return site.RgxDateFormat;
        }

        /// <summary>
        /// TimeSpan inequality compares ticks, so two spans one tick apart count as different.
        /// </summary>
        internal static bool TimeSpansDiffer(global::System.TimeSpan first, global::System.TimeSpan second, int key1, int key2)
        {
            return first != second;
        }
    }
}
