// Stand-in for the Windows Script Host object model interop (IWshRuntimeLibrary): WshShell and shortcuts,
// late-bound to the "WScript.Shell" COM object so Save() writes a real .lnk file.
using System;
using System.Reflection;

namespace IWshRuntimeLibrary
{
    public interface WshShell
    {
        object CreateShortcut(string pathLink);
    }

    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string IconLocation { get; set; }
        void Save();
    }

    public class WshShellClass : WshShell
    {
        private readonly object _shell = Activator.CreateInstance(Type.GetTypeFromProgID("WScript.Shell", true));

        public object CreateShortcut(string pathLink) => new Shortcut(Invoke(_shell, "CreateShortcut", BindingFlags.InvokeMethod, pathLink));

        private sealed class Shortcut : IWshShortcut
        {
            private readonly object _link;

            public Shortcut(object link) { _link = link; }

            public string TargetPath { get => Get("TargetPath"); set => Set("TargetPath", value); }
            public string IconLocation { get => Get("IconLocation"); set => Set("IconLocation", value); }

            public void Save() => Invoke(_link, "Save", BindingFlags.InvokeMethod);

            private string Get(string name) => (string)Invoke(_link, name, BindingFlags.GetProperty);
            private void Set(string name, string value) => Invoke(_link, name, BindingFlags.SetProperty, value);
        }

        private static object Invoke(object target, string name, BindingFlags flags, params object[] args) =>
            target.GetType().InvokeMember(name, flags, null, target, args);
    }
}
