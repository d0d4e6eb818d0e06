// Stand-in for the docking library's workspace support: captures, saves, loads and applies which tab
// is in front in each tabbed group and which panels are hidden, as XML.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Xml.Linq;
using DevExpress.Xpf.Docking;

namespace DevExpress.Xpf.Core
{
    public interface IWorkspaceManager
    {
        void CaptureWorkspace(string name);
        void SaveWorkspace(string name, string path);
        void LoadWorkspace(string name, string path);
        void ApplyWorkspace(string name);
    }

    public class WorkspaceManager : IWorkspaceManager
    {
        private static readonly ConditionalWeakTable<DockLayoutManager, WorkspaceManager> managers = new ConditionalWeakTable<DockLayoutManager, WorkspaceManager>();
        private readonly Dictionary<string, XElement> workspaces = new Dictionary<string, XElement>();
        private readonly DockLayoutManager manager;

        private WorkspaceManager(DockLayoutManager manager)
        {
            this.manager = manager;
        }

        public static IWorkspaceManager GetWorkspaceManager(DockLayoutManager manager)
        {
            return managers.GetValue(manager, key => new WorkspaceManager(key));
        }

        public void CaptureWorkspace(string name)
        {
            // This stub records only the selected tab of each tabbed group and the hidden flag of
            // each named panel, while the DevExpress WorkspaceManager captures the whole dock
            // layout.
            workspaces[name] = new XElement("Workspace",
                manager.Items().OfType<TabbedGroup>().Select(group => new XElement("Group", new XAttribute("Selected", group.SelectedIndex))),
                manager.Items().OfType<LayoutPanel>().Select(panel => new XElement("Panel", new XAttribute("Name", panel.Name), new XAttribute("Hidden", panel.Visibility != Visibility.Visible))));
        }

        public void SaveWorkspace(string name, string path)
        {
            if (workspaces.TryGetValue(name, out XElement workspace))
            {
                workspace.Save(path);
            }
        }

        /// <summary>
        /// A missing file loads nothing; an unreadable one throws.
        /// </summary>
        public void LoadWorkspace(string name, string path)
        {
            if (File.Exists(path))
            {
                workspaces[name] = XElement.Load(path);
            }
        }

        public void ApplyWorkspace(string name)
        {
            if (!workspaces.TryGetValue(name, out XElement workspace))
            {
                return;
            }
            List<TabbedGroup> groups = manager.Items().OfType<TabbedGroup>().ToList();
            int index = 0;
            foreach (XElement group in workspace.Elements("Group").Take(groups.Count))
            {
                groups[index++].SelectedIndex = (int)group.Attribute("Selected");
            }
            List<LayoutPanel> panels = manager.Items().OfType<LayoutPanel>().ToList();
            foreach (XElement panel in workspace.Elements("Panel"))
            {
                panels.FirstOrDefault(item => item.Name == (string)panel.Attribute("Name"))?.SetHidden((bool)panel.Attribute("Hidden"));
            }
        }
    }
}
