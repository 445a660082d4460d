// Stand-in for com.jjoe64.graphview.GraphView (Xamarin binding Com.Jjoe64.Graphview): a view holding
// line series, a viewport (axis bounds) and a grid label renderer (axis titles, label formatter, grid
// style). TakeSnapshot draws the graph as GraphView would show it, with ZedGraph, into a Bitmap of the
// view's size.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Com.Jjoe64.Graphview.Helper;
using Com.Jjoe64.Graphview.Series;
using ZedGraph;
using DataPoint = Com.Jjoe64.Graphview.Series.DataPoint;

namespace Com.Jjoe64.Graphview
{
    [Register("com/jjoe64/graphview/GraphView", DoNotGenerateAcw = true)]
    public class GraphView : Android.Views.View
    {
        private readonly List<LineGraphSeries> series = new List<LineGraphSeries>();

        public GraphView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Viewport = new Viewport(this);
        }

        public Viewport Viewport { get; }

        public GridLabelRenderer GridLabelRenderer { get; } = new GridLabelRenderer();

        /// <summary>The series shown, in the order added.</summary>
        internal LineGraphSeries[] Series
        {
            get { lock (series) return series.ToArray(); }
        }

        public void AddSeries(LineGraphSeries s)
        {
            s.Attach(this);
            lock (series)
                series.Add(s);
        }

        public void RemoveSeries(LineGraphSeries s)
        {
            lock (series)
                series.Remove(s);
            s.Detach(this);
        }

        public void RemoveAllSeries()
        {
            foreach (LineGraphSeries s in Series)
                RemoveSeries(s);
        }

        /// <summary>The graph drawn into a bitmap of the view's size: the size its layout gives it, else
        /// (the stand-in lays no views out) the width it fills and half that as height.</summary>
        public Android.Graphics.Bitmap TakeSnapshot()
        {
            int width = LayoutParameters?.Width > 0 ? LayoutParameters.Width : Width;
            int height = LayoutParameters?.Height > 0 ? LayoutParameters.Height : width / 2;
            var pane = new GraphPane(new RectangleF(0, 0, width, height), "", GridLabelRenderer.HorizontalAxisTitle ?? "", GridLabelRenderer.VerticalAxisTitle ?? "");
            pane.Title.IsVisible = false;
            pane.Legend.IsVisible = false;
            pane.Border.IsVisible = false;
            pane.Chart.Border.IsVisible = false;
            foreach (LineGraphSeries s in Series)
            {
                DataPoint[] data = s.Data;
                System.Drawing.Color color = System.Drawing.Color.FromArgb(s.Color);
                LineItem curve = pane.AddCurve("", data.Select(p => p.GetX()).ToArray(), data.Select(p => p.GetY()).ToArray(), color,
                    s.DrawDataPoints ? SymbolType.Circle : SymbolType.None);
                curve.Line.Width = Math.Max(1, s.Thickness / 2f);
                curve.Symbol.Fill = new Fill(color);
            }
            double minX = Viewport.GetMinX(false), maxX = Viewport.GetMaxX(false), minY = Viewport.GetMinY(false), maxY = Viewport.GetMaxY(false);
            if (maxX > minX)
            {
                pane.XAxis.Scale.Min = minX;
                pane.XAxis.Scale.Max = maxX;
            }
            if (maxY > minY)
            {
                pane.YAxis.Scale.Min = minY;
                pane.YAxis.Scale.Max = maxY;
            }
            bool horizontalOnly = GridLabelRenderer.Style == GridLabelRenderer.GridStyle.Horizontal;
            pane.YAxis.MajorGrid.IsVisible = true;
            pane.XAxis.MajorGrid.IsVisible = !horizontalOnly;
            ILabelFormatter formatter = GridLabelRenderer.LabelFormatter;
            if (formatter is StaticLabelsFormatter labels && labels.VerticalLabels?.Length > 1 && maxY > minY)
                pane.YAxis.Scale.MajorStep = (maxY - minY) / (labels.VerticalLabels.Length - 1);
            if (formatter != null)
            {
                pane.XAxis.ScaleFormatEvent += (p, axis, value, index) => formatter.FormatLabel(value, true);
                pane.YAxis.ScaleFormatEvent += (p, axis, value, index) => formatter.FormatLabel(value, false);
            }
            var pixels = new int[width * height];
            using (var image = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
            {
                using (Graphics g = Graphics.FromImage(image))
                {
                    g.Clear(System.Drawing.Color.White);
                    pane.AxisChange(g);
                    pane.Draw(g);
                }
                var data = image.LockBits(new Rectangle(0, 0, width, height), System.Drawing.Imaging.ImageLockMode.ReadOnly, image.PixelFormat);
                for (int row = 0; row < height; row++)
                    System.Runtime.InteropServices.Marshal.Copy(data.Scan0 + row * data.Stride, pixels, row * width, width);
                image.UnlockBits(data);
            }
            Android.Graphics.Bitmap bitmap = Android.Graphics.Bitmap.CreateBitmap(width, height, Android.Graphics.Bitmap.Config.Argb8888);
            bitmap.SetPixels(pixels, 0, width, 0, 0, width, height);
            return bitmap;
        }
    }

