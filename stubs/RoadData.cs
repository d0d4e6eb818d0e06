// Stand-in for the host's road data (scenario access): plain classes with settable properties, no logic.
using System.Collections.Generic;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public enum LineCurvatureLinkType
    {
        Polynomial,
        SweepSpline,
    }

    public class RoadNetwork
    {
        public string Name { get; set; }
        public List<Road> Roads { get; set; } = new List<Road>();
        public List<Junction> Junctions { get; set; } = new List<Junction>();
        public List<Route> Routes { get; set; } = new List<Route>();
        public List<SignalGroup> SignalGroups { get; set; } = new List<SignalGroup>();
        public LineCurvatureLinkType LineCurvatureLink { get; set; }
    }

    public class Road
    {
        public string Name { get; set; }
        public List<Segment> Segments { get; set; } = new List<Segment>();
        public List<LaneSection> LaneSections { get; set; } = new List<LaneSection>();
        public List<Scenery> Sceneries { get; set; } = new List<Scenery>();
        public List<Surface> Surfaces { get; set; } = new List<Surface>();
        public List<PositionMarker> PositionMarkers { get; set; } = new List<PositionMarker>();
        public List<TrafficObject> TrafficObjects { get; set; } = new List<TrafficObject>();
        public List<Shape> Shapes { get; set; } = new List<Shape>();
        public List<HeightPoint> HeightPoints { get; set; } = new List<HeightPoint>();
        public List<LateralSlopePoint> LateralSlopePoints { get; set; } = new List<LateralSlopePoint>();
    }

    public class Junction
    {
        public string Name { get; set; }
        public List<ConnectionPoint> ConnectionPoints { get; set; } = new List<ConnectionPoint>();
        public List<Border> Borders { get; set; } = new List<Border>();
        public List<Surface> Surfaces { get; set; } = new List<Surface>();
        public List<PositionMarker> PositionMarkers { get; set; } = new List<PositionMarker>();
        public List<TrafficObject> TrafficObjects { get; set; } = new List<TrafficObject>();
        public List<Shape> Shapes { get; set; } = new List<Shape>();
        public List<TrafficLightPhase> TrafficLightPhases { get; set; } = new List<TrafficLightPhase>();
    }

    public class Route
    {
        public string Name { get; set; }
        public double Length { get; set; }
    }

    public class SignalGroup
    {
        public string Name { get; set; }
        public double CycleTime { get; set; }
    }

    public class Segment
    {
        public string Name { get; set; }
        public double Length { get; set; }
        public double Curvature { get; set; }
    }

    public class LaneSection
    {
        public string Name { get; set; }
        public double S { get; set; }
        public List<Lane> Lanes { get; set; } = new List<Lane>();
    }

    public class Lane
    {
        public string Name { get; set; }
        public double Width { get; set; }
    }

    public class Scenery
    {
        public string Name { get; set; }
        public double S { get; set; }
    }

    public class Surface
    {
        public string Name { get; set; }
        public double Friction { get; set; }
    }

    public class PositionMarker
    {
        public string Name { get; set; }
        public double S { get; set; }
    }

    public class TrafficObject
    {
        public string Name { get; set; }
        public double S { get; set; }
    }

    public class Shape
    {
        public string Name { get; set; }
        public List<Node> Nodes { get; set; } = new List<Node>();
    }

    public class Node
    {
        public string Name { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
    }

    public class HeightPoint
    {
        public string Name { get; set; }
        public double S { get; set; }
        public double Height { get; set; }
    }

    public class LateralSlopePoint
    {
        public string Name { get; set; }
        public double S { get; set; }
        public double Slope { get; set; }
    }

    /// <summary>
    /// Where a junction meets a road; Road names that road.
    /// </summary>
    public class ConnectionPoint
    {
        public string Name { get; set; }
        public string Road { get; set; }
    }

    public class Border
    {
        public string Name { get; set; }
        public double Length { get; set; }
    }

    public class TrafficLightPhase
    {
        public string Name { get; set; }
        public double Duration { get; set; }
    }
}
