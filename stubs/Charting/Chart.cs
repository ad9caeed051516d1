// Stand-in for the framework's Chart control (Mono's charting assembly throws
// NotImplementedException on ChartAreas.Add). Not a renderer: it paints its titles and each
// series' points plainly, as bars (slices for a pie) with their labels, so the computed
// figures can be seen and DrawToBitmap captures them.
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Chart : Control, ISupportInitialize
    {
        private static readonly Color[] colors = { Color.SteelBlue, Color.OrangeRed, Color.SeaGreen, Color.Goldenrod, Color.MediumPurple, Color.Gray };

        public Chart() { BackColor = Color.White; DoubleBuffered = true; ResizeRedraw = true; }

        public ChartAreaCollection ChartAreas { get; } = new ChartAreaCollection();
        public LegendCollection Legends { get; } = new LegendCollection();
        public SeriesCollection Series { get; } = new SeriesCollection();
        public TitleCollection Titles { get; } = new TitleCollection();
        public object DataSource { get; set; }

        // The stand-in keeps no automatic axis values, so there is nothing to reset.
        public void ResetAutoValues() { }
        public void BeginInit() { }
        public void EndInit() { }

        private static string PointText(Series s, DataPoint p) =>
            new[] { p.Label, s.Label, p.LegendText, p.AxisLabel }.FirstOrDefault(t => !string.IsNullOrEmpty(t)) ?? "";

        /// <summary>
        /// Unlike the library's Chart, this paint ignores Area3DStyle, axis label formats, legend
        /// placement and smart labels, and it reads only each point's first Y value.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Font font = Font;
            float y = 2, lh = font.GetHeight(g) + 2;
            foreach (Title t in Titles)
            {
                g.DrawString(t.Text, font, Brushes.Black, (Width - g.MeasureString(t.Text, font).Width) / 2, y);
                y += lh;
            }
            // Only the first chart area's axis titles are drawn here, as plain text lines above
            // and below the plot.
            if (ChartAreas.Count > 0 && ChartAreas[0].AxisY.Title != "")
            {
                g.DrawString(ChartAreas[0].AxisY.Title, font, Brushes.Black, 2, y);
                y += lh;
            }
            var plot = new RectangleF(4, y, Width - 8, Height - y - lh - 4);
            if (plot.Width < 2 || plot.Height < 2) return;

            if (Series.Count > 0 && Series[0].ChartType == SeriesChartType.Pie)
            {
                Series s = Series[0];
                double sum = s.Points.Sum(p => Math.Abs(p.YValues[0]));
                float d = Math.Min(plot.Width / 2, plot.Height), a = -90;
                for (int i = 0; i < s.Points.Count; i++)
                {
                    DataPoint p = s.Points[i];
                    float sweep = sum > 0 ? (float)(360 * Math.Abs(p.YValues[0]) / sum) : 0;
                    using (var b = new SolidBrush(colors[i % colors.Length]))
                    {
                        g.FillPie(b, plot.X, plot.Y, d, d, a, sweep);
                        g.FillRectangle(b, plot.X + d + 8, plot.Y + i * lh + 3, lh - 6, lh - 6);
                    }
                    g.DrawString(PointText(s, p), font, Brushes.Black, plot.X + d + lh + 6, plot.Y + i * lh);
                    a += sweep;
                }
            }
            else
            {
                var bars = Series.SelectMany((s, i) => s.Points.Select(p => new { s, i, p })).ToList();
                if (bars.Count == 0) return;
                double max = Math.Max(bars.Max(b => b.p.YValues[0]), 0);
                float w = plot.Width / bars.Count;
                for (int k = 0; k < bars.Count; k++)
                {
                    var b = bars[k];
                    float h = max > 0 ? (float)(Math.Max(b.p.YValues[0], 0) / max * (plot.Height - lh)) : 0;
                    using (var br = new SolidBrush(colors[b.i % colors.Length]))
                        g.FillRectangle(br, plot.X + k * w + 1, plot.Bottom - h, Math.Max(w - 2, 1), h);
                    string label = PointText(b.s, b.p);
                    if (label != "")
                        g.DrawString(label, font, Brushes.Black, plot.X + k * w, plot.Bottom - h - lh);
                }
                g.DrawLine(Pens.Black, plot.X, plot.Bottom, plot.Right, plot.Bottom);
            }
            string legend = string.Join("   ", Series.Where(s => s.ChartType != SeriesChartType.Pie).Select(s => s.LegendText != "" ? s.LegendText : s.Name));
            if (ChartAreas.Count > 0 && ChartAreas[0].AxisX.Title != "") legend = ChartAreas[0].AxisX.Title + "   " + legend;
            g.DrawString(legend, font, Brushes.Black, 4, Height - lh);
        }
    }
}
