// Stand-in for LogicNP's ShellObjects app bar, which no registry serves. It registers no Windows
// shell app bar: it only places the host window along an edge of the docking screen's working
// area and keeps it on top when asked. AutoHide, AutoHiddenAppBarSize and AutoHideShowDelay are
// kept only.
using System.Windows;

namespace LogicNP.ShellObjects
{
    public enum DockingEdges
    {
        Left,
        Top,
        Right,
        Bottom,
        None
    }

    public class ShellAppBarWPF
    {
        Window hostWindow;
        DockingEdges dockingEdge = DockingEdges.None;
        bool alwaysOnTop;

        public Window HostWindow
        {
            get { return hostWindow; }
            set { hostWindow = value; place(); }
        }

        public DockingEdges DockingEdge
        {
            get { return dockingEdge; }
            set { dockingEdge = value; place(); }
        }

        public bool AlwaysOnTop
        {
            get { return alwaysOnTop; }
            set { alwaysOnTop = value; place(); }
        }

        public System.Drawing.Size AutoHiddenAppBarSize { get; set; }
        public bool AutoHide { get; set; }
        public int AutoHideShowDelay { get; set; }
        public System.Windows.Forms.Screen DockingScreen { get; set; }

        /// <summary>
        /// Full width along Top and Bottom, full height along Left and Right; None leaves the
        /// window where it is. Without a host window the values are only kept.
        /// </summary>
        void place()
        {
            if (hostWindow == null)
            {
                return;
            }
            hostWindow.Topmost = alwaysOnTop;
            if (dockingEdge == DockingEdges.None)
            {
                return;
            }
            System.Drawing.Rectangle area = DockingScreen.WorkingArea;
            if (dockingEdge == DockingEdges.Top || dockingEdge == DockingEdges.Bottom)
            {
                hostWindow.Left = area.Left;
                hostWindow.Width = area.Width;
                hostWindow.Top = dockingEdge == DockingEdges.Top ? area.Top : area.Bottom - hostWindow.Height;
            }
            else
            {
                hostWindow.Top = area.Top;
                hostWindow.Height = area.Height;
                hostWindow.Left = dockingEdge == DockingEdges.Left ? area.Left : area.Right - hostWindow.Width;
            }
        }
    }
}