    /// <summary>Turns an axis value into its label.</summary>
    [Register("com/jjoe64/graphview/LabelFormatter", DoNotGenerateAcw = true)]
    public interface ILabelFormatter : IJavaObject
    {
        string FormatLabel(double value, bool isValueX);
    }

    [Register("com/jjoe64/graphview/GridLabelRenderer", DoNotGenerateAcw = true)]
    public class GridLabelRenderer : Java.Lang.Object
    {
        public string HorizontalAxisTitle { get; set; }

        public string VerticalAxisTitle { get; set; }

        /// <summary>Null: the values themselves.</summary>
        public ILabelFormatter LabelFormatter { get; set; }

        internal GridStyle Style { get; private set; } = GridStyle.Both;

        public void SetGridStyle(GridStyle gridStyle) => Style = gridStyle;

        public enum GridStyle
        {
            /// <summary>Lines at the labels of both axes (GraphView's default).</summary>
            Both,
            /// <summary>Only the lines across, at the vertical axis' labels.</summary>
            Horizontal,
        }
    }

    /// <summary>The visible range of the axes: set by hand (when the bounds are manual) or the range of
    /// all the series' data.</summary>
    [Register("com/jjoe64/graphview/Viewport", DoNotGenerateAcw = true)]
    public class Viewport : Java.Lang.Object
    {
        private readonly GraphView graph;
        private double minX, maxX, minY, maxY;

        internal Viewport(GraphView graph)
        {
            this.graph = graph;
        }

        public bool XAxisBoundsManual { get; set; }

        public bool YAxisBoundsManual { get; set; }

        public bool Scalable { get; set; }

        private bool scalableY, scrollableY;

        public void SetScalableY(bool scalable) => scalableY = scalable;

        public void SetScrollableY(bool scrollable) => scrollableY = scrollable;

        public void SetMinX(double x) => minX = x;

        public void SetMaxX(double x) => maxX = x;

        public void SetMinY(double y) => minY = y;

        public void SetMaxY(double y) => maxY = y;

        /// <summary>The left bound: of all data (completeRange), else of the view (the one set when manual).</summary>
        public double GetMinX(bool completeRange) => !completeRange && XAxisBoundsManual ? minX : DataRange(p => p.GetX()).Min;

        public double GetMaxX(bool completeRange) => !completeRange && XAxisBoundsManual ? maxX : DataRange(p => p.GetX()).Max;

        internal double GetMinY(bool completeRange) => !completeRange && YAxisBoundsManual ? minY : DataRange(p => p.GetY()).Min;

        internal double GetMaxY(bool completeRange) => !completeRange && YAxisBoundsManual ? maxY : DataRange(p => p.GetY()).Max;

        private (double Min, double Max) DataRange(Func<DataPoint, double> value)
        {
            double[] all = graph.Series.SelectMany(s => s.Data).Select(value).ToArray();
            return all.Length == 0 ? (0, 0) : (all.Min(), all.Max());
        }

        /// <summary>Moves the visible x range to the end of the data, keeping its width (manual bounds).</summary>
        internal void ScrollToEnd()
        {
            if (!XAxisBoundsManual)
                return;
            double width = maxX - minX;
            maxX = DataRange(p => p.GetX()).Max;
            minX = maxX - width;
        }

        /// <summary>Told when scrolling or scaling changes the x bounds.</summary>
        public IOnXAxisBoundsChangedListener OnXAxisBoundsChangedListener { get; set; }

#pragma warning disable CS0067 // raised by scroll and scale gestures, which the stand-in's touches (taps) never make
        public event EventHandler<XAxisBoundsChangedEventArgs> XAxisBoundsChanged;
#pragma warning restore CS0067

        /// <summary>Scroll and scale gestures on the graph. A tap moves nothing; it is taken when the
        /// viewport can be scrolled or scaled.</summary>
        public bool OnTouchEvent(Android.Views.MotionEvent e) => Scalable || scalableY || scrollableY;

        [Register("com/jjoe64/graphview/Viewport$OnXAxisBoundsChangedListener", DoNotGenerateAcw = true)]
        public interface IOnXAxisBoundsChangedListener : IJavaObject
        {
            void OnXAxisBoundsChanged(double minX, double maxX, OnXAxisBoundsChangedListenerReason reason);
        }

