using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using torneTec.ModelDesk.BaseLibraries.FrameSupport;
using torneTec.ModelDesk.RoadGenerator.GUI.Junction;
using torneTec.ModelDesk.RoadGenerator.Messages;
using torneTec.ModelDesk.RoadGenerator.GUI.RoadNetwork;
using torneTec.ModelDesk.RoadGenerator.GUI.views.junction;
using torneTec.ModelDesk.RoadGenerator.GUI.Road;
using torneTec.ModelDesk.TrafficObjectManagerUI;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Docking;

namespace torneTec.ModelDesk.RoadGenerator.GUI
{
    /// <summary>
    /// Interaction logic for JunctionView.xaml
    /// </summary>
    public partial class JunctionView : UserControl, IDisposable
    {
        /// <summary>
        /// The managing ViewModel for this view.
        /// </summary>
        internal JunctionViewManager viewManager;

        /// <summary>
        /// The handler for requests to swap to the Junction level View.
        /// </summary>
        /// <param name="junction">The Junction to view.</param>
        public delegate void OpenJunctionViewEventArgs(VMJunction junction, List<VMJunctionShape> selectedShapes = null);

        /// <summary>
        /// Event raised when a request to swap to the Junction level View is made on this View.
        /// </summary>
        [field: NonSerialized()]
        public event OpenJunctionViewEventArgs OpenJunctionView;

        /// <summary>
        /// The handler for requests to swap to the Road level View.
        /// </summary>
        /// <param name="road">The Road of the current Junction, displayed attached to its ImportRoad.</param>
        public delegate void OpenRoadViewEventArgs(VMRoad road, List<VMRoadShape> selectedShapes = null);

        /// <summary>
        /// Event raised when a request to swap to the Road level View is made on this View.
        /// </summary>
        [field: NonSerialized()]
        public event OpenRoadViewEventArgs OpenRoadView;

        /// <summary>
        /// File name only; both the load in the constructor and the save in Dispose join it to the
        /// application settings path, so changing it orphans any layout users already saved.
        /// </summary>
        private readonly string layoutName = "RoadGeneratorJunctionViewLayout.xml";

        /// <summary>
        /// Shared setup for every JunctionView: builds the XAML tree, then snapshots and restores
        /// the dock layout before any panel content exists.
        /// </summary>
        private JunctionView()
        {
            InitializeComponent();

            // The "Default" workspace must be captured before a saved layout is applied, otherwise
            // ResetLayout would return to the user's layout instead of the XAML one.
            IWorkspaceManager workspaceManager = WorkspaceManager.GetWorkspaceManager(rg2_junctionView);
            workspaceManager.CaptureWorkspace("Default");

            // A missing or unreadable layout file is not fatal: any exception here leaves the XAML
            // layout in place and only shows a message the user confirms with OK.
            try
            {
                string layoutPath = ServiceProviderAdapter.EnvironmentAccessor.ApplicationSettingsPath + @"\" + layoutName;
                // LoadWorkspace then ApplyWorkspace: loading only registers the layout under
                // "Layout"; nothing changes on screen until it is applied.
                workspaceManager.LoadWorkspace("Layout", layoutPath);
                workspaceManager.ApplyWorkspace("Layout");
            }
            catch (Exception)
            {
                RoadGeneratorMessageManagerAdapter.Instance.Submit(new GUI_LAYOUT_NOT_LOADED(), MessageHandler.DialogResultCode.OK);
            }

            // We have to call BringToFront as in rare cases (we saw this between many open Editor's) the window isn't shown in the front.
            if (ServiceProviderAdapter.XGrid != null)
            {
                ServiceProviderAdapter.XGrid.BringToFront();
            }
        }

