using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Controls;
using torneTec.ModelDesk.BaseLibraries.FrameSupport;
using torneTec.Visualization.PropertyGrid;
using torneTec.ModelDesk.RoadGenerator.GUI.Data;
using DevExpress.Xpf.Docking;
using System.Windows.Threading;
using DevExpress.Xpf.Core;

namespace torneTec.ModelDesk.RoadGenerator.GUI
{
    /// <summary>
    /// Interaction logic for RoadGeneratorDocument.xaml
    /// </summary>
    [Serializable]
    public partial class RoadGeneratorDocument : UserControl
    {
        /// <summary>
        /// Assigned only by the Road and RoadNetwork constructors; after the parameterless
        /// constructor it stays null and ShowRoadProperties cannot be used.
        /// </summary>
        RoadGeneratorViewModel m_viewModel;

        /// <summary>
        /// Constructor for using RoadGeneratorDocument outside ModelDesk
        /// </summary>
        public RoadGeneratorDocument()
        {
            InitializeComponent();
            
            // The factory layout is captured as "Default" before any saved layout is applied, so
            // ResetLayout can always return to the XAML arrangement even after a stored layout has
            // changed it.
            DevExpress.Xpf.Core.IWorkspaceManager manager = WorkspaceManager.GetWorkspaceManager(rg2_view);
            manager.CaptureWorkspace("Default");

            // The same file is written by Dispose, so the layout a user leaves behind is the one
            // restored here on the next construction.
            string filePath = ServiceProviderAdapter.EnvironmentAccessor.ApplicationSettingsPath + @"\RoadGeneratorLayout.xml";
            // This runs before LoadControls fills the panels, so the restored layout sees panels
            // that are still empty.
            manager.LoadWorkspace("Layout", filePath);
            manager.ApplyWorkspace("Layout");
            
            ServiceProviderAdapter.XGrid.BringToFront();
            
        }

        /// <summary>
        /// Constructor for using RoadGeneratorDocument with a road set as root object
        /// </summary>
        /// <param name="road">Road which should be set as root object</param>
        public RoadGeneratorDocument(torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Road road)
            : this()
        {
            // The chained constructor has already restored the layout, so the panels get their
            // content after the arrangement is in place.
            m_viewModel = new RoadGeneratorViewModel(road);
            LoadControls(m_viewModel);

        }

        /// <summary>
        /// Constructor for using RoadGeneratorDocument with a road network set as root object
        /// </summary>
        /// <param name="roadNetwork">RoadNetwork which should be set as root object</param>
        public RoadGeneratorDocument(torneTec.ScenarioManagement.ScenarioAccess.Data.Road.RoadNetwork roadNetwork)
            : this()
        {
            m_viewModel = new RoadGeneratorViewModel(roadNetwork);
            LoadControls(m_viewModel);
        }

        /// <summary>
        /// Closes all popups in the docking panels
        /// </summary>
        public void CloseAllPopups()
        {
            // Each cast expects LoadControls to have run; with the parameterless constructor the
            // panel contents are null and this call fails.
            rg2_view.CloseMenu();
            ((SegmentList)pnl_segments.Content).CloseAllPopups();
            ((LaneSectionList)pnl_lanes.Content).CloseAllPopups();
            ((EnvironmentSectionList)pnl_environment.Content).CloseAllPopups();
            ((MapList)pnl_maps.Content).CloseAllPopups();
            ((Preview2D)pnl_2dPreview.Content).CloseAllPopups();
            ((Preview1D)pnl_1dPreview.Content).CloseAllPopups();

            ((Height1D)pnl_height.Content).CloseAllPopups();
            ((LateralSlope1D)pnl_lateralSlope.Content).CloseAllPopups();
        }
        /// <summary>
        /// Releases all used resources: Saves the layout and sets the XGrid to null
        /// </summary>
        public void Dispose()
        {
            string filePath = ServiceProviderAdapter.EnvironmentAccessor.ApplicationSettingsPath + @"\RoadGeneratorLayout.xml";

            DevExpress.Xpf.Core.IWorkspaceManager manager = WorkspaceManager.GetWorkspaceManager(rg2_view);
            // The current arrangement is captured under "Layout" before saving; otherwise the file
            // would only get the layout that was loaded at startup.
            manager.CaptureWorkspace("Layout");
            manager.SaveWorkspace("Layout", filePath);

            // Clearing the selection stops the shared XGrid from keeping the road objects of this
            // view after it closes.
            ServiceProviderAdapter.XGrid.SelectedObjects = null;
        }
        
        /// <summary>
        /// Resets the layout of the RoadGeneratorDocument
        /// </summary>
        public void ResetLayout()
        {
            DevExpress.Xpf.Core.IWorkspaceManager manager = WorkspaceManager.GetWorkspaceManager(rg2_view);
            // Only the arrangement captured in the constructor is applied; the saved file is not
            // changed until the next Dispose.
            manager.ApplyWorkspace("Default");
        }

        /// <summary>
        /// Visualizes the RoadGeneratorDocument in the given HWND
        /// </summary>
        public void ShowInHwnd(int parentWindow, int width, int height)
        {
            HwndSourceParameters parameters = new HwndSourceParameters();
            parameters.ParentWindow = new IntPtr(parentWindow);
            parameters.Height = height;
            parameters.Width = width;
            parameters.PositionX = 0;
            parameters.PositionY = 0;
            // WS_CHILD embeds the view in the native parent instead of opening its own top-level
            // window; WS_VISIBLE shows it right away.
            parameters.WindowStyle = (int)(WindowStyles.WS_VISIBLE | WindowStyles.WS_CHILD);
            HwndSource source = new HwndSource(parameters);
            source.RootVisual = this;
            // Set after RootVisual, so the window takes its size from the content and can differ
            // from the width and height passed in.
            source.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
        }

        /// <summary>
        /// Opens the properties of the RoadGeneratorDocument's root object in the XGrid
        /// </summary>
        public void ShowRoadProperties()
        {
            m_viewModel.ShowRoadProperties();
        }

        /// <summary>
        /// Sets the size of the RoadGenerator UserControl
        /// </summary>
        /// <param name="width">The new width of the control</param>
        /// <param name="height">The new height of the control</param>
        public void SetWindowSize(int width, int height)
        {
            Height = height;
            Width = width;
            // Forces a layout pass now, so the new size takes effect before the caller continues.
            this.UpdateLayout();
        }

        private void LoadControls(RoadGeneratorViewModel viewModel)
        {
            SegmentList segmentView = new SegmentList(viewModel);
            pnl_segments.Content = segmentView;
            LaneSectionList laneSectionView = new LaneSectionList(viewModel);
            pnl_lanes.Content = laneSectionView;
            EnvironmentSectionList environmentSectionView = new EnvironmentSectionList(viewModel);
            pnl_environment.Content = environmentSectionView;
            MapList mapView = new MapList(viewModel);
            pnl_maps.Content = mapView;
            Preview2D preview2DView = new Preview2D(viewModel);
            pnl_2dPreview.Content = preview2DView;
            Preview1D preview1DView = new Preview1D(viewModel);
            pnl_1dPreview.Content = preview1DView;
            Height1D height1DView = new Height1D(viewModel);
            pnl_height.Content = height1DView;
            LateralSlope1D lateralSlope1DView = new LateralSlope1D(viewModel);
            pnl_lateralSlope.Content = lateralSlope1DView;
            // Activating the segments panel and then the 1D preview makes each one the visible tab
            // of its own group.
            rg2_view.DockController.Activate(pnl_segments);
            rg2_view.DockController.Activate(pnl_1dPreview);
        }
    }
}
