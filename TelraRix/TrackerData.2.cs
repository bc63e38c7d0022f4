#region
#region Imports

using System.ComponentModel;

using TelraRix.Definition;

#endregion

#endregion

namespace TelraRix
{
    public partial class TrackerData : INotifyPropertyChanged
    {
    }
}
