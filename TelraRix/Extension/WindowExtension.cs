using System.Windows;

namespace TelraRix.Extension
{
    public static class WindowExtension
    {
        /// <summary>
        /// Shows the window, owned by owner where one is given.
        /// </summary>
        public static void Show(this Window window, Window owner)
        {
            SetOwner(window, owner);
            window.Show();
        }

        /// <summary>
        /// Shows the window as a dialog, owned by owner where one is given, and waits for it.
        /// </summary>
        public static bool? ShowModal(this Window window, Window owner)
        {
            SetOwner(window, owner);
            return window.ShowDialog();
        }

        private static void SetOwner(Window window, Window owner)
        {
            if (owner != null && owner != window && owner.IsLoaded)
            {
                window.Owner = owner;
            }
        }
    }
}
