// Stand-in for the commercial docking library (not served by any registry here): a dock layout of
// groups, tabbed groups and captioned panels with activation, an item context menu and workspaces.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using DevExpress.Xpf.Docking.Base;
using DevExpress.Xpf.Docking.VisualElements;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/docking", "DevExpress.Xpf.Docking")]

namespace DevExpress.Xpf.Docking
{
    /// <summary>
    /// Holds one root LayoutGroup as its content and tracks the active panel.
    /// </summary>
    public class DockLayoutManager : ContentControl, IDisposable
    {
        public DockLayoutManager()
        {
            DockController = new DockController(this);
        }

        public event EventHandler<ShowingMenuEventArgs> ShowingMenu;

        public FrameworkElement ActiveDockItem { get; internal set; }

        public DockController DockController { get; }

        /// <summary>
        /// Every group and panel of the layout, in the order the XAML declares them.
        /// </summary>
        internal IEnumerable<FrameworkElement> Items()
        {
            return Walk(Content as FrameworkElement);
        }

        private static IEnumerable<FrameworkElement> Walk(FrameworkElement item)
        {
            if (item == null)
            {
                yield break;
            }
            yield return item;
            IEnumerable children = item switch
            {
                LayoutGroup group => group.Children,
                TabbedGroup tabs => tabs.Panels,
                _ => Array.Empty<FrameworkElement>(),
            };
            foreach (FrameworkElement child in children)
            {
                foreach (FrameworkElement inner in Walk(child))
                {
                    yield return inner;
                }
            }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            foreach (LayoutPanel panel in Items().OfType<LayoutPanel>())
            {
                panel.Menu.Opened += (sender, args) => ShowingMenu?.Invoke(this, new ShowingMenuEventArgs(panel.Menu));
            }
        }

        /// <summary>
        /// Clicking into a panel makes it the active item.
        /// </summary>
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            for (DependencyObject element = e.OriginalSource as DependencyObject; element is Visual; element = VisualTreeHelper.GetParent(element))
            {
                if (element is LayoutPanel panel)
                {
                    ActiveDockItem = panel;
                    break;
                }
            }
            base.OnPreviewMouseDown(e);
        }

        public void CloseMenu()
        {
            foreach (LayoutPanel panel in Items().OfType<LayoutPanel>())
            {
                panel.Menu.IsOpen = false;
            }
        }

        public void Dispose()
        {
            CloseMenu();
            ActiveDockItem = null;
        }
    }

    public class DockController
    {
        private readonly DockLayoutManager manager;

        internal DockController(DockLayoutManager manager)
        {
            this.manager = manager;
        }

        /// <summary>
        /// Shows the panel, brings its tab forward and makes it the active item.
        /// </summary>
        public void Activate(LayoutPanel item)
        {
            item.SetHidden(false);
            if (item.Parent is TabItem tab)
            {
                tab.IsSelected = true;
            }
            manager.ActiveDockItem = item;
        }
    }

    /// <summary>
    /// Lays its children side by side (Horizontal) or one below the other (Vertical); a panel's
    /// ItemWidth fixes its column width.
    /// </summary>
    public class LayoutGroup : Grid
    {
        public Orientation Orientation { get; set; } = Orientation.Horizontal;

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            for (int i = 0; i < Children.Count; i++)
            {
                if (Orientation == Orientation.Horizontal)
                {
                    GridLength width = (Children[i] as LayoutPanel)?.ItemWidth ?? new GridLength(1, GridUnitType.Star);
                    ColumnDefinitions.Add(new ColumnDefinition { Width = width });
                    SetColumn(Children[i], i);
                }
                else
                {
                    RowDefinitions.Add(new RowDefinition());
                    SetRow(Children[i], i);
                }
            }
        }
    }

    /// <summary>
    /// Shows its panels as tabs, the first one in front.
    /// </summary>
    [ContentProperty(nameof(Panels))]
    public class TabbedGroup : TabControl
    {
        public Collection<LayoutPanel> Panels { get; } = new Collection<LayoutPanel>();

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            foreach (LayoutPanel panel in Panels)
            {
                Items.Add(new TabItem { Header = panel.Caption, Content = panel });
            }
            SelectedIndex = Items.Count > 0 ? 0 : -1;
        }
    }

    /// <summary>
    /// A captioned panel: the caption line (image, text, item context menu) above the content.
    /// </summary>
    public class LayoutPanel : DockPanel
    {
        private readonly Image image = new Image { Width = 16, Height = 16 };
        private readonly TextBlock caption = new TextBlock();

        public LayoutPanel()
        {
            StackPanel header = new StackPanel { Orientation = Orientation.Horizontal, Background = Brushes.LightSteelBlue };
            header.Children.Add(image);
            header.Children.Add(caption);
            header.ContextMenu = Menu = new ItemContextMenu(this);
            SetDock(header, Dock.Top);
            Children.Add(header);
            Children.Add(ContentPresenter = new PanelContentPresenter());
        }

        public string Caption
        {
            get { return caption.Text; }
            set { caption.Text = value; }
        }

        public object Content
        {
            get { return ContentPresenter.Content; }
            set { ContentPresenter.Content = value; }
        }

        public ImageSource CaptionImage
        {
            get { return image.Source; }
            set { image.Source = value; }
        }

        public GridLength ItemWidth { get; set; } = new GridLength(1, GridUnitType.Star);

        public PanelContentPresenter ContentPresenter { get; }

        internal ItemContextMenu Menu { get; }

        internal void SetHidden(bool hidden)
        {
            Visibility = hidden ? Visibility.Collapsed : Visibility.Visible;
            if (Parent is TabItem tab)
            {
                tab.Visibility = Visibility;
            }
        }
    }

    /// <summary>
    /// The context menu of a panel caption; its one entry hides the panel.
    /// </summary>
    public class ItemContextMenu : ContextMenu
    {
        internal ItemContextMenu(LayoutPanel panel)
        {
            MenuItem hide = new MenuItem { Header = "Hide" };
            hide.Click += (sender, e) => panel.SetHidden(true);
            Items.Add(hide);
        }
    }
}

namespace DevExpress.Xpf.Docking.Base
{
    public class ShowingMenuEventArgs : EventArgs
    {
        public ShowingMenuEventArgs(ContextMenu menu)
        {
            Menu = menu;
        }

        public ContextMenu Menu { get; }
    }
}

namespace DevExpress.Xpf.Docking.VisualElements
{
    /// <summary>
    /// Presents a LayoutPanel's content.
    /// </summary>
    public class PanelContentPresenter : ContentPresenter
    {
    }
}

namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        True,
        False,
        Default,
    }
}
