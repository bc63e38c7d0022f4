using System;
using System.Windows;
using System.Windows.Controls;
using Views;

namespace TelraRix
{
    /// <summary>
    /// Interaction logic for UpdateProgress.xaml
    /// </summary>
    public partial class UpdateProgress
    {
        int progress;
        int totalUpdates;

        public UpdateProgress(int totalUpdates) : base(SizeToContent.Height, false, false)
        {
            AppActions.LogUiEvent("Update Register Log", null);

            this.Icon = AppActions.LoadDefaultImage();

            this.totalUpdates = totalUpdates;

            InitializeComponent();
        }

        public void AddOneToProgress()
        {
            progress++;

            progressBar.Value = ((double)progress / totalUpdates) * 100;
                
            if (Application.Current != null && progress == totalUpdates) Application.Current.Dispatcher.BeginInvoke(new Action(closeForm));
        }

        public void FinishProgress()
        {
            progressBar.Value = 100;

            if (Application.Current != null) Application.Current.Dispatcher.BeginInvoke(new Action(finishProgress));
        }

        void closeForm()
        {
            if (Application.Current == null || Application.Current.MainWindow is null)
                return;

            Close();
        }

        void finishProgress()
        {
            if (Application.Current == null || Application.Current.MainWindow is null)
                return;

            Close();
        }
    }
}
