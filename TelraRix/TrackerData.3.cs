using System.Windows;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ComponentModel;
using TelraRix.Definition;
using TelraRix.Extension;

namespace TelraRix
{
#region TrackerData.cs
	public partial class TrackerData : INotifyPropertyChanged
	{
	}
#endregion
}
