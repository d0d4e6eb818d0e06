using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using torneTec.ModelDesk.BaseLibraries.FrameSupport;
using torneTec.Visualization.PropertyGrid;
using System.Windows.Interop;
using DevExpress.Xpf.Docking;
using torneTec.ModelDesk.RoadGenerator.GUI.Data;
using DevExpress.Xpf.Core;

namespace torneTec.ModelDesk.RoadGenerator.GUI
{
    /// <summary>
    /// Interaction logic for RoadGeneratorDocumentMini.xaml
    /// </summary>
    [Serializable]
    public partial class RoadGeneratorDocumentMini : UserControl
    {
        /// <summary>
        /// Constructor for using RoadGeneratorDocumentMini outside ModelDesk
        /// </summary>
        public RoadGeneratorDocumentMini()
        {
            // This view neither loads nor saves a layout file, so its panels always open as the
            // XAML lays them out.
            InitializeComponent();
            ServiceProviderAdapter.XGrid.BringToFront();
        }

        /// <summary>
        /// Constructor for using RoadGeneratorDocumentMini with given road
        /// </summary>
        /// <param name="road">The road to display</param>
        public RoadGeneratorDocumentMini(torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Road road)
            : this()
        {
            RoadGeneratorViewModel viewModel = new RoadGeneratorViewModel(road);
            // The smaller view is read-only; both flags are set before LoadControls so every panel
            // is built with editing and context menu entries off.
            viewModel.AllowEditing = DevExpress.Utils.DefaultBoolean.False;
            viewModel.ContextMenuEntriesVisible = false;
            LoadControls(viewModel);
        }

        /// <summary>
        /// Constructor for using RoadGeneratorDocumentMini with given road network
        /// </summary>
        /// <param name="roadNetwork">The roadNetwork to display</param>
        public RoadGeneratorDocumentMini(torneTec.ScenarioManagement.ScenarioAccess.Data.Road.RoadNetwork roadNetwork)
            : this()
        {
            RoadGeneratorViewModel viewModel = new RoadGeneratorViewModel(roadNetwork);
            viewModel.AllowEditing = DevExpress.Utils.DefaultBoolean.False;
            viewModel.ContextMenuEntriesVisible = false;
            LoadControls(viewModel);
        }

        /// <summary>
        /// Closes all popups in the docking panels
        /// </summary>
        public void CloseAllPopups()
        {
            // Only the five panels this view fills are cast; after the parameterless constructor
            // their content is null and the casts fail.
            rg2_miniView.CloseMenu();
            ((SegmentList)pnl_segments.Content).CloseAllPopups();
            ((LaneSectionList)pnl_lanes.Content).CloseAllPopups();
            ((EnvironmentSectionList)pnl_environment.Content).CloseAllPopups();
            ((MapList)pnl_maps.Content).CloseAllPopups();
            ((Preview2D)pnl_2dPreview.Content).CloseAllPopups();
        }

        /// <summary>
        /// Clean up function, to be called when disposing the dockable floating window
        /// </summary>
        public void Dispose()
        {
            // Unlike the full document, no layout is saved; only the shared XGrid selection is
            // released.
            ServiceProviderAdapter.XGrid.SelectedObjects = null;
        }

        /// <summary>
        /// Loads a different road in the control
        /// </summary>
        /// <param name="road">Road to be loaded</param>
        public void LoadRoad(torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Road road)
        {
            // A new view model replaces the old one, and every panel is rebuilt so none still
            // points at the previous road.
            RoadGeneratorViewModel viewModel = new RoadGeneratorViewModel(road);
            viewModel.AllowEditing = DevExpress.Utils.DefaultBoolean.False;
            viewModel.ContextMenuEntriesVisible = false;
            LoadControls(viewModel);
        }

        /// <summary>
        /// Visualizes the RoadGeneratorDocument in the given window handle
        /// </summary>
        /// <param name="parentWindow">IntPtr of the parent handle</param>
        /// <param name="width">The width of the control before visualization</param>
        /// <param name="height">The height of the control before visualization</param>
        public void ShowInHwnd(int parentWindow, int width, int height)
        {
            HwndSourceParameters parameters = new HwndSourceParameters();
            parameters.ParentWindow = new IntPtr(parentWindow);
            parameters.Height = height;
            parameters.Width = width;
            parameters.PositionX = 0;
            parameters.PositionY = 0;
            parameters.WindowStyle = (int)(WindowStyles.WS_VISIBLE | WindowStyles.WS_CHILD);
            // With WS_CHILD the control is embedded in the native parent window, and SizeToContent
            // lets the content decide the final size.
            HwndSource source = new HwndSource(parameters);
            source.RootVisual = this;
            source.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
        }

        /// <summary>
        /// Sets the size of the RoadGeneratorMini UserControl
        /// </summary>
        /// <param name="width">The new width of the control</param>
        /// <param name="height">The new height of the control</param>
        public void SetWindowSize(int width, int height)
        {
            Height = height;
            Width = width;
            this.UpdateLayout();
        }

        /// <summary>
        /// Unlike the full document, no panel is activated here, so each tab group shows whichever
        /// tab the docking manager picks.
        /// </summary>
        private void LoadControls(RoadGeneratorViewModel viewModel)
        {
            SegmentList segmentView = new SegmentList(viewModel);
            pnl_segments.Content = segmentView;
            LaneSectionList laneSectionView = new LaneSectionList(viewModel);
            pnl_lanes.Content = laneSectionView;
            EnvironmentSectionList envrionmentSectionView = new EnvironmentSectionList(viewModel);
            pnl_environment.Content = envrionmentSectionView;
            MapList mapView = new MapList(viewModel);
            pnl_maps.Content = mapView;
            Preview2D preview2DView = new Preview2D(viewModel);
            pnl_2dPreview.Content = preview2DView;
        }
    }
}
