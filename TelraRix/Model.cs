/*
 * Holds the app's saved screen state: a list of rovers and the selected row of two list views,
 * marked with XmlElement so XmlSerializer can write and read it. Only the Rovers setter raises
 * PropertyChanged, when a different collection is assigned. The index setters raise no event.
 * Changes to items inside the collection come through ObservableCollection's own
 * CollectionChanged. The static helpers at the end are separate one-line wrappers for a UI event,
 * a response field and a request setting.
 */
using System.Collections.ObjectModel; //ObservableCollection
using System.Collections.Specialized; //CollectionChanged
using System.Xml.Serialization; //XmlElementAttribute
using TelraRix.Definition;
using System.ComponentModel; //INotifyPropertyChanged

namespace TelraRix
{
    /// <summary>
    /// The Model of the app.  The model-view-controller structure has data encapsulated with events associated with changes.
    /// </summary>
    public class Model : INotifyPropertyChanged
    {
        ObservableCollection<RoverData> _rovers;
        /// <summary>
        /// A value of -1 means no row is selected, so a new model starts with nothing selected in
        /// either list.
        /// </summary>
        int _lvRoversSelectedIndex = -1, _lvTorrentsSelectedIndex = -1;


        #region CONSTRUCTION

        public Model() { }

        #endregion



        #region PROPERTIES

        [XmlElement]
        public int lvRoversSelectedIndex
        {
            get { return _lvRoversSelectedIndex; }
            set { _lvRoversSelectedIndex = value; }
        }

        [XmlElement]
        public int lvTorrentsSelectedIndex
        {
            get { return _lvTorrentsSelectedIndex; }
            set { _lvTorrentsSelectedIndex = value; }
        }

        [XmlElement]
        public ObservableCollection<RoverData> Rovers
        {
            // Created on first read, so this getter never returns null, even after null was
            // assigned.
            get { if (_rovers == null) _rovers = new ObservableCollection<RoverData>(); return _rovers; }
            set
            {
                // This is a reference comparison, so assigning the same instance again raises no
                // event.
                if (_rovers != value)
                {
                    _rovers = value;
                    RaisePropertyChanged("Rovers");
                }
            }
        }
        #endregion




        #region PROPERTY CHANGED
        public event PropertyChangedEventHandler PropertyChanged;
        void RaisePropertyChanged(string caller)
        {
            // With no subscribers the event field is null, and invoking it would throw.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(caller));
        }
        #endregion

        internal static void AddLostFocusHandler(global::System.Windows.UIElement element, global::System.Windows.RoutedEventHandler handler, int key1, int key2)
        {
            // Adds the handler to the element's LostFocus event.
            element.LostFocus += handler;
        }

        internal static global::System.TimeSpan GetTrialLength(global::TelraRix.Definition.ConnectResponse response, int key1, int key2)
        {
            // Passes back the trial length carried in the connect response.
            return response.TrialLength;
        }

        internal static void SetAllowAutoRedirect(global::System.Net.HttpWebRequest request, bool value, int key1, int key2)
        {
            // Sets whether the request follows HTTP redirects by itself.
            request.AllowAutoRedirect = value;
        }
    }
}