        public enum OnXAxisBoundsChangedListenerReason
        {
            Scale,
            Scroll,
        }

        public class XAxisBoundsChangedEventArgs : EventArgs
        {
            public XAxisBoundsChangedEventArgs(double p0, double p1, OnXAxisBoundsChangedListenerReason p2)
            {
                P0 = p0;
                P1 = p1;
                P2 = p2;
            }

            public double P0 { get; }

            public double P1 { get; }

            public OnXAxisBoundsChangedListenerReason P2 { get; }
        }
    }
}

namespace Com.Jjoe64.Graphview.Series
{
    [Register("com/jjoe64/graphview/series/DataPoint", DoNotGenerateAcw = true)]
    public class DataPoint : Java.Lang.Object
    {
        private readonly double x, y;

        public DataPoint(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public double GetX() => x;

        public double GetY() => y;

        public override string ToString() => "[" + x + "/" + y + "]";
    }

    /// <summary>A line through data points ordered by x.</summary>
    [Register("com/jjoe64/graphview/series/LineGraphSeries", DoNotGenerateAcw = true)]
    public class LineGraphSeries : Java.Lang.Object
    {
        private readonly List<DataPoint> data = new List<DataPoint>();
        private readonly List<GraphView> graphs = new List<GraphView>();

        public LineGraphSeries() { }

        public LineGraphSeries(DataPoint[] data)
        {
            ResetData(data);
        }

        /// <summary>The line's colour (ARGB).</summary>
        public int Color { get; set; } = unchecked((int)0xff0077cc);

        /// <summary>The line's width in pixels.</summary>
        public int Thickness { get; set; } = 5;

        /// <summary>Marks each data point with a dot.</summary>
        public bool DrawDataPoints { get; set; }

        internal DataPoint[] Data
        {
            get { lock (data) return data.ToArray(); }
        }

        /// <summary>Replaces the data; x values must not decrease.</summary>
        public void ResetData(DataPoint[] data)
        {
            for (int i = 1; i < data.Length; i++)
                if (data[i - 1].GetX() > data[i].GetX())
                    throw new Java.Lang.IllegalArgumentException("The order of the values is not correct. X-Values have to be ordered ASC. First the lowest x value and at least the highest x value.");
            lock (this.data)
            {
                this.data.Clear();
                this.data.AddRange(data);
            }
        }

        /// <summary>Adds a point at the end (its x not below the last), dropping the oldest beyond
        /// maxDataPoints; scrollToEnd moves the graphs' views to the new end.</summary>
        public void AppendData(DataPoint dataPoint, bool scrollToEnd, int maxDataPoints)
        {
            lock (data)
            {
                if (data.Count > 0 && dataPoint.GetX() < data[data.Count - 1].GetX())
                    throw new Java.Lang.IllegalArgumentException("new x-value must be greater then the last value. x-values has to be ordered in ASC.");
                if (data.Count >= maxDataPoints && data.Count > 0)
                    data.RemoveAt(0);
                data.Add(dataPoint);
            }
            if (scrollToEnd)
                lock (graphs)
                    foreach (GraphView g in graphs)
                        g.Viewport.ScrollToEnd();
        }

        internal void Attach(GraphView graph)
        {
            lock (graphs)
                graphs.Add(graph);
        }

        internal void Detach(GraphView graph)
        {
            lock (graphs)
                graphs.Remove(graph);
        }
    }
}

namespace Com.Jjoe64.Graphview.Helper
{
    /// <summary>Fixed label texts spread evenly over an axis' visible range; other axes keep their numbers.</summary>
    [Register("com/jjoe64/graphview/helper/StaticLabelsFormatter", DoNotGenerateAcw = true)]
    public class StaticLabelsFormatter : Java.Lang.Object, ILabelFormatter
    {
        private readonly GraphView graph;

        public StaticLabelsFormatter(GraphView graphView)
        {
            graph = graphView;
        }

        internal string[] VerticalLabels { get; private set; }

        public void SetVerticalLabels(string[] verticalLabels) => VerticalLabels = verticalLabels;

        public string FormatLabel(double value, bool isValueX)
        {
            if (isValueX || VerticalLabels == null || VerticalLabels.Length == 0)
                return value.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture);
            double min = graph.Viewport.GetMinY(false), range = graph.Viewport.GetMaxY(false) - min;
            int index = range == 0 ? 0 : (int)Math.Round((value - min) / range * (VerticalLabels.Length - 1));
            return VerticalLabels[Math.Max(0, Math.Min(VerticalLabels.Length - 1, index))];
        }
    }
}
