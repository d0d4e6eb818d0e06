using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using DevExpress.Utils;
using torneTec.ModelDesk.BaseLibraries.FrameSupport;
using torneTec.ModelDesk.RoadGenerator.GUI.Junction;
using torneTec.ModelDesk.RoadGenerator.GUI.Road;

namespace torneTec.ModelDesk.RoadGenerator.GUI
{
    /// <summary>
    /// Common part of every view manager: the requests to open a road or junction view, the editing
    /// flags the panels read, and the selection shown in the property grid.
    /// </summary>
    public abstract class BaseViewManager : IDisposable
    {
        public delegate void OpenJunctionViewEventArgs(VMJunction junction, List<VMJunctionShape> selectedShapes = null);
        public delegate void OpenRoadViewEventArgs(VMRoad road, List<VMRoadShape> selectedShapes = null);

        public event OpenJunctionViewEventArgs OpenJunctionView;
        public event OpenRoadViewEventArgs OpenRoadView;

        /// <summary>
        /// Removes the handlers that the Selected* and children collections hold.
        /// </summary>
        private readonly List<Action> unhook = new List<Action>();

        /// <summary>
        /// The items of the Selected* collection that changed last; they are what the property grid shows.
        /// </summary>
        private object[] selectedObjects;

        /// <summary>
        /// False makes every panel read-only.
        /// </summary>
        public DefaultBoolean AllowEditing { get; set; } = DefaultBoolean.Default;

        public bool ContextMenuEntriesVisible { get; set; } = true;

        /// <summary>
        /// Creates a Selected* collection whose changes are shown in the property grid.
        /// </summary>
        protected ObservableCollection<T> Selection<T>()
        {
            ObservableCollection<T> selection = new ObservableCollection<T>();
            selection.CollectionChanged += Selection_CollectionChanged;
            unhook.Add(() => selection.CollectionChanged -= Selection_CollectionChanged);
            return selection;
        }

        /// <summary>
        /// Keeps target filled with the children of the selected items, e.g. the lanes of the
        /// selected lane sections.
        /// </summary>
        protected ObservableCollection<TChild> Children<TParent, TChild>(ObservableCollection<TParent> selected, Func<TParent, IEnumerable<TChild>> children)
        {
            ObservableCollection<TChild> target = new ObservableCollection<TChild>();
            NotifyCollectionChangedEventHandler fill = (sender, e) =>
            {
                target.Clear();
                foreach (TChild child in selected.SelectMany(children))
                {
                    target.Add(child);
                }
            };
            selected.CollectionChanged += fill;
            unhook.Add(() => selected.CollectionChanged -= fill);
            return target;
        }

        private void Selection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            selectedObjects = ((IEnumerable)sender).Cast<object>().ToArray();
            RefreshProperties();
        }

        /// <summary>
        /// Raises OpenRoadView or OpenJunctionView for a road or junction, with the given shape
        /// selected in the new view.
        /// </summary>
        public void OpenElement(VMBase element, VMBase shape = null)
        {
            if (element is VMRoad road)
            {
                OpenRoadView?.Invoke(road, shape is VMRoadShape roadShape ? new List<VMRoadShape> { roadShape } : null);
            }
            else if (element is VMJunction junction)
            {
                OpenJunctionView?.Invoke(junction, shape is VMJunctionShape junctionShape ? new List<VMJunctionShape> { junctionShape } : null);
            }
        }

        public void ShowProperties()
        {
            if (ServiceProviderAdapter.XGrid != null)
            {
                ServiceProviderAdapter.XGrid.SelectedObjects = selectedObjects;
                ServiceProviderAdapter.XGrid.BringToFront();
            }
        }

        public void RefreshProperties()
        {
            if (ServiceProviderAdapter.XGrid != null)
            {
                ServiceProviderAdapter.XGrid.SelectedObjects = selectedObjects;
                ServiceProviderAdapter.XGrid.Refresh();
            }
        }

        public void ClearProperties()
        {
            if (ServiceProviderAdapter.XGrid != null)
            {
                ServiceProviderAdapter.XGrid.SelectedObjects = null;
            }
        }

        public virtual void Dispose()
        {
            unhook.ForEach(action => action());
            unhook.Clear();
            OpenJunctionView = null;
            OpenRoadView = null;
        }
    }
}
