using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using Microsoft.Windows.Controls;
using TelraRix;
using Properties = TelraRix.Properties;

namespace Views
{
    public partial class MainWindow2 : MainWindow5
    {
        /// <summary>
        /// Shared by the insert and update actions so both act on the same selector and window.
        /// </summary>
        private sealed class ListViewContext
        {
            public MainWindow2 Owner;
            public Selector ListView;
        }

        private sealed class RoverInsertAction
        {
            public ListViewContext Context;
            public RoverData Rover;

            public void InsertRover()
            {
                if (Application.Current == null || Application.Current.MainWindow == null) return;

                // Selection is set before processing so the list shows the rover being acted on,
                // and the poll timer starts only after processing.
                Context.ListView.SelectedItem = Rover;
                Context.Owner.SelectRover(Rover);
                Context.Owner.StartPollTimer();
            }
        }

        private sealed class RoverUpdateAction
        {
            public ListViewContext Context;
            public RoverData Rover;

            public void UpdateRover()
            {
                // Same order as InsertRover: select, process, then start the poll timer.
                if (Application.Current == null || Application.Current.MainWindow == null) return;

                Context.ListView.SelectedItem = Rover;
                Context.Owner.SelectRover(Rover);
                Context.Owner.StartPollTimer();
            }
        }

        /// <summary>
        /// Wraps an Action so it can be queued as a method.
        /// </summary>
        private sealed class DispatcherCall
        {
            public Action Callback;

            public void InvokeCallback()
            {
                // Callback must be non-null. It is not checked here.
                Callback();
            }
        }

    }
}
