// Stand-in for the Ookii.Dialogs library (Ookii.Dialogs.Wpf): the Vista-style file and folder dialogs
// on top of Microsoft.Win32's file dialogs and WinForms' FolderBrowserDialog.
using System.Windows;
using Win32 = Microsoft.Win32;
using WinForms = System.Windows.Forms;

namespace Ookii.Dialogs.Wpf
{
    public abstract class VistaFileDialog
    {
        private protected readonly Win32.FileDialog Dialog;

        private protected VistaFileDialog(Win32.FileDialog dialog) { Dialog = dialog; }

        public string Title { get => Dialog.Title; set => Dialog.Title = value; }
        public string Filter { get => Dialog.Filter; set => Dialog.Filter = value; }
        public string DefaultExt { get => Dialog.DefaultExt; set => Dialog.DefaultExt = value; }
        public string FileName { get => Dialog.FileName; set => Dialog.FileName = value; }
        public string[] FileNames => Dialog.FileNames;
        public string InitialDirectory { get => Dialog.InitialDirectory; set => Dialog.InitialDirectory = value; }
        public bool AddExtension { get => Dialog.AddExtension; set => Dialog.AddExtension = value; }
        public bool CheckFileExists { get => Dialog.CheckFileExists; set => Dialog.CheckFileExists = value; }
        public bool CheckPathExists { get => Dialog.CheckPathExists; set => Dialog.CheckPathExists = value; }
        public bool ValidateNames { get => Dialog.ValidateNames; set => Dialog.ValidateNames = value; }

        public bool? ShowDialog() => Dialog.ShowDialog();
    }

    public class VistaOpenFileDialog : VistaFileDialog
    {
        public VistaOpenFileDialog() : base(new Win32.OpenFileDialog()) { }

        public bool Multiselect { get => ((Win32.OpenFileDialog)Dialog).Multiselect; set => ((Win32.OpenFileDialog)Dialog).Multiselect = value; }
    }

    public class VistaSaveFileDialog : VistaFileDialog
    {
        public VistaSaveFileDialog() : base(new Win32.SaveFileDialog()) { }

        public bool OverwritePrompt { get => ((Win32.SaveFileDialog)Dialog).OverwritePrompt; set => ((Win32.SaveFileDialog)Dialog).OverwritePrompt = value; }
        public bool CreatePrompt { get => ((Win32.SaveFileDialog)Dialog).CreatePrompt; set => ((Win32.SaveFileDialog)Dialog).CreatePrompt = value; }
    }

    public class VistaFolderBrowserDialog
    {
        public string Description { get; set; }
        /// <summary>
        /// This stub stores the flag but never reads it, whereas Ookii uses Description as the
        /// dialog title when it is set.
        /// </summary>
        public bool UseDescriptionForTitle { get; set; }
        public string SelectedPath { get; set; }
        public bool ShowNewFolderButton { get; set; } = true;

        public bool? ShowDialog()
        {
            // WinForms' dialog has no title bar text of its own; the description shows above the folder tree.
            using (var dialog = new WinForms.FolderBrowserDialog { Description = Description ?? "", SelectedPath = SelectedPath ?? "", ShowNewFolderButton = ShowNewFolderButton })
            {
                if (dialog.ShowDialog() != WinForms.DialogResult.OK) return false;
                SelectedPath = dialog.SelectedPath;
                return true;
            }
        }
    }

    // Named by a using alias in OptionsWindow.Connect.cs; nothing creates or calls it.
    public class TaskDialog { }
}
