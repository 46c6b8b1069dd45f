/*
 * Defines the edge values Left, Top, Right and Bottom as 0 to 3 and None as 4, with each number
 * set explicitly.
 */
using Microsoft.Win32;
using System.Drawing.Printing;
using System.Media;
using System.Windows;
using System.Windows.Media.Animation;
using DashBar.Properties;

namespace DashBar.Classes
{
    public enum ABEdge
    {
        Left = 0,
        Top = 1,
        Right = 2,
        Bottom = 3,
        None = 4
    }
}
