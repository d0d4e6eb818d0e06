using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using torneTec.ModelDesk.RoadGenerator.GUI.Junction;
using torneTec.ModelDesk.RoadGenerator.GUI.Road;
using torneTec.ModelDesk.RoadGenerator.GUI.RoadNetwork;

namespace torneTec.ModelDesk.RoadGenerator.GUI
{
    /// <summary>
    /// A panel that draws polylines scaled to fit; redrawn on resize, on selection change and on the
    /// network's UserInterfaceUpdate.
    /// </summary>
    public abstract class ChartBase : PanelBase
    {
        /// <summary>
        /// One polyline (a single point is drawn as a dot). Select is what a click adds to the
        /// selection (null: not selectable); the line is marked while the selection holds it.
        /// </summary>
        protected record ChartLine(object Tag, object Select, IList<Point> Points);

        private const double margin = 10;
        private readonly Canvas canvas = new Canvas { ClipToBounds = true, Background = Brushes.White };
        private readonly IList selection;

        protected ChartBase(BaseViewManager manager, IList selection) : base(manager)
        {
            this.selection = selection;
            Content = canvas;
            SizeChanged += Chart_Changed;
            Loaded += Chart_Changed;
            ((INotifyCollectionChanged)selection).CollectionChanged += Chart_Changed;
        }

        /// <summary>
        /// True keeps x and y at the same scale (plan views).
        /// </summary>
        protected virtual bool KeepAspectRatio => false;

        protected abstract IEnumerable<ChartLine> GetLines();

        private void Chart_Changed(object sender, EventArgs e)
        {
            UpdatePanel();
        }

        protected override void UpdatePanel()
        {
            canvas.Children.Clear();
            List<ChartLine> lines = GetLines().Where(line => line.Points.Count > 0).ToList();
            if (lines.Count == 0 || ActualWidth <= 2 * margin || ActualHeight <= 2 * margin)
            {
                return;
            }
            List<Point> all = lines.SelectMany(line => line.Points).ToList();
            double minX = all.Min(p => p.X), minY = all.Min(p => p.Y);
            double scaleX = (ActualWidth - 2 * margin) / Math.Max(all.Max(p => p.X) - minX, 1e-9);
            double scaleY = (ActualHeight - 2 * margin) / Math.Max(all.Max(p => p.Y) - minY, 1e-9);
            if (KeepAspectRatio)
            {
                scaleX = scaleY = Math.Min(scaleX, scaleY);
            }
            foreach (ChartLine line in lines)
            {
                PointCollection points = new PointCollection(line.Points.Select(p => new Point(margin + (p.X - minX) * scaleX, ActualHeight - margin - (p.Y - minY) * scaleY)));
                bool selected = line.Select != null && selection.Contains(line.Select);
                Brush brush = selected ? Brushes.Red : line.Select != null ? Brushes.Black : Brushes.Gray;
                Shape shape;
                if (points.Count == 1)
                {
                    shape = new Ellipse { Width = 7, Height = 7, Fill = brush };
                    Canvas.SetLeft(shape, points[0].X - 3.5);
                    Canvas.SetTop(shape, points[0].Y - 3.5);
                }
                else
                {
                    shape = new Polyline { Points = points, Stroke = brush, StrokeThickness = selected ? 4 : 2 };
                }
                shape.MouseLeftButtonDown += (sender, e) => Line_MouseLeftButtonDown(line, e);
                canvas.Children.Add(shape);
            }
        }

        /// <summary>
        /// A click selects the line; a double-click on another element's shape opens that element
        /// with the shape selected.
        /// </summary>
        private void Line_MouseLeftButtonDown(ChartLine line, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2 && line.Tag is VMBase shape && line.Select != shape)
            {
                manager.OpenElement(shape.Owner, shape);
            }
            else if (line.Select != null)
            {
                selection.Clear();
                selection.Add(line.Select);
            }
            e.Handled = true;
        }

        /// <summary>
        /// The shapes of the given roads and junctions; select gives for a shape what a click selects.
        /// </summary>
        protected static IEnumerable<ChartLine> ShapeLines(IEnumerable<VMRoadNetworkElement> elements, Func<VMBase, object> select)
        {
            foreach (VMRoadNetworkElement element in elements)
            {
                IEnumerable<VMBase> shapes = element is VMRoad road ? road.Shapes : ((VMJunction)element).Shapes;
                foreach (VMBase shape in shapes)
                {
                    IEnumerable<VMNode> nodes = shape is VMRoadShape roadShape ? roadShape.Nodes : ((VMJunctionShape)shape).Nodes;
                    yield return new ChartLine(shape, select(shape), nodes.Select(node => new Point(node.X, node.Y)).ToList());
                }
            }
        }

        /// <summary>
        /// The segments laid along s by their length, each at the height of its curvature.
        /// </summary>
        protected static IEnumerable<ChartLine> SegmentLines(IEnumerable<VMSegment> segments)
        {
            double s = 0;
            foreach (VMSegment segment in segments)
            {
                yield return new ChartLine(segment, segment, new[] { new Point(s, segment.Curvature), new Point(s + segment.Length, segment.Curvature) });
                s += segment.Length;
            }
        }

        /// <summary>
        /// A profile line through the (s, value) points of each owner, and each point as a dot.
        /// </summary>
        protected static IEnumerable<ChartLine> ProfileLines<T>(IEnumerable<T> points, Func<T, double> s, Func<T, double> value) where T : VMBase
        {
            foreach (IGrouping<VMBase, T> profile in points.GroupBy(point => point.Owner))
            {
                yield return new ChartLine(null, null, profile.OrderBy(s).Select(point => new Point(s(point), value(point))).ToList());
                foreach (T point in profile)
                {
                    yield return new ChartLine(point, point, new[] { new Point(s(point), value(point)) });
                }
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            ((INotifyCollectionChanged)selection).CollectionChanged -= Chart_Changed;
            SizeChanged -= Chart_Changed;
            Loaded -= Chart_Changed;
        }
    }
}
