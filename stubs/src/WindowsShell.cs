// Stand-in for the WPF Shell Integration Library's jump lists (Microsoft.Windows.Shell): JumpList,
// JumpItem and JumpTask kept over WPF 4's System.Windows.Shell jump list attached to the application.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Sys = System.Windows.Shell;

namespace Microsoft.Windows.Shell
{
    public abstract class JumpItem
    {
        internal JumpItem() { }

        public string CustomCategory { get; set; }

        internal abstract Sys.JumpItem ToSystem();
    }

    public class JumpTask : JumpItem
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string ApplicationPath { get; set; }
        public string IconResourcePath { get; set; }
        public int IconResourceIndex { get; set; }

        internal override Sys.JumpItem ToSystem() => new Sys.JumpTask
        {
            Title = Title, Description = Description, ApplicationPath = ApplicationPath,
            IconResourcePath = IconResourcePath, IconResourceIndex = IconResourceIndex, CustomCategory = CustomCategory,
        };
    }

    public sealed class JumpList
    {
        private static readonly ConditionalWeakTable<Sys.JumpList, JumpList> Wrappers = new ConditionalWeakTable<Sys.JumpList, JumpList>();
        private readonly Sys.JumpList _list;

        // A list declared in markup; GetJumpList returns this same wrapper once it is set.
        public JumpList()
        {
            _list = new Sys.JumpList();
            Wrappers.Add(_list, this);
        }

        public List<JumpItem> JumpItems { get; } = new List<JumpItem>();

        public bool ShowRecentCategory { get => _list.ShowRecentCategory; set => _list.ShowRecentCategory = value; }

        public bool ShowFrequentCategory { get => _list.ShowFrequentCategory; set => _list.ShowFrequentCategory = value; }

        // The list attached to the application, or null when it has none (as with WPF's own).
        public static JumpList GetJumpList(Application application)
        {
            var list = Sys.JumpList.GetJumpList(application);
            return list != null && Wrappers.TryGetValue(list, out var wrapper) ? wrapper : null;
        }

        public static void SetJumpList(Application application, JumpList value) => Sys.JumpList.SetJumpList(application, value?._list);

        public void Apply()
        {
            _list.JumpItems.Clear();
            _list.JumpItems.AddRange(JumpItems.Where(item => item != null).Select(item => item.ToSystem()));
            _list.Apply();
        }
    }
}