        /// <summary>
        /// Constructor for a view of a single Junction.
        /// </summary>
        /// <param name="junction">The Junction to view.</param>
        /// <param name="roadNetwork">The RoadNetwork containing all Nodes and Links.</param>
        /// <param name="selectedShapes">list of selected shapes on junction</param>
        internal JunctionView(VMJunction junction, VMRoadNetwork roadNetwork, List<VMJunctionShape> selectedShapes = null)
            : this()
        {
            // The same manager instance is handed to every panel in LoadControls, so all lists and
            // previews share one selection state.
            JunctionViewManager viewManagerParameter = new JunctionViewManager(junction, roadNetwork);
            viewManager = viewManagerParameter;
            // Manager requests are relayed through this view's own events; Dispose removes these
            // handlers before disposing the manager.
            viewManager.OpenJunctionView += ViewManager_OpenJunctionView;
            viewManager.OpenRoadView += ViewManager_OpenRoadView;
            // Panels are created after the layout was applied in the chained constructor, so the
            // restored layout only moves empty panels.
            LoadControls(viewManagerParameter);

            // Null means no preselection; shapes are added to the existing selection, which is
            // empty for a newly built manager.
            if (selectedShapes != null)
            {
                // Add shapes to selection
                foreach (VMJunctionShape shape in selectedShapes)
                {
                    viewManager.SelectedShapes.Add(shape);
                }
            }
        }

        /// <summary>
        /// Gets the ID with which the "?" Button for this View can be enabled.
        /// </summary>
        internal int HelpId
        {
            get
            {
                // Help id follows the panel that has focus; a null active item or a content type
                // not listed here falls back to 21221.
                LayoutPanel activeDockItem = rg2_junctionView.ActiveDockItem as LayoutPanel;
                if (activeDockItem == null)
                {
                    return 21221;
                }
                object content = activeDockItem.Content;
                // Check order only matters if one content type derives from another; each branch
                // maps one panel type to one id.
                if (content is V2XTrafficLightPhases)
                {
                    return 21230;
                }
                if (content is JunctionShapeList)
                {
                    return 21227;
                }
                if (content is JunctionTrafficObjectList)
                {
                    return 21225;
                }
                if (content is JunctionPositionMarkerList)
                {
                    return 21220;
                }
                if (content is JunctionSurfaceList)
                {
                    return 21219;
                }
                if (content is BorderList)
                {
                    return 21218;
                }
                if (content is ConnectionPointList)
                {
                    return 21217;
                }
                if (content is Explorer)
                {
                    return 21233;
                }
                if (content is Junction3DVisualization)
                {
                    return 21232;
                }
                return 21221;
            }
        }

        /// <summary>
        /// Every cast assumes LoadControls has run, so calling this on a view built without content
        /// throws. The explorer panel is not included.
        /// </summary>
        public void CloseAllPopups()
        {
            // Closes the dock manager's own menu first, then each panel's popups.
            rg2_junctionView.CloseMenu();

            ((ConnectionPointList)pnl_connectionPoints.Content).CloseAllPopups();
            ((BorderList)pnl_borders.Content).CloseAllPopups();
            ((JunctionSurfaceList)pnl_surfaces.Content).CloseAllPopups();
            ((JunctionPositionMarkerList)pnl_markers.Content).CloseAllPopups();
            ((JunctionTrafficObjectList)pnl_objects.Content).CloseAllPopups();
            ((V2XTrafficLightPhases)pnl_SPaT.Content).CloseAllPopups();
            ((JunctionShapeList)pnl_shapes.Content).CloseAllPopups();
            ((Junction2DChart)pnl_2dPreview.Content).CloseAllPopups();
            ((Junction3DVisualization)pnl_3dPreview.Content).CloseAllPopups();
        }

