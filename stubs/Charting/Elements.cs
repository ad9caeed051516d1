// Stand-in for the framework's charting types (Mono's charting assembly throws
// NotImplementedException as soon as a ChartArea is added). The elements only hold what the
// program puts in them; Chart.cs paints them plainly.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// Only three chart types exist here, against the library's many, so their numeric values
    /// differ, though Column stays the default as in the library.
    /// </summary>
    public enum SeriesChartType { Column, Line, Pie }
    public enum AxisEnabled { Auto, True, False }
    public enum LabelOutsidePlotAreaStyle { Partial, Yes, No }
    [Flags] public enum LabelAlignmentStyles { Top = 1, Bottom = 2, Right = 4, Left = 8 }

    public class NamedCollection<T> : Collection<T> where T : class
    {
        private readonly Func<T, string> name;
        internal NamedCollection(Func<T, string> name) { this.name = name; }
        public T this[string key]
        {
            get { int i = IndexOf(key); if (i < 0) throw new ArgumentException("No element named " + key); return this[i]; }
        }
        public int IndexOf(string key)
        {
            for (int i = 0; i < Count; i++) if (name(this[i]) == key) return i;
            return -1;
        }
    }

    public class ChartAreaCollection : NamedCollection<ChartArea> { public ChartAreaCollection() : base(a => a.Name) { } }
    public class LegendCollection : NamedCollection<Legend> { public LegendCollection() : base(l => l.Name) { } }
    public class TitleCollection : Collection<Title>
    {
        public Title Add(string text) { var t = new Title { Text = text }; Add(t); return t; }
    }
    public class SeriesCollection : NamedCollection<Series>
    {
        public SeriesCollection() : base(s => s.Name) { }
        public Series Add(string name) { var s = new Series(name); Add(s); return s; }
    }

    public class ChartArea
    {
        public string Name { get; set; }
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public ChartArea3DStyle Area3DStyle { get; } = new ChartArea3DStyle();
    }
    /// <summary>
    /// Rotation and Inclination start at 0 in this stub, while the library's 3D style starts both
    /// at 30.
    /// </summary>
    public class ChartArea3DStyle
    {
        public bool Enable3D { get; set; }
        public int Rotation { get; set; }
        public int Inclination { get; set; }
    }
    public class Axis
    {
        public AxisEnabled Enabled { get; set; }
        public string Title { get; set; } = "";
        public LabelStyle LabelStyle { get; } = new LabelStyle();
    }
    public class LabelStyle { public string Format { get; set; } = ""; }
    public class Legend { public string Name { get; set; } }
    public class Title { public string Text { get; set; } = ""; }
    public class SmartLabelStyle
    {
        public LabelOutsidePlotAreaStyle AllowOutsidePlotArea { get; set; }
        public bool IsMarkerOverlappingAllowed { get; set; }
        public LabelAlignmentStyles MovingDirection { get; set; }
    }

    public class Series
    {
        private readonly Dictionary<string, string> custom = new Dictionary<string, string>();
        public Series() { }
        public Series(string name) { Name = name; }
        public string Name { get; set; }
        public string ChartArea { get; set; }
        public string Legend { get; set; }
        public SeriesChartType ChartType { get; set; }
        public string Label { get; set; } = "";
        public string LegendText { get; set; } = "";
        public int BorderWidth { get; set; } = 1;
        public DataPointCollection Points { get; } = new DataPointCollection();
        public SmartLabelStyle SmartLabelStyle { get; } = new SmartLabelStyle();
        public string this[string property]
        {
            get { custom.TryGetValue(property, out string v); return v; }
            set { if (value == null) custom.Remove(property); else custom[property] = value; }
        }
    }

    public class DataPoint
    {
        public double XValue { get; set; }
        public double[] YValues { get; set; }
        public string Label { get; set; } = "";
        public string LegendText { get; set; } = "";
        public string AxisLabel { get; set; } = "";
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        private static double Num(object v) => v is DateTime d ? d.ToOADate() : Convert.ToDouble(v);
        /// <summary>
        /// The library's Add returns the new DataPoint, while this stub returns its index and
        /// numbers X from 1.
        /// </summary>
        public int Add(params double[] y) { Add(new DataPoint { XValue = Count + 1, YValues = y }); return Count - 1; }
        public int AddY(object y) => Add(Num(y));
        public int AddXY(object x, object y) { Add(new DataPoint { XValue = Num(x), YValues = new[] { Num(y) } }); return Count - 1; }
    }
}
