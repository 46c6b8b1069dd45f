/*
 * Draws total CPU load as text and as a history graph of 20 bars. Init creates the Processor
 * _Total counter and the bars, and fills the history with zeros. Each Tick then reads the counter
 * once, pushes the value into the history, redraws every bar, and recolours the text after a long
 * run of high load. Init must run first, because Tick, drawChart and Dispose use what it creates.
 */
using DashBar.Classes.helpers;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DashBar.Classes.modules {
    /// <summary>
    /// Interaction logic for ProcessorControl.xaml
    /// </summary>
    public partial class ProcessorControl : UserControl, DashBar.Classes.controls.IBaseControl {
        /// <summary>
        /// Count of consecutive ticks at or above 90 percent; any lower reading resets it to zero.
        /// </summary>
        int totalHits = 0;
        /// <summary>
        /// Most recent samples, oldest first. Once Init has seeded it, it holds 20 entries,
        /// matching GraphArray.
        /// </summary>
        private System.Collections.Generic.Queue<int> history = new System.Collections.Generic.Queue<int>(20);

        /// <summary>
        /// Bars spaced 3 units apart from x = 0 to x = 57, with the newest sample at the right.
        /// </summary>
        private System.Windows.Shapes.Line[] GraphArray = new System.Windows.Shapes.Line[20];

        PerformanceCounter cpuCounter;
        Style GraphColorStyle;

        public ProcessorControl () {
            InitializeComponent();
        }

        public int getCPUCounter () {
            return (int)cpuCounter.NextValue();
        }


        private void drawChart () {
            // Bar i shows b[i], so the oldest sample sits at the left. Height is 0.2 per percent
            // above a baseline at 20: 50 percent gives Y2 = 10, and 100 percent gives 0, the top.
            int[] b = history.ToArray();
            for (int i = GraphArray.Length - 1; i >= 0; i--) {
                GraphArray[i].Style = GraphColorStyle;
                GraphArray[i].Y1 = 20;
                GraphArray[i].Y2 = 20 - (b[i] * 0.2);


            }
        }

        private void drawChartLine () {
            for (int i = 9; i >= 0; i--) {
                GraphArray[i].Y1 = GraphArray[i].Y2;
                GraphArray[i].Y2 = 20 - (history.ToArray()[i] * 0.2);
            }
        }

        public void Tick () {
            // The style is looked up again on each tick, so a changed GraphColor resource shows on
            // the next redraw.
            GraphColorStyle = (Style)this.FindResource("GraphColor");

            // The first reading of a rate counter is 0, so the first tick shows 0 percent.
            int curValue = getCPUCounter();
             history.Enqueue(curValue );
            if (history.Count > GraphArray.Length) {
                history.Dequeue();
            }
            drawChart();

            if (curValue >= 90) {
                totalHits++;
                // The error colour appears on the 61st consecutive tick at 90 percent or more and
                // stays until a reading falls below 90.
                if (totalHits > 60) {
                    txtCPU.Foreground = (Brush)this.FindResource("TextErrorColor");
                }
            } else {
                totalHits = 0;
                txtCPU.Foreground = (Brush)this.FindResource("TextColor");
            }

            txtCPU.Text = curValue + "%";

        }

        public void Init () {
            cpuCounter = new PerformanceCounter();

            cpuCounter.CategoryName = "Processor";
            cpuCounter.CounterName = "% Processor Time";
            cpuCounter.InstanceName = "_Total";

            GraphColorStyle = (Style)this.FindResource("GraphColor");
            for (int i = 0; i < GraphArray.Length; i++) {
                // Seeding 20 zeros lets drawChart index all 20 entries on the first Tick.
                history.Enqueue(0);
                System.Windows.Shapes.Line line = new System.Windows.Shapes.Line();
                line.Style = GraphColorStyle;
                line.X1 = i * 3;
                line.X2 = i * 3;
                line.Y1 = 20;
                line.Y2 = 20;
                line.StrokeThickness = 2;
                GraphArray[i] = line;
                graph.Children.Add(GraphArray[i]);
            }

        }

        public void Dispose()
        {
            cpuCounter.Dispose();
        }

        private string loadProcesses () {
            var counterList = new List<PerformanceCounter>();
            var procDict = new Dictionary<string, float>();


            System.Diagnostics.Process.GetProcesses().ToList().ForEach(p => {
                using (p) {
                    if (counterList.FirstOrDefault(c => c.InstanceName == p.ProcessName) == null) {
                        counterList.Add(new PerformanceCounter("Process",
                            "% Processor Time", p.ProcessName, true));
                    }
                }
            });

            // A rate counter reads 0 on its first sample, so each is sampled once here and read
            // again a second later.
            counterList.ForEach(c => {
                try {
                    c.NextValue();
                } catch (InvalidOperationException) {
                }
            });
            System.Threading.Thread.Sleep(1000);

            counterList.ForEach(c => {
                try {
                    var curValue = c.NextValue() / Environment.ProcessorCount;
                    if (curValue == 0)
                        return;
                    procDict[c.InstanceName] = curValue;
                } catch (InvalidOperationException) {
                }
            });
            counterList.ForEach(c => c.Dispose());
            var sb = new System.Text.StringBuilder();
            procDict.OrderByDescending(d => d.Value).ToList().ForEach(d => sb.AppendFormat("{0:00.00}% - {1}", d.Value, d.Key));

            return sb.ToString();
        }

        private void StackPanel_ToolTipOpening (object sender, ToolTipEventArgs e) {
            
        }
    }
}