        /// <summary>
        /// Standard dispose pattern; there is no finalizer here, so Dispose(false) is never reached
        /// from this class.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // ReSharper disable once FlagArgument
        private void Dispose(bool disposing)
        {
            // The layout is captured and saved before the panel contents are disposed, so the file
            // reflects what the user last saw.
            if (disposing)
            {
                // store the current view layout
                string layout = ServiceProviderAdapter.EnvironmentAccessor.ApplicationSettingsPath + @"\" + layoutName;
                IWorkspaceManager workspaceManager = WorkspaceManager.GetWorkspaceManager(rg2_junctionView);
                // Capture overwrites the "Layout" workspace loaded at startup with the current
                // arrangement; "Default" is kept.
                workspaceManager.CaptureWorkspace("Layout");
                workspaceManager.SaveWorkspace("Layout", layout);

                // dispose all current views
                ((ConnectionPointList)pnl_connectionPoints.Content).Dispose();
                ((BorderList)pnl_borders.Content).Dispose();
                ((JunctionSurfaceList)pnl_surfaces.Content).Dispose();
                ((JunctionPositionMarkerList)pnl_markers.Content).Dispose();
                ((JunctionTrafficObjectList)pnl_objects.Content).Dispose();
                ((V2XTrafficLightPhases)pnl_SPaT.Content).Dispose();
                ((JunctionShapeList)pnl_shapes.Content).Dispose();
                ((Junction2DChart)pnl_2dPreview.Content).Dispose();
                ((Junction3DVisualization)pnl_3dPreview.Content).Dispose();
                ((Explorer)pnl_tom?.Content)?.Dispose();

                // The null check and the reset to null below make a second Dispose skip the
                // manager.
                if (viewManager != null)
                {
                    viewManager.OpenJunctionView -= ViewManager_OpenJunctionView;
                    viewManager.OpenRoadView -= ViewManager_OpenRoadView;
                    // The manager is disposed after all panels, because every panel was built on
                    // it.
                    viewManager.Dispose();
                    viewManager = null;
                }
            }

            // call common dispose
            rg2_junctionView.Dispose();
        }

        /// <summary>
        /// Force a recalculation of the chart if the parent panel is completely shown/resized.
        /// </summary>
        private void Junction2DPanel_Loaded(object sender, RoutedEventArgs e)
        {
            // Forces an immediate layout pass once the 2D panel is loaded, so the chart is
            // measured at the panel's real size.
            pnl_2dPreview.ContentPresenter.UpdateLayout();
        }

        /// <summary>
        /// Every panel except the explorer gets content unconditionally; Dispose and CloseAllPopups
        /// depend on these exact content types.
        /// </summary>
        private void LoadControls(JunctionViewManager viewManagerParameter)
        {
            ConnectionPointList tmpConnectionPointList = new ConnectionPointList(viewManagerParameter);
            pnl_connectionPoints.Content = tmpConnectionPointList;

            BorderList tmpBorderList = new BorderList(viewManagerParameter);
            pnl_borders.Content = tmpBorderList;

            JunctionSurfaceList tmpSurfaceList = new JunctionSurfaceList(viewManagerParameter);
            pnl_surfaces.Content = tmpSurfaceList;

            JunctionPositionMarkerList tmpMarkerList = new JunctionPositionMarkerList(viewManagerParameter);
            pnl_markers.Content = tmpMarkerList;

            JunctionTrafficObjectList tmpObjectList = new JunctionTrafficObjectList(viewManagerParameter);
            pnl_objects.Content = tmpObjectList;

            JunctionShapeList tmpShapeList = new JunctionShapeList(viewManagerParameter);
            pnl_shapes.Content = tmpShapeList;

            V2XTrafficLightPhases pnlSPaT = new V2XTrafficLightPhases(viewManagerParameter);
            pnl_SPaT.Content = pnlSPaT;

            Junction2DChart pnlChart = new Junction2DChart(viewManagerParameter);
            pnl_2dPreview.Content = pnlChart;

            Junction3DVisualization pnl3DVis = new Junction3DVisualization(viewManagerParameter);
            pnl_3dPreview.Content = pnl3DVis;

            // Set the TOM explorer only in the case it is not in read-only mode
            if (ServiceProviderAdapter.XGrid != null)
            {
                Explorer tmpTOMexplorer = (Explorer)DialogProvider.GetExplorer(ServiceProviderAdapter.XGrid);
                // Allows traffic objects to be dragged from the explorer.
                tmpTOMexplorer.AllowDrag = true;

                pnl_tom.Content = tmpTOMexplorer;
                // The grid is made editable whenever the explorer is attached.
                ServiceProviderAdapter.XGrid.IsReadOnly = false;
            }
        }

