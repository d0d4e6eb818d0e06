/*
 * Base of the list and chart panels. It holds the view manager, adds a Properties context menu
 * when the manager allows it, and, for a network view manager only, calls UpdatePanel on each
 * UserInterfaceUpdate until Dispose unsubscribes.
 */
using System;
using System.Windows.Controls;
using torneTec.ModelDesk.RoadGenerator.GUI.RoadNetwork;

namespace torneTec.ModelDesk.RoadGenerator.GUI
{
    /// <summary>
    /// Common part of the lists and charts: the view manager, the context menu and the refresh on
    /// the network's UserInterfaceUpdate.
    /// </summary>
    public abstract class PanelBase : UserControl, IDisposable
    {
        protected readonly BaseViewManager manager;

        protected PanelBase(BaseViewManager manager)
        {
            this.manager = manager;
            if (manager.ContextMenuEntriesVisible)
            {
                MenuItem properties = new MenuItem { Header = "Properties" };
                properties.Click += (sender, e) => manager.ShowProperties();
                ContextMenu = new ContextMenu();
                ContextMenu.Items.Add(properties);
            }
            // Only a RoadNetworkViewManager is subscribed; with any other manager, this class
            // never triggers UpdatePanel.
            if (manager is RoadNetworkViewManager network)
            {
                network.UserInterfaceUpdate += Manager_UserInterfaceUpdate;
            }
        }

        /// <summary>
        /// Shows the items anew.
        /// </summary>
        protected abstract void UpdatePanel();

        private void Manager_UserInterfaceUpdate(object sender, EventArgs e)
        {
            UpdatePanel();
        }

        public virtual void CloseAllPopups()
        {
            if (ContextMenu != null)
            {
                ContextMenu.IsOpen = false;
            }
        }

        public virtual void Dispose()
        {
            // CloseAllPopups is virtual, so ListBase's override also commits open cell edits
            // before the panel goes.
            CloseAllPopups();
            if (manager is RoadNetworkViewManager network)
            {
                // Without this, the network's event keeps a reference to the panel and keeps
                // refreshing it after it is closed.
                network.UserInterfaceUpdate -= Manager_UserInterfaceUpdate;
            }
        }
    }
}
