// Stand-in for the namespace TelraRix.WPF.TaskbarNotification (the program's own copy of the WPF NotifyIcon
// library), which SearchEngineInfo.cs imports without using any of its types.
namespace TelraRix.WPF.TaskbarNotification
{
    // Nothing from this namespace is called; this type only makes the imported namespace exist.
    internal static class NamespaceMarker { }
}