        /// <summary>
        /// Updates the RoadGenerator properties pane for the currently selected elements.
        /// </summary>
        public void RefreshProperties()
        {
            viewManager.RefreshProperties();
        }

        /// <summary>
        /// Reset the current Junction view layout to its default state.
        /// </summary>
        public void ResetLayout()
        {
            IWorkspaceManager workspaceManager = WorkspaceManager.GetWorkspaceManager(rg2_junctionView);
            workspaceManager.ApplyWorkspace("Default");
        }

        /// <summary>
        /// Brings the RoadGenerator properties pane to the front.
        /// </summary>
        public void ShowProperties()
        {
            viewManager.ShowProperties();
        }

        /// <summary>
        /// Sets the properties pane to the corresponding Modelement and makes it appear in the front.
        /// </summary>
        /// <param name="viewModel">The selctable element to select in the properties pane.</param>
        internal void ShowPropertyReference(VMBase viewModel)
        {
            // The checks are separate ifs, not else-ifs, so a model matching several types changes
            // several selections; the last matching branch decides which panel ends up active.
            if (viewModel is VMJunctionConnectionPoint)
            {
                // Clear and then Add makes the given element the only selection of its kind.
                viewManager.SelectedConnectionPoints.Clear();
                // The test is for VMJunctionConnectionPoint but the add uses the VMConnectionPoint
                // cast.
                viewManager.SelectedConnectionPoints.Add((VMConnectionPoint)viewModel);
                rg2_junctionView.DockController.Activate(pnl_connectionPoints);
            }

            if (viewModel is VMJunctionBorder)
            {
                viewManager.SelectedBorders.Clear();
                viewManager.SelectedBorders.Add((VMJunctionBorder)viewModel);
                rg2_junctionView.DockController.Activate(pnl_borders);
            }

            if (viewModel is VMJunctionSurface)
            {
                viewManager.SelectedSurfaces.Clear();
                viewManager.SelectedSurfaces.Add((VMJunctionSurface)viewModel);
                rg2_junctionView.DockController.Activate(pnl_surfaces);
            }

            if (viewModel is VMJunctionPositionMarker)
            {
                viewManager.SelectedPositionMarkers.Clear();
                viewManager.SelectedPositionMarkers.Add((VMJunctionPositionMarker)viewModel);
                rg2_junctionView.DockController.Activate(pnl_markers);
            }

            if (viewModel is VMJunctionObject)
            {
                viewManager.SelectedTrafficObjects.Clear();
                viewManager.SelectedTrafficObjects.Add((VMJunctionObject)viewModel);
                rg2_junctionView.DockController.Activate(pnl_objects);
            }

            if (viewModel is VMJunctionShape)
            {
                viewManager.SelectedShapes.Clear();
                viewManager.SelectedShapes.Add((VMJunctionShape)viewModel);
                rg2_junctionView.DockController.Activate(pnl_shapes);
            }

            if (viewModel is VMJunctionNode)
            {
                viewManager.SelectedNodes.Clear();
                // The test is for VMJunctionNode but the add uses the VMNode cast.
                viewManager.SelectedNodes.Add((VMNode)viewModel);
                rg2_junctionView.DockController.Activate(pnl_shapes); // node properties are also displayed in shape list
            }
        }

        private void ViewManager_OpenJunctionView(VMJunction junction, List<VMJunctionShape> selectedShapes = null)
        {
            // The junction is forwarded with the shapes to select in its view.
            OpenJunctionView?.Invoke(junction, selectedShapes);
        }

        private void ViewManager_OpenRoadView(VMRoad road, List<VMRoadShape> selectedShapes = null)
        {
            // The road is forwarded with the shapes to select in its view.
            OpenRoadView?.Invoke(road, selectedShapes);
        }
    }
}
