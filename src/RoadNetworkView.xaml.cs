/*
 * Hosts a road network editor that switches between three mutually exclusive panels: the docked
 * network panels, one road's detail view and one junction's detail view. The public constructor
 * builds a RoadNetworkViewManager, and every list panel, detail view and the property grid is
 * driven through it. Navigation requests from the view manager and from the detail views all go to
 * OpenRoad, OpenJunction or OpenNetwork. Each of these first disposes any current detail view and
 * then toggles panel visibility. The docking layout is loaded from a file under the application
 * settings path at construction and saved back in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Docking.Base;
using torneTec.ModelDesk.BaseLibraries.FrameSupport;
using torneTec.ModelDesk.RoadGenerator.GUI;
using torneTec.ModelDesk.RoadGenerator.GUI.Junction;
using torneTec.ModelDesk.RoadGenerator.GUI.Road;
using torneTec.ModelDesk.RoadGenerator.GUI.RoadNetwork;
using torneTec.ModelDesk.RoadGenerator.Messages;
using torneTec.ModelDesk.TrafficObjectManagerUI;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.ModelDesk.RoadGenerator.GUI
{
    /// <summary>
    /// Interaction logic for RoadNetworkView.xaml
    /// </summary>
    public partial class RoadNetworkView
    {
        /// <summary>
        /// The junction detail view currently shown. Each open method first calls
        /// DisposeRoadAndJunctionView, so at most one of junctionView and roadView is non-null, and
        /// both are null while the network panels are shown.
        /// </summary>
        private JunctionView junctionView;
        /// <summary>
        /// Created by the public constructor and set to null at the end of Dispose, so the null
        /// checks elsewhere cover a view that has been disposed.
        /// </summary>
        private RoadNetworkViewManager viewManager;
        private RoadView roadView;
        /// <summary>
        /// Holds a one-element array with the road or junction last opened in a detail view.
        /// OpenNetwork hands it back to the property grid and the selection when returning to the
        /// network panels.
        /// </summary>
        private object[] lastSelectedObjects;
        /// <summary>
        /// Set to true when the dock context menu opens and back to false when that menu closes, so
        /// callers can tell whether the menu is showing.
        /// </summary>
        private bool layoutPanelDockerMenuOpen;
        
        /// <summary>
        /// File name combined with ApplicationSettingsPath. The same path is read in the
        /// constructor and written in Dispose.
        /// </summary>
        private readonly string layoutName = "RoadGeneratorNetworkViewLayout.xml";
        private RoadNetworkView()
        {
            InitializeComponent();

            var workspaceManager = WorkspaceManager.GetWorkspaceManager(rg2_roadNetworkPanel);
            // The docking state is captured as "Default" before the saved layout is applied, so
            // ResetLayout can return to the layout defined in XAML even after a stored one has
            // been loaded.
            workspaceManager.CaptureWorkspace("Default");
            try
            {
                string path = ServiceProviderAdapter.EnvironmentAccessor.ApplicationSettingsPath + @"\" + layoutName;

                workspaceManager.LoadWorkspace("Layout", path);
                workspaceManager.ApplyWorkspace("Layout");
                
            }
            catch (Exception)
            {
                // Any exception from loading or applying the saved layout, such as a missing file,
                // is reported as a message instead of being thrown, and the XAML layout stays in
                // effect.
                RoadGeneratorMessageManagerAdapter.Instance.Submit(new GUI_LAYOUT_NOT_LOADED());
            }
        }

        /// <summary>
        /// Chains to the private constructor, so the layout is already loaded before the view
        /// manager and its event handlers are wired up.
        /// </summary>
        public RoadNetworkView(torneTec.ScenarioManagement.ScenarioAccess.Data.Road.RoadNetwork roadNetwork) : this()
        {
            viewManager = new RoadNetworkViewManager(roadNetwork);
            viewManager.OpenJunctionView += ViewManager_OpenJunctionView;
            viewManager.OpenRoadView += ViewManager_OpenRoadView;
            viewManager.ShowPropertyReference += ViewManager_ShowPropertyReference;

            // Watching the network's items lets the view leave a road or junction detail view when
            // that item is removed from the network.
            viewManager.RoadNetwork.RoadNetworkItems.CollectionChanged += RoadNetworkItemsOnCollectionChanged;
        }

        /// <summary>
        /// Returns the help id of whichever detail view is open. Otherwise the id is chosen by the
        /// type of the content in the active dock panel, and the same fallback id is used both when
        /// no panel is active and when the content type is not listed.
        /// </summary>
        public int HelpId
        {
            get
            {
                if (roadView != null)
                {
                    return roadView.HelpId;
                }
                else if (junctionView != null)
                {
                    return junctionView.HelpId;
                }
                else
                {
                    // The as-cast yields null when the active dock item is not a LayoutPanel, and
                    // that case takes the fallback branch.
                    LayoutPanel panel = rg2_roadNetworkPanel.ActiveDockItem as LayoutPanel;
                    if (panel == null)
                    {
                        return 21216;
                    }
                    else
                    {
                        object panelContent = panel.Content;
                        if (panelContent is RoadNetworkSignalGroupList)
                        {
                            return 503316495;
                        }
                        else if (panelContent is RoadNetworkTrafficObjectList)
                        {
                            return 21223;
                        }
                        else if (panelContent is RoadNetworkPositionMarkerList)
                        {
                            return 21215;
                        }
                        else if (panelContent is RouteList)
                        {
                            return 21214;
                        }
                        else if (panelContent is RoadNetworkElementList)
                        {
                            return 21212;
                        }
                        else
                        {
                            return 21216;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Read-only; the value is kept up to date by the menu show and close handlers.
        /// </summary>
        public bool LayoutPanelDockerMenuOpen
        {
            get { return layoutPanelDockerMenuOpen; }
        }

        /// <summary>
        /// Raised only at the end of ViewManager_ShowPropertyReference, after the owning road,
        /// junction or network panel has been shown.
        /// </summary>
        public event EventHandler RequestBringToFront;

        /// <summary>
        /// Subscribes to Closed on each menu instance as it is shown; Menu_Closed removes the
        /// subscription again, so handlers do not pile up across repeated openings.
        /// </summary>
        private void Rg2_roadNetworkPanel_OnShowingMenu(object sender, ShowingMenuEventArgs e)
        {
            ItemContextMenu menu = e.Menu as ItemContextMenu;

            if (menu != null)
            {
                menu.Closed += Menu_Closed;
                layoutPanelDockerMenuOpen = true;
            }
        }

        private void Menu_Closed(object sender, EventArgs e)
        {
            ItemContextMenu menu = sender as ItemContextMenu;

            if (menu != null)
            {
                menu.Closed -= Menu_Closed;
                layoutPanelDockerMenuOpen = false;
            }
        }

        /// <summary>
        /// Click handler for the "Switch to road network view" button that OpenRoad and
        /// OpenJunction place above their detail view.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            OpenNetwork();
        }

        /// <summary>
        /// Null check covers calls after Dispose, when viewManager is null.
        /// </summary>
        public void ClearProperties()
        {
            if (viewManager != null)
            {
                viewManager.ClearProperties();
            }
        }

        /// <summary>
        /// Closes popups in the detail views, the dock menu and each panel's content. Each cast
        /// assumes the panel holds the control type that LoadControls placed there, and panels that
        /// are still empty, as before the first Loaded event, are skipped.
        /// </summary>
        public void CloseAllPopups()
        {
            if (junctionView != null)
            {
                junctionView.CloseAllPopups();
            }

            if (roadView != null)
            {
                roadView.CloseAllPopups();
            }

            rg2_roadNetworkPanel.CloseMenu();

            if (pnl_roadNetworkList.Content != null)
            {
                ((RoadNetworkElementList)pnl_roadNetworkList.Content).CloseAllPopups();
            }

            if (pnl_routes.Content != null)
            {
                ((RouteList)pnl_routes.Content).CloseAllPopups();
            }

            if (pnl_markers.Content != null)
            {
                ((RoadNetworkPositionMarkerList)pnl_markers.Content).CloseAllPopups();
            }
            if (pnl_objects.Content != null)
            {
                ((RoadNetworkTrafficObjectList)pnl_objects.Content).CloseAllPopups();
            }

            if (pnl_signals.Content != null)
            {
                ((RoadNetworkSignalGroupList)pnl_signals.Content).CloseAllPopups();
            }

            if (pnl_2dPreview.Content != null)
            {
                ((RoadNetwork2DChartCS)pnl_2dPreview.Content).CloseAllPopups();
            }
        }

        /// <summary>
        /// Saves the layout first, while the dock controls are still intact, by capturing the
        /// current state into the "Layout" workspace and writing it to the settings file. It then
        /// clears the properties and selection and disposes the detail views and panel controls,
        /// and finally detaches from and disposes the view manager.
        /// </summary>
        public void Dispose()
        {
            string path = ServiceProviderAdapter.EnvironmentAccessor.ApplicationSettingsPath + @"\" + layoutName;

            var workspaceManager = WorkspaceManager.GetWorkspaceManager(rg2_roadNetworkPanel);

            workspaceManager.CaptureWorkspace("Layout");

            workspaceManager.SaveWorkspace("Layout", path);

            ClearProperties();

            if (lastSelectedObjects != null)
            {
                // Array.Clear sets every element to null but keeps the array, so a later
                // OpenNetwork would restore nulls rather than the removed road or junction.
                Array.Clear(lastSelectedObjects, 0, lastSelectedObjects.Length);
            }

            DisposeRoadAndJunctionView();
            ((RoadNetworkElementList)pnl_roadNetworkList.Content).Dispose();
            ((RouteList)pnl_routes.Content).Dispose();
            ((RoadNetworkPositionMarkerList)pnl_markers.Content).Dispose();
            ((RoadNetworkTrafficObjectList)pnl_objects.Content).Dispose();
            ((RoadNetworkSignalGroupList)pnl_signals.Content).Dispose();
            ((RoadNetwork2DChartCS)pnl_2dPreview.Content).Dispose();
            // Unsubscribes before disposing so the view manager and the network collection no
            // longer keep this view reachable or call back into it.
            if (viewManager != null)
            {
                viewManager.OpenJunctionView -= ViewManager_OpenJunctionView;
                viewManager.OpenRoadView -= ViewManager_OpenRoadView;

                viewManager.RoadNetwork.RoadNetworkItems.CollectionChanged -= RoadNetworkItemsOnCollectionChanged;
                viewManager.Dispose();
                viewManager = null;
            }
        }
        
        private void FireRequestBringToFront()
        {
            if (RequestBringToFront != null)
            {
                RequestBringToFront(this, EventArgs.Empty);
            }
        }
        
        /// <summary>
        /// Creates a fresh control for each dock panel, all sharing the given view manager, and
        /// then makes the property grid editable if one is available.
        /// </summary>
        private void LoadControls(RoadNetworkViewManager viewManager)
        {
            RoadNetworkElementList roadNetworkElementList = new RoadNetworkElementList(viewManager);
            pnl_roadNetworkList.Content = roadNetworkElementList;

            RouteList routeList = new RouteList(viewManager);
            pnl_routes.Content = routeList;

            RoadNetworkPositionMarkerList markerList = new RoadNetworkPositionMarkerList(viewManager);
            pnl_markers.Content = markerList;

            RoadNetworkTrafficObjectList objectList = new RoadNetworkTrafficObjectList(viewManager);
            pnl_objects.Content = objectList;

            RoadNetworkSignalGroupList signalList = new RoadNetworkSignalGroupList(viewManager);
            pnl_signals.Content = signalList;

            RoadNetwork2DChartCS twoDPanel = new RoadNetwork2DChartCS(viewManager);
            pnl_2dPreview.Content = twoDPanel;

            if (ServiceProviderAdapter.XGrid != null)
            {
                ServiceProviderAdapter.XGrid.IsReadOnly = false;
            }
        }

        /// <summary>
        /// Shows a wait cursor, discards any previous detail view and builds a junction view with a
        /// return button in grid row 0 and the view in row 1. The junction view's own navigation
        /// events go to the same handlers as the view manager's, so moving from one junction or
        /// road to another works from inside a detail view too.
        /// </summary>
        public void OpenJunction(VMJunction junction, List<VMJunctionShape> selectedShapes = null)
        {
            Mouse.OverrideCursor = Cursors.Wait;

            DisposeRoadAndJunctionView();

            // create junction view
            JunctionView view = new JunctionView(junction, viewManager.RoadNetwork, selectedShapes);
            this.junctionView = view;
            this.junctionView.OpenJunctionView += ViewManager_OpenJunctionView;
            this.junctionView.OpenRoadView += ViewManager_OpenRoadView;
            // return button
            Button btn = new Button();
            btn.Click += Button_Click;
            btn.Content = "Switch to road network view";
            btn.FontSize = 14d;
            btn.FontWeight = FontWeights.Bold;
            Grid.SetRow(btn, 0);
            Grid.SetRow(view, 1);

            // put controls together
            this.rg2_junctionPanel.Children.Clear();
            this.rg2_junctionPanel.Children.Add(btn);
            this.rg2_junctionPanel.Children.Add(view);

            // change complete panel
            this.rg2_roadPanel.Visibility = Visibility.Collapsed;
            this.rg2_roadNetworkPanel.Visibility = Visibility.Collapsed;
            this.rg2_junctionPanel.Visibility = Visibility.Visible;

            // Remembered so that returning to the network panels reselects this junction in the
            // property grid.
            this.lastSelectedObjects = new object[] { junction };
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// When showReference is true the property grid is cleared instead of getting back the last
        /// selected road or junction; ViewManager_ShowPropertyReference uses this for references
        /// owned by the network itself.
        /// </summary>
        private void OpenNetwork(bool showReference = false)
        {
            Mouse.OverrideCursor = Cursors.Wait;

            // Dialogs opened from a detail view are closed before that view is disposed.
            DialogViewer.CloseTableEditorDialog();
            DialogProvider.CloseTOMSelectionDialog();

            DisposeRoadAndJunctionView();

            // clear controls
            this.rg2_junctionPanel.Children.Clear();
            this.rg2_roadPanel.Children.Clear();

            // change complete panel
            this.rg2_junctionPanel.Visibility = Visibility.Collapsed;
            this.rg2_roadPanel.Visibility = Visibility.Collapsed;
            this.rg2_roadNetworkPanel.Visibility = Visibility.Visible;
            this.rg2_roadNetworkPanel.DockController.Activate(pnl_2dPreview);
            // The selection is emptied and then rebuilt from lastSelectedObjects, so the road or
            // junction just left stays selected in the network panels.
            viewManager.SelectedRoadsOrJunctions.Clear();
            if (ServiceProviderAdapter.XGrid != null)
            {
                if (showReference)
                {
                    ServiceProviderAdapter.XGrid.SelectedObjects = null;
                }
                else
                {
                    ServiceProviderAdapter.XGrid.SelectedObjects = this.lastSelectedObjects;
                    if (lastSelectedObjects != null)
                    {
                        foreach (object curSelectedObject in lastSelectedObjects)
                        {
                            viewManager.SelectedRoadsOrJunctions.Add(curSelectedObject as VMRoadNetworkElement);
                        }
                    }
                }
                ServiceProviderAdapter.XGrid.Refresh();
            }

            Mouse.OverrideCursor = null;

            // Lets the panels refresh once the visibility and selection changes are complete.
            viewManager.FireUserInterfaceUpdate();
        }

        /// <summary>
        /// Mirrors OpenJunction for a road: it disposes the current detail view, adds a return
        /// button in row 0 and the road view in row 1, shows only the road panel and remembers the
        /// road for reselection.
        /// </summary>
        public void OpenRoad(VMRoad road, List<VMRoadShape> selectedShapes = null)
        {
            Mouse.OverrideCursor = Cursors.Wait;

            DisposeRoadAndJunctionView();

            // create road view
            RoadView view = new RoadView(road, viewManager.RoadNetwork, selectedShapes);
            this.roadView = view;
            this.roadView.OpenJunctionView += ViewManager_OpenJunctionView;
            this.roadView.OpenRoadView += ViewManager_OpenRoadView;
            // return button
            Button btn = new Button();
            btn.Click += Button_Click;
            btn.Content = "Switch to road network view";
            btn.FontSize = 14d;
            btn.FontWeight = FontWeights.Bold;
            Grid.SetRow(btn, 0);
            Grid.SetRow(view, 1);

            // put controls together
            this.rg2_roadPanel.Children.Clear();
            this.rg2_roadPanel.Children.Add(btn);
            this.rg2_roadPanel.Children.Add(view);

            // change complete panel
            this.rg2_junctionPanel.Visibility = Visibility.Collapsed;
            this.rg2_roadNetworkPanel.Visibility = Visibility.Collapsed;
            this.rg2_roadPanel.Visibility = Visibility.Visible;

            this.lastSelectedObjects = new object[] { road };
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Resets only the visible part: an open detail view resets its own layout, while the
        /// network panels apply the "Default" workspace captured in the constructor.
        /// </summary>
        public void ResetLayout()
        {
            if (junctionView != null)
            {
                junctionView.ResetLayout();
            }
            else if (roadView != null)
            {
                roadView.ResetLayout();
            }
            else
            {
                var workspaceManager = WorkspaceManager.GetWorkspaceManager(rg2_roadNetworkPanel);
                workspaceManager.ApplyWorkspace("Default");
            }
        }

        /// <summary>
        /// Goes to the open detail view first, then to the view manager; with neither present
        /// nothing happens.
        /// </summary>
        public void RefreshProperties()
        {
            if (junctionView != null)
            {
                junctionView.RefreshProperties();
            }
            else if (roadView != null)
            {
                roadView.RefreshProperties();
            }
            else if (viewManager != null)
            {
                viewManager.RefreshProperties();
            }
        }

        /// <summary>
        /// Same order as RefreshProperties, but the last branch calls the view manager without
        /// checking it for null.
        /// </summary>
        public void ShowProperties()
        {
            if (junctionView != null)
            {
                junctionView.ShowProperties();
            }
            else if (roadView != null)
            {
                roadView.ShowProperties();
            }
            else
            {
                viewManager.ShowProperties();
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded fires again when the control is docked or its tab is switched; the panels of
            // the earlier load are disposed so that they drop their view-manager subscriptions.
            foreach (LayoutPanel panel in new[] { pnl_roadNetworkList, pnl_routes, pnl_markers, pnl_objects, pnl_signals, pnl_2dPreview })
            {
                (panel.Content as IDisposable)?.Dispose();
            }

            // Each load passes the same view manager, so the new panels show the same network and
            // selection state.
            LoadControls(viewManager);

            if (ServiceProviderAdapter.XGrid != null)
            {
                ((IXGrid)ServiceProviderAdapter.XGrid).BringToFront();
            }
        }

        /// <summary>
        /// Only removals are acted on; Add, Replace, Move and Reset are ignored, and any other
        /// action value throws ArgumentOutOfRangeException.
        /// </summary>
        private void RoadNetworkItemsOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:

                    // A single removal event may carry several items, so each one is checked
                    // against the detail view that is currently open.
                    foreach (var oldItem in e.OldItems)
                    {
                        var junction = oldItem as VMJunction;
                        if (junction != null)
                        {
                            // Local copy is read each time through the loop, because OpenNetwork
                            // sets the field to null and a later item must then find no open view.
                            var junctionView = this.junctionView;
                            if (junctionView?.viewManager?.Junction != null)
                            {
                                if (junctionView.viewManager.Junction.Equals(junction))
                                {
                                    // The open junction was removed, so the view returns to the
                                    // network panels and the grid shows the network's properties
                                    // instead of the deleted junction's.
                                    OpenNetwork();
                                    this.viewManager.ShowProperties();
                                }
                            }
                        }
                        var road = oldItem as VMRoad;
                        if (road != null)
                        {
                            var roadView = this.roadView;
                            if (roadView?.viewManager?.Road != null)
                            {
                                // Same handling as for junctions: only a removal of the road that
                                // is currently shown leaves its detail view.
                                if (roadView.viewManager.Road.Equals(road))
                                {
                                    OpenNetwork();
                                    this.viewManager.ShowProperties();
                                }
                            }
                        }
                    }
                    
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Move:
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Signature matches both the view manager's event and the detail views' events, so one
        /// handler serves both sources.
        /// </summary>
        private void ViewManager_OpenJunctionView(VMJunction junction, List<VMJunctionShape> selectedShapes = null)
        {
            OpenJunction(junction, selectedShapes);
        }

        private void ViewManager_OpenRoadView(VMRoad road, List<VMRoadShape> selectedShapes = null)
        {
            OpenRoad(road, selectedShapes);
        }

        /// <summary>
        /// The owner's type decides which view is opened; the new road or junction view then brings
        /// up the referenced view model. A reference with any other owner returns to the network
        /// panels, clears the grid and activates the element list panel. In every case listeners
        /// are then asked to bring this view to the front.
        /// </summary>
        private void ViewManager_ShowPropertyReference(object sender, RoadNetworkShowPropertyReferenceEventArgs e)
        {
            if (e.Owner is VMJunction)
            {
                this.OpenJunction(e.Owner as VMJunction);
                // Relies on OpenJunction having just assigned junctionView.
                this.junctionView.ShowPropertyReference(e.ViewModel);
            }
            else if (e.Owner is VMRoad)
            {
                this.OpenRoad(e.Owner as VMRoad);
                this.roadView.ShowPropertyReference(e.ViewModel);
            }
            else
            {
                OpenNetwork(true);
                this.rg2_roadNetworkPanel.DockController.Activate(pnl_roadNetworkList);
            }
            FireRequestBringToFront();
        }

        /// <summary>
        /// Unsubscribes before disposing, so a view that is being torn down can no longer trigger
        /// navigation here, and sets each field to null so that only one detail view exists at a
        /// time.
        /// </summary>
        private void DisposeRoadAndJunctionView()
        {
            if (junctionView != null)
            {
                junctionView.OpenJunctionView -= ViewManager_OpenJunctionView;
                junctionView.OpenRoadView -= ViewManager_OpenRoadView;
                junctionView.Dispose();
                junctionView = null;
            }

            if (roadView != null)
            {
                roadView.OpenJunctionView -= ViewManager_OpenJunctionView;
                roadView.OpenRoadView -= ViewManager_OpenRoadView;
                roadView.Dispose();
                roadView = null;
            }
        }
    }
}
