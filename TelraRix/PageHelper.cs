/*
 * Wraps a single page number behind a read-write property. No range check is applied, so zero or
 * negative values are stored exactly as given.
 */
using System.Windows;
using System.Xml.Serialization;


using System.Windows.Media.Animation;
using System.ServiceModel;
using Ookii.Dialogs.Wpf;
using System.Windows.Threading;
using System.Windows.Media.Effects;
using Microsoft.Win32;
using System.Net.Sockets;
using System.Timers;
using System.Windows.Controls;

namespace TelraRix
{
    public class PageHelper
    {
        #region Property Page
        private int _Page;
        public int Page
        {
            get { return _Page; }
            set { _Page = value; }
        }
        #endregion
    }
}
