/*
 * Shows upload and download rates for one network interface, with a tooltip listing its IPv4
 * settings. Init builds two Network Interface counters for Interface and subscribes to address
 * changes. Each Tick reads both counters and formats them; a read failure clears Interface, so
 * later Ticks show NO IF. Dispose unsubscribes and releases the counters, so Init must have run
 * first.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace DashBar.Classes.controls
{
    /// <summary>
    /// Interaction logic for DUControl.xaml
    /// </summary>
    public partial class DUControl : UserControl, IBaseControl
    {
        PerformanceCounter upstream, downstream;

        public string Interface { get; set; }

        public DUControl()
        {
            InitializeComponent();
        }

        public void updateIPInfo()
        {

            if (Interface == null)
            {
                return;
            }
            try
            {
                string ip = "";
                foreach (NetworkInterface n in NetworkInterface.GetAllNetworkInterfaces())
                {

                    // Counter instance names use square brackets where adapter descriptions use
                    // parentheses, so the brackets are mapped back before a case-insensitive
                    // compare.
                    if (n.Description.Equals(Interface.Replace("[", "(").Replace("]", ")"), StringComparison.OrdinalIgnoreCase))
                    {

                        IPInterfaceProperties properties = n.GetIPProperties();

                        foreach (UnicastIPAddressInformation ip4 in properties.UnicastAddresses)
                        {
                            if (ip4.Address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                // Each IPv4 address rebuilds ip from scratch, so with several IPv4
                                // addresses only the last one is shown.
                                ip = n.Description + "\n";
                                ip += "ip: " + ip4.Address.ToString();
                                if (properties.GetIPv4Properties().IsDhcpEnabled)
                                {
                                    ip += " (dhcp)";
                                }
                                ip += "\nmask: " + ip4.IPv4Mask;

                                if (properties.GatewayAddresses.Count > 0)
                                    ip += "\ngw: " + properties.GatewayAddresses[0].Address.ToString();
                                if (properties.DhcpServerAddresses.Count > 0)
                                    ip += "\ndhcp: " + properties.DhcpServerAddresses[0].ToString();

                            }
                        }

                    }
                }
                // If no adapter matches, the tooltip becomes an empty string.
                stck.ToolTip = ip;

            }
            catch (Exception e)
            {
                stck.ToolTip = e.Message;
            }
        }

        public void Init()
        {
            upstream = new PerformanceCounter();

            upstream.CategoryName = "Network Interface";
            upstream.CounterName = "Bytes Sent/sec";
            upstream.InstanceName = this.Interface;

            downstream = new PerformanceCounter();

            downstream.CategoryName = "Network Interface";
            downstream.CounterName = "Bytes Received/sec";
            downstream.InstanceName = this.Interface;

            NetworkChange.NetworkAddressChanged += new NetworkAddressChangedEventHandler(AddressChangedCallback);
            updateIPInfo();

        }

        private void AddressChangedCallback(object sender, EventArgs e)
        {
            // Address-change events arrive on a pool thread, so the refresh is run on the UI
            // thread, which owns stck.
            Dispatcher.Invoke(new System.Action(this.updateIPInfo));
        }
        
        /// <summary>
        /// Converts bytes per second to decimal K or M. For example, 1,234,567 becomes 1234.567 K,
        /// which is over 999, so it becomes 1.234567 M and rounds to 1.2M. 150,000 becomes 150 K,
        /// which is over 99.9, so it shows as 150K. Values past 999 M stay in M.
        /// </summary>
        private static string BytesToString(double byteCount)
        {
            string suf = "K";
            byteCount = byteCount / 1000;

            if (byteCount > 999)
            {
                byteCount /= 1000;
                suf = "M";
            }
            if (byteCount > 99.9)
            {
                byteCount = Math.Round(byteCount);
            }
            else
            {
                byteCount = Math.Round(byteCount, 1);
            }

            return byteCount.ToString() + suf;
        }

        public void Tick()
        {
            if (Interface != null)
            {
                try
                {
                    // Rate counters need two samples, so the first Tick after Init shows 0K.
                    double up = upstream.NextValue();
                    double down = downstream.NextValue();
                    txtDown.Text = BytesToString(down);
                    txtUp.Text = BytesToString(up);
                }
                catch (Exception e)
                {
                    txtDown.Text = "ERR";
                    txtUp.Text = "ERR";
                    Interface = null;
                }

            }
            else
            {
                txtDown.Text = "NO";
                txtUp.Text = "IF";
            }
        }

        /// <summary>
        /// This also takes an upstream sample, which shortens the interval measured by the next
        /// Tick.
        /// </summary>
        public int getUpstreamCounter()
        {
            return (int)this.upstream.NextValue();
        }


        public void Dispose()
        {
            // A new delegate for the same method and instance compares equal, so this removes the
            // handler added in Init.
            NetworkChange.NetworkAddressChanged -= new NetworkAddressChangedEventHandler(AddressChangedCallback);
            upstream.Dispose();
            downstream.Dispose();
        }
    }
}
