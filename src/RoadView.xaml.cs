/*
 * Hosts the road editor: a docking view whose list and chart panels are each given one shared
 * RoadViewManager built from a road and its road network. Construction runs the private
 * constructor first. It snapshots the XAML arrangement as "Default" and then tries to apply a
 * layout saved in the application settings folder. The internal constructor then creates the
 * manager, fills the panels and seeds the shape selection. Navigation requests raised by the
 * manager are re-raised unchanged through this control's own events. Dispose writes the current
 * layout back to the same file that the constructor reads, then disposes the panel contents, the
 * manager and the dock host.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Docking.VisualElements;
using torneTec.Common.Configuration;
using torneTec.ModelDesk.BaseLibraries.FrameSupport;
using torneTec.ModelDesk.RoadGenerator.GUI.Junction;
using torneTec.ModelDesk.RoadGenerator.GUI.Properties;
using torneTec.ModelDesk.RoadGenerator.GUI.Road;
using torneTec.ModelDesk.RoadGenerator.GUI.RoadNetwork;
using torneTec.ModelDesk.RoadGenerator.Messages;
using torneTec.ModelDesk.TrafficObjectManagerUI;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace torneTec.ModelDesk.RoadGenerator.GUI
{
  [Serializable]
  public partial class RoadView : UserControl, IDisposable
  {
    /// <summary>
    /// Every panel created in LoadControls receives this same instance. Dispose sets it to null, so
    /// RefreshProperties, ShowProperties and ShowPropertyReference must only be called before
    /// Dispose.
    /// </summary>
    internal RoadViewManager viewManager;

    /// <summary>
    /// Both the manager's events and this control's events use this signature, so the handlers
    /// below can pass their arguments through unchanged.
    /// </summary>
    public delegate void OpenJunctionViewEventArgs( VMJunction junction, List<VMJunctionShape> selectedShapes = null );
    public delegate void OpenRoadViewEventArgs( VMRoad road, List<VMRoadShape> selectedShapes = null );

    /// <summary>
    /// Marking the backing field NonSerialized keeps the subscribers' delegates out of
    /// serialization of this [Serializable] control.
    /// </summary>
    [field: NonSerializedAttribute()]
    public event OpenJunctionViewEventArgs OpenJunctionView;

    [field: NonSerializedAttribute()]
    public event OpenRoadViewEventArgs OpenRoadView;

    // Ensure C# default constructor is used:
    #pragma warning disable CA1053, S1118
    private RoadView()
    {
      // This must run before anything else because rg2_view and every pnl_ field are created from
      // the XAML.
      InitializeComponent();
    
      IWorkspaceManager workspaceManager = WorkspaceManager.GetWorkspaceManager(rg2_view);
      // The snapshot is taken before the saved file is applied, so ResetLayout can always return
      // to the XAML arrangement.
      workspaceManager.CaptureWorkspace("Default");

      try
      {
        string path = $"{ServiceProviderAdapter.EnvironmentAccessor.ApplicationSettingsPath}\\RoadGeneratorLayout.xml";
        // Any exception thrown while loading or applying the saved layout is caught and reported
        // as GUI_LAYOUT_NOT_LOADED, and construction then carries on.
        workspaceManager.LoadWorkspace("Layout", path);
        workspaceManager.ApplyWorkspace("Layout");
      }
      catch (Exception)
      {
        RoadGeneratorMessageManagerAdapter.Instance.Submit(new GUI_LAYOUT_NOT_LOADED());
      }

      // Ensure that IWorkspaceLayoutManager is used and not the XGridInterface Layout manager:
      if ( ServiceProviderAdapter.XGrid != null )
      {
        ServiceProviderAdapter.XGrid.BringToFront();
      }
    }

    /// <summary>
    /// This constructor chains to the private constructor, so the layout is restored before any
    /// panel content exists.
    /// </summary>
    internal RoadView( VMRoad road, VMRoadNetwork roadNetwork, List<VMRoadShape> selectedShapes = null ) : this()
    {
      // Road ViewModel
      viewManager = new RoadViewManager( road, roadNetwork );
      viewManager.OpenJunctionView += ViewManager_OpenJunctionView;
      viewManager.OpenRoadView += ViewManager_OpenRoadView;

      // This is true only for the SweepSpline link type. In that case LoadControls adds a warning
      // icon and a tooltip to the 1D road panel.
      bool exactRepresentation = roadNetwork.LineCurvatureLink == VMLineCurvatureLinkTypes.SweepSpline;

      LoadControls( viewManager, exactRepresentation );

      // These shapes are added one by one after the panels have been created. A null list leaves
      // the manager's selection exactly as the manager built it.
      if ( selectedShapes != null )
      {
        foreach ( VMRoadShape shape in selectedShapes )
        {
          viewManager.SelectedShapes.Add( shape );
        }
      }
    }

    /// <summary>
    /// The help topic id depends on the panel that is currently active in the dock host.
    /// </summary>
    public int HelpId
    {
      get 
      {
        // When there is no active item, or the active item is not a LayoutPanel, the getter
        // returns the same id as the switch fallback.
        if ( rg2_view.ActiveDockItem is not LayoutPanel activeContent )
        {
          return 21205;
        }

        object panel = activeContent.Content;

        // The three chart types are tested before the switch. Road1DChartCS is not matched
        // anywhere, so it falls through to 21205. For example, an active panel holding a
        // HeightProfileChart yields 21207.
        if ( panel is Road2DChartCS )
        {
          return 21206;
        }
        else if ( panel is HeightProfileChart )
        {
          return 21207;
        }
        else if ( panel is LateralSlopeProfileChart )
        {
          return 21208;
        }

        return panel switch
        {
          SegmentList => 21201,
          LaneSectionList => 21202,
          SceneryList => 21203,
          RoadSurfaceList => 21204,
          RoadPositionMarkerList => 21222,
          RoadTrafficObjectList => 21224,
          RoadShapeList => 21228,
          Explorer => 21233,
          _ => 21205,
        };
      }
    }

    /// <summary>
    /// The method closes the dock host's menu and then the popups of each list and chart. Each cast
    /// requires the panel to still hold the type that LoadControls put there. The explorer panel is
    /// not included.
    /// </summary>
    public void CloseAllPopups()
    {
      rg2_view.CloseMenu();

      ( (SegmentList)pnl_segments.Content ).CloseAllPopups();
      ( (LaneSectionList)pnl_lanesections.Content ).CloseAllPopups();
      ( (SceneryList)pnl_sceneries.Content ).CloseAllPopups();
      ( (RoadSurfaceList)pnl_surfaces.Content ).CloseAllPopups();
      ( (RoadPositionMarkerList)pnl_markers.Content ).CloseAllPopups();
      ( (RoadTrafficObjectList)pnl_objects.Content ).CloseAllPopups();
      ( (RoadShapeList)pnl_shapes.Content ).CloseAllPopups();

      ( (Road2DChartCS)pnl_2dPreview.Content ).CloseAllPopups();
      ( (Road1DChartCS)pnl_1dRoad.Content ).CloseAllPopups();
      ( (HeightProfileChart)pnl_heightProfile.Content ).CloseAllPopups();
      ( (LateralSlopeProfileChart)pnl_lateralSlopeProfile.Content ).CloseAllPopups();
    }

    /// <summary>
    /// The layout is captured and saved first, while the dock host is still alive. It goes to the
    /// same path the constructor loads from, so the next view opens with this arrangement.
    /// </summary>
    public void Dispose()
    {
      string path = $"{ServiceProviderAdapter.EnvironmentAccessor.ApplicationSettingsPath}\\RoadGeneratorLayout.xml";
      IWorkspaceManager workspaceManager = WorkspaceManager.GetWorkspaceManager( rg2_view );
      workspaceManager.CaptureWorkspace("Layout");
      workspaceManager.SaveWorkspace("Layout", path );

      ( (SegmentList)pnl_segments.Content ).Dispose();
      ( (LaneSectionList)pnl_lanesections.Content ).Dispose();
      ( (SceneryList)pnl_sceneries.Content ).Dispose();
      ( (RoadSurfaceList)pnl_surfaces.Content ).Dispose();
      ( (RoadPositionMarkerList)pnl_markers.Content ).Dispose();
      ( (RoadTrafficObjectList)pnl_objects.Content ).Dispose();
      ( (RoadShapeList)pnl_shapes.Content ).Dispose();

      ( (Road2DChartCS)pnl_2dPreview.Content ).Dispose();
      ( (Road1DChartCS)pnl_1dRoad.Content ).Dispose();
      ( (HeightProfileChart)pnl_heightProfile.Content ).Dispose();
      ( (LateralSlopeProfileChart)pnl_lateralSlopeProfile.Content ).Dispose();

      ( (Explorer)pnl_tom.Content)?.Dispose();

      // The handlers are detached before the manager is disposed. The null guard, together with
      // the assignment below, makes a repeated Dispose skip this block.
      if ( viewManager != null )
      {
        viewManager.OpenJunctionView -= ViewManager_OpenJunctionView;
        viewManager.OpenRoadView -= ViewManager_OpenRoadView;

        viewManager.Dispose();
        viewManager = null;
      }

      rg2_view.Dispose();
    }

    /// <summary>
    /// Each panel is constructed with the same manager and placed into its XAML panel. The order of
    /// creation does not depend on the exactRepresentation flag.
    /// </summary>
    private void LoadControls( RoadViewManager viewManager, bool exactRepresentation )
    {
      SegmentList segmentList = new( viewManager );
      pnl_segments.Content = segmentList;

      LaneSectionList laneSectionList = new( viewManager );
      pnl_lanesections.Content = laneSectionList;

      RoadSurfaceList surfaceList = new( viewManager );
      pnl_surfaces.Content = surfaceList;

      SceneryList sceneryList = new( viewManager );
      pnl_sceneries.Content = sceneryList;

      RoadPositionMarkerList markerList = new( viewManager );
      pnl_markers.Content = markerList;

      RoadTrafficObjectList objectList = new( viewManager );
      pnl_objects.Content = objectList;

      RoadShapeList shapeList = new( viewManager );
      pnl_shapes.Content = shapeList;

      Road2DChartCS road2DChart = new( viewManager );
      pnl_2dPreview.Content = road2DChart;

      Road1DChartCS road1DChart = new( viewManager );
      pnl_1dRoad.Content = road1DChart;

      if ( exactRepresentation )
      {
        // Both the icon and the tooltip text come from the project's resources.
        pnl_1dRoad.CaptionImage = Properties.Resources.Warning.ToBitmapSource();
        pnl_1dRoad.ToolTip = Properties.Resources.View_LineCurvatureTypeExactEnabled;
      }

      HeightProfileChart heightProfileChart = new( viewManager );
      pnl_heightProfile.Content = heightProfileChart;

      LateralSlopeProfileChart lateralSlopeProfileChart = new( viewManager );
      pnl_lateralSlopeProfile.Content = lateralSlopeProfileChart;

      // Without XGrid, pnl_tom stays empty. Dispose tolerates that, and CloseAllPopups never
      // touches this panel.
      if ( ServiceProviderAdapter.XGrid != null )
      {
        Explorer explorer = (Explorer)DialogProvider.GetExplorer( ServiceProviderAdapter.XGrid );
        explorer.AllowDrag = true;
        pnl_tom.Content = explorer;

        // This also switches the shared grid to editable, not only this view's explorer.
        ServiceProviderAdapter.XGrid.IsReadOnly = false;
      }

      // Activate segments and road plot view per default
      rg2_view.DockController.Activate( pnl_segments );
      // Activating pnl_1dRoad after pnl_segments leaves both activated, each within its own dock
      // group.
      rg2_view.DockController.Activate( pnl_1dRoad );
    }

    public void RefreshProperties()
    {
      viewManager.RefreshProperties();
    }

    public void ResetLayout()
    {
      IWorkspaceManager workspaceManager = WorkspaceManager.GetWorkspaceManager( rg2_view );
      // This reapplies the snapshot captured in the constructor. The saved file is left unchanged
      // until Dispose overwrites it.
      workspaceManager.ApplyWorkspace("Default");
    }

    public void ShowProperties()
    {
      viewManager.ShowProperties();
    }

    private void ViewManager_OpenJunctionView( VMJunction junction, List<VMJunctionShape> selectedShapes = null )
    {
      OpenJunctionView?.Invoke( junction, selectedShapes );
    }

    private void ViewManager_OpenRoadView( VMRoad road, List<VMRoadShape> selectedShapes = null )
    {
      OpenRoadView?.Invoke( road, selectedShapes );
    }

    /// <summary>
    /// For each type that matches, the method replaces that selection collection with this single
    /// item and activates the panel that shows it. A type with no match changes nothing. The checks
    /// are not exclusive, so an object matching several types updates several selections, and the
    /// panel activated last wins.
    /// </summary>
    internal void ShowPropertyReference( VMBase viewModel )
    {
      if ( viewModel is VMSegment segment )
      {
        viewManager.SelectedSegments.Clear();
        viewManager.SelectedSegments.Add( segment );
        rg2_view.DockController.Activate( pnl_segments );
      }

      if ( viewModel is VMRoadLaneSection laneSection )
      {
        viewManager.SelectedLaneSections.Clear();
        viewManager.SelectedLaneSections.Add( laneSection );
        rg2_view.DockController.Activate( pnl_lanesections );
      }

      // Lanes have no panel of their own, so selecting a lane brings the lane sections panel
      // forward.
      if ( viewModel is VMBasicLane lane )
      {
        viewManager.SelectedLanes.Clear();
        viewManager.SelectedLanes.Add( lane );
        rg2_view.DockController.Activate( pnl_lanesections );
      }

      if ( viewModel is VMScenery scenery )
      {
        viewManager.SelectedSceneries.Clear();
        viewManager.SelectedSceneries.Add( scenery );
        rg2_view.DockController.Activate( pnl_sceneries );
      }

      if ( viewModel is VMRoadSurface surface )
      {
        viewManager.SelectedSurfaces.Clear();
        viewManager.SelectedSurfaces.Add( surface );
        rg2_view.DockController.Activate( pnl_surfaces );
      }

      if ( viewModel is VMRoadPositionMarker marker )
      {
        viewManager.SelectedPositionMarkers.Clear();
        viewManager.SelectedPositionMarkers.Add( marker );
        rg2_view.DockController.Activate( pnl_markers );
      }

      if ( viewModel is VMRoadObject trafficObject )
      {
        viewManager.SelectedTrafficObjects.Clear();
        viewManager.SelectedTrafficObjects.Add( trafficObject );
        rg2_view.DockController.Activate( pnl_objects );
      }

      if ( viewModel is VMRoadShape shape )
      {
        viewManager.SelectedShapes.Clear();
        viewManager.SelectedShapes.Add( shape );
        rg2_view.DockController.Activate( pnl_shapes );
      }

      // Nodes are shown in the shapes panel, alongside shapes.
      if ( viewModel is VMRoadNode node )
      {
        viewManager.SelectedNodes.Clear();
        viewManager.SelectedNodes.Add( node );
        rg2_view.DockController.Activate( pnl_shapes );
      }

      if ( viewModel is VMHeightPoint heightPoint )
      {
        viewManager.SelectedHeightPoints.Clear();
        viewManager.SelectedHeightPoints.Add( heightPoint );
        rg2_view.DockController.Activate( pnl_heightProfile );
      }

      if ( viewModel is VMLateralSlopePoint lateralSlopePoint )
      {
        viewManager.SelectedLateralSlopePoints.Clear();
        viewManager.SelectedLateralSlopePoints.Add( lateralSlopePoint );
        rg2_view.DockController.Activate( pnl_lateralSlopeProfile );
      }
    }

    private void Road1DPanel_Loaded( object sender, RoutedEventArgs e )
    {
      // Fix initial layout of control (Proportions between Road 1D diagram and Sidecut 1D diagram are not displayed correctly on rg2 load)
      pnl_1dRoad.ContentPresenter.UpdateLayout();
    }
  }
}
