using System.Diagnostics;
using System.Windows.Controls;

namespace DashBar.Classes.modules {
    /// <summary>
    /// Interaction logic for CpuFreqControl.xaml
    /// </summary>
    public partial class CpuFreqControl : UserControl, DashBar.Classes.controls.IBaseControl {
        PerformanceCounter frequency, performance;

        public CpuFreqControl () {
            InitializeComponent();
        }

        /// <summary>
        /// "Processor Frequency" is the rated clock in MHz and "% Processor Performance" how much of
        /// it the processor runs at now, so 2400 MHz at 125% shows 3000 MHz.
        /// </summary>
        public void Tick () {
            txtFreq.Text = (int)(frequency.NextValue() * performance.NextValue() / 100) + " MHz";
        }

        public void Init () {
            frequency = new PerformanceCounter("Processor Information", "Processor Frequency", "_Total");
            performance = new PerformanceCounter("Processor Information", "% Processor Performance", "_Total");

            // Takes one sample at setup, since a rate counter reads 0 on its first sample.
            performance.NextValue();
        }

        public void Dispose () {
            frequency.Dispose();
            performance.Dispose();
        }
    }
}
