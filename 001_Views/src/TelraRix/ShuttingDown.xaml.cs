using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Animation;
using Views;

namespace TelraRix
{
    public partial class ShuttingDown : Window
    {
        public bool closing = false;

        public ShuttingDown()
        {
            AppActions.LogUiEvent("Shutting Down Loaded", null);

            InitializeComponent();

            Closing += Window_Closing;

            Icon = AppActions.LoadDefaultImage();
        }

        public void SavingTrf(int torrentsCount)
        {
            Duration animationDuration = ((TelraRixApp)Application.Current).IsInitialized ?
                new Duration(System.TimeSpan.FromSeconds(0.0005 * torrentsCount + 1)) :
                new Duration(System.TimeSpan.FromSeconds(0.00025 * torrentsCount + 1));
            DoubleAnimation animation = new DoubleAnimation(100, animationDuration);

            headerText.Text = "Saving log...";

            savingProgress.IsIndeterminate = false;
            savingProgress.Value = 0;

            savingProgress.BeginAnimation(System.Windows.Controls.ProgressBar.ValueProperty, animation);
            savingProgress.ValueChanged += ProgressBar_ValueChanged;
        }

        void ProgressBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (savingProgress.Value == 100)
            {
                savingProgress.IsIndeterminate = true;
                countText.Visibility = Visibility.Visible;
            }
        }

        void Window_Closing(object sender, CancelEventArgs e)
        {
            if (Application.Current == null || Application.Current.MainWindow is null) return;

            AppActions.LogUiEvent("Closing Shut Down", null);
            if (closing) return;

            e.Cancel = true;
        }
    }
}
