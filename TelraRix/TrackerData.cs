/*
 * Holds three boolean flags, Incomplete, Success and Present, each backed by a private field that
 * starts false. Every setter stores the new value first and then passes the property's name to
 * NotifyPropertyChanged.
 */
using System.ComponentModel;
using System.Windows;

namespace TelraRix
{
    public partial class TrackerData : INotifyPropertyChanged
    {
        #region delegates
        /// <summary>
        /// Required by INotifyPropertyChanged; it is null until a handler subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion delegates

        #region private attributes
        private bool _success = false;
        private bool _incomplete = false;
        private bool _present = false;
        #endregion

        #region public attributes
        public bool Incomplete
        {
            get { return _incomplete; }
            set
            {
                // The value is stored before notifying, so a handler reading Incomplete sees the
                // new value. Notification fires on every assignment, even an unchanged one.
                _incomplete = value;
                NotifyPropertyChanged("Incomplete");
            }
        }
        public bool Success
        {
            get { return _success; }
            set
            {
                _success = value;
                // The string must match the property name exactly, or listeners keyed on "Success"
                // get no update.
                NotifyPropertyChanged("Success");
            }
        }
        public bool Present
        {
            get { return _present; }
            set
            {
                _present = value;
                NotifyPropertyChanged("Present");
            }
        }
        #endregion
    }
}
