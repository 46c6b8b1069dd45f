/*
 * Shows used or free physical memory in megabytes on a slider and in text. Init sets up the
 * Available MBytes counter, reads the total RAM and uses it as the slider maximum. Each Tick reads
 * the counter and, unless ShowFree is set, subtracts it from the total to get used memory.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;

namespace DashBar.Classes.controls
{
    /// <summary>
    /// Interaction logic for MemoryControl.xaml
    /// </summary>
    public partial class MemoryControl : UserControl, IBaseControl
    {
        long totalMemory;

        PerformanceCounter memoryCounter;

        public bool ShowFree { get; set; }

        public MemoryControl()
        {
            InitializeComponent();
        }

        private int totalHits = 0;
        private long getTotalRam()
        {

            var computerInfo = new Microsoft.VisualBasic.Devices.ComputerInfo();

            // The byte total is divided by 1000 twice, so 8,000,000,000 bytes gives 8000.
            return (long)computerInfo.TotalPhysicalMemory/1000/1000;
        }

        public long getMemoryCounter()
        {
            // RawValue reads the current count directly, with no second sample needed.
            return memoryCounter.RawValue;
        }

        public void Tick()
        {
            long val = getMemoryCounter();
            if (!ShowFree)
            {
                val = totalMemory - val;
            }

            sldMemory.Value = val;

            txtMemory.Text = val + "Mb";

        }

        public void Init()
        {
            memoryCounter = new PerformanceCounter();

            memoryCounter.CategoryName = "Memory";
            memoryCounter.CounterName = "Available MBytes";

            totalMemory = getTotalRam();

            sldMemory.Maximum = totalMemory;
        }

        public void Dispose()
        {
            memoryCounter.Dispose();
        }
    }
}
