// Stand-in for the Ookii.Dialogs library (Ookii.Dialogs.Wpf): the Vista-style file and folder dialogs
// on top of Microsoft.Win32's file dialogs and WinForms' FolderBrowserDialog, and TaskDialog on MessageBox.
using System.Collections.ObjectModel;
using System.Linq;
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

    public enum ButtonType { Custom, Ok, Yes, No, Cancel, Retry, Close }

    public class TaskDialogButton
    {
        public TaskDialogButton(ButtonType type) { ButtonType = type; }
        public ButtonType ButtonType { get; }
    }

    public class TaskDialog
    {
        public string WindowTitle { get; set; }
        public string MainInstruction { get; set; }
        public string Content { get; set; }
        public Collection<TaskDialogButton> Buttons { get; } = new Collection<TaskDialogButton>();

        public TaskDialogButton ShowDialog()
        {
            bool has(ButtonType t) => Buttons.Any(b => b.ButtonType == t);
            var buttons = has(ButtonType.Yes) || has(ButtonType.No)
                ? (has(ButtonType.Cancel) ? MessageBoxButton.YesNoCancel : MessageBoxButton.YesNo)
                : (has(ButtonType.Cancel) ? MessageBoxButton.OKCancel : MessageBoxButton.OK);
            string text = string.IsNullOrEmpty(MainInstruction) ? Content : string.IsNullOrEmpty(Content) ? MainInstruction : MainInstruction + "\n\n" + Content;
            var result = MessageBox.Show(text ?? "", WindowTitle ?? "", buttons);
            var type = result == MessageBoxResult.Yes ? ButtonType.Yes : result == MessageBoxResult.No ? ButtonType.No
                : result == MessageBoxResult.Cancel ? ButtonType.Cancel : has(ButtonType.Close) && !has(ButtonType.Ok) ? ButtonType.Close : ButtonType.Ok;
            return Buttons.FirstOrDefault(b => b.ButtonType == type);
        }
    }
}
