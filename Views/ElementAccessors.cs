/*
 * Wraps single WPF, WCF, timer, regex and string operations in static methods that each take
 * trailing key and check integers. In AssignRequestField those integers choose which
 * ConnectRequest property receives the value; every other method performs or returns the one
 * framework call it wraps.
 */
using System.Collections;
using System.ServiceModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DalmeBex.WPF.TaskbarNotification;
using TelraRix.Definition;

namespace Views
{
    internal sealed class ElementAccessors
    {
        // Lookup tables of the column and key translations, each built once on first use.
        internal static System.Collections.Generic.Dictionary<string, int> CodeMapTwo;
        internal static System.Collections.Generic.Dictionary<string, int> CodeMapFour;
        internal static System.Collections.Generic.Dictionary<string, int> CodeMapFive;
        internal static System.Collections.Generic.Dictionary<string, int> CodeMapSix;
        internal static System.Collections.Generic.Dictionary<string, int> CodeMapSeven;
        internal static System.Collections.Generic.Dictionary<string, int> CodeMapEight;
        internal static System.Collections.Generic.Dictionary<string, int> CodeMapNine;
        internal static System.Collections.Generic.Dictionary<string, int> CodeMapTen;

        internal static IEnumerator EnumerateWindows(WindowCollection windows, int key, int check)
        {
            return windows.GetEnumerator();
        }

        internal static UIElement GetAdornedElement(Adorner adorner, int key, int check)
        {
            return adorner.AdornedElement;
        }

        /// <summary>
        /// The CaptureCollection indexer throws ArgumentOutOfRangeException when index is negative
        /// or not below captures.Count.
        /// </summary>
        internal static Capture GetCaptureAt(CaptureCollection captures, int index, int key, int check)
        {
            return captures[index];
        }

        /// <summary>
        /// Math.Round(double) rounds halves to the nearest even integer, so 2.5 gives 2 and 3.5
        /// gives 4.
        /// </summary>
        internal static double RoundValue(double value, int key, int check)
        {
            return System.Math.Round(value);
        }

        /// <summary>
        /// Adjacent separators yield empty entries: "a,,b" split on ',' gives "a", "", "b".
        /// </summary>
        internal static string[] SplitText(string text, char[] separators, int key, int check)
        {
            return text.Split(separators);
        }

        /// <summary>
        /// AdornerLayer.GetAdornerLayer returns null when no ancestor of visual has an adorner
        /// layer, so callers must check the result before adding adorners.
        /// </summary>
        internal static AdornerLayer GetAdornerLayerOf(Visual visual, int key, int check)
        {
            return AdornerLayer.GetAdornerLayer(visual);
        }

        /// <summary>
        /// Sets Language when check XOR key equals 108, otherwise Method; for example key 100 and
        /// check 8 give 100 ^ 8 = 108, so value goes to Language.
        /// </summary>
        internal static void AssignRequestField(ConnectRequest request, string value, int key, int check)
        {
            if ((check ^ key) == 108)
            {
                request.Language = value;
            }
            else
            {
                request.Method = value;
            }
        }

        internal static Version2 GetDefinitionVersion(TelraRix.Definition.DefinitionBase definition, int key, int check)
        {
            return definition.Version;
        }

        internal static int CountElements(UIElementCollection elements, int key, int check)
        {
            return elements.Count;
        }

        /// <summary>
        /// Elapsed events of a System.Timers.Timer fire on thread-pool threads, so handlers that
        /// touch WPF elements have to go through the Dispatcher.
        /// </summary>
        internal static void StartTimer(System.Timers.Timer timer, int key, int check)
        {
            timer.Start();
        }

        internal static void SetMaxBufferPoolSize(BasicHttpBinding binding, long size, int key, int check)
        {
            binding.MaxBufferPoolSize = size;
        }

        internal static void AddTrayRightMouseUpHandler(TaskbarIcon icon, RoutedEventHandler handler, int key, int check)
        {
            icon.TrayRightMouseUp += handler;
        }
    }
}
