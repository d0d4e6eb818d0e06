/*
 * Shows a view manager's items in one or more stacked WPF DataGrids and keeps each grid's row
 * selection in step with a selection collection owned by the manager, in both directions. AddGrid
 * builds a grid and wires its two selection handlers through a shared flag. It also records how to
 * detach the collection handler, and Dispose runs those records after PanelBase's cleanup.
 * UpdatePanel commits edits and refreshes every grid when the network asks for a UI update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Utils;

namespace torneTec.ModelDesk.RoadGenerator.GUI
{
    /// <summary>
    /// A panel of one or two tables of a view manager's items, each kept in step with one Selected*
    /// collection of the manager.
    /// </summary>
    public abstract class ListBase : PanelBase
    {
        private readonly Grid layout = new Grid();
        private readonly List<DataGrid> grids = new List<DataGrid>();
        private readonly List<Action> unhook = new List<Action>();

        /// <param name="open">What a double-click on a row does with its item; null for nothing.</param>
        protected ListBase(BaseViewManager manager, IEnumerable items, IList selection, Action<object> open = null) : base(manager)
        {
            Content = layout;
            AddGrid(items, selection, open);
        }

        /// <summary>
        /// Adds a table below the others.
        /// </summary>
        protected void AddGrid(IEnumerable items, IList selection, Action<object> open = null)
        {
            DataGrid grid = new DataGrid
            {
                ItemsSource = items,
                AutoGenerateColumns = true,
                CanUserAddRows = false,
                CanUserDeleteRows = false,
                IsReadOnly = manager.AllowEditing == DefaultBoolean.False,
            };
            // Properties marked Browsable(false), such as the child collections of the road and
            // junction view models, get no column.
            grid.AutoGeneratingColumn += (sender, e) => e.Cancel = !((PropertyDescriptor)e.PropertyDescriptor).IsBrowsable;

            // One flag per grid, shared by both handlers. A change from the grid updates the
            // collection, whose CollectionChanged would otherwise clear and refill the grid
            // selection and raise SelectionChanged again, in a loop.
            bool updating = false;
            grid.SelectionChanged += (sender, e) =>
            {
                if (updating)
                {
                    return;
                }
                updating = true;
                foreach (object item in e.RemovedItems)
                {
                    selection.Remove(item);
                }
                foreach (object item in e.AddedItems)
                {
                    // Contains keeps an item that is already in the collection, for example one
                    // added elsewhere first, from being added twice.
                    if (!selection.Contains(item))
                    {
                        selection.Add(item);
                    }
                }
                updating = false;
            };
            // The selection must implement INotifyCollectionChanged, or the cast below throws
            // InvalidCastException.
            NotifyCollectionChangedEventHandler selectionChanged = (sender, e) =>
            {
                if (updating)
                {
                    return;
                }
                updating = true;
                // The grid selection is rebuilt from the whole collection on every change. With a
                // and b selected and c added, the grid clears, selects a, b and c, and scrolls
                // last to c.
                grid.SelectedItems.Clear();
                foreach (object item in selection)
                {
                    grid.SelectedItems.Add(item);
                    grid.ScrollIntoView(item);
                }
                updating = false;
            };
            ((INotifyCollectionChanged)selection).CollectionChanged += selectionChanged;
            // The collection belongs to the manager and can outlive this panel, so the handler has
            // to be removed in Dispose.
            unhook.Add(() => ((INotifyCollectionChanged)selection).CollectionChanged -= selectionChanged);

            if (open != null)
            {
                grid.MouseDoubleClick += (sender, e) =>
                {
                    // A click that hits no row, such as one on a header or on the empty area below
                    // the rows, finds no DataGridRow and does nothing.
                    if (ItemsControl.ContainerFromElement(grid, e.OriginalSource as DependencyObject) is DataGridRow row)
                    {
                        open(row.Item);
                    }
                };
            }

            layout.RowDefinitions.Add(new RowDefinition());
            // The row index is the number of grids added before, so the first grid goes to row 0
            // and the second to row 1. The RowDefinitions keep the default star height, so the
            // grids share the space equally.
            Grid.SetRow(grid, grids.Count);
            layout.Children.Add(grid);
            grids.Add(grid);
        }

        protected override void UpdatePanel()
        {
            foreach (DataGrid grid in grids)
            {
                // A pending row edit is committed first because Items.Refresh throws
                // InvalidOperationException while an edit is open.
                grid.CommitEdit(DataGridEditingUnit.Row, true);
                grid.Items.Refresh();
            }
        }

        /// <summary>
        /// Closes the context menu and ends a cell edit.
        /// </summary>
        public override void CloseAllPopups()
        {
            base.CloseAllPopups();
            grids.ForEach(grid => grid.CommitEdit(DataGridEditingUnit.Row, true));
        }

        public override void Dispose()
        {
            base.Dispose();
            // By now base.Dispose has run CloseAllPopups, which commits open edits, and has
            // removed the network subscription.
            unhook.ForEach(action => action());
            unhook.Clear();
        }
    }
}
