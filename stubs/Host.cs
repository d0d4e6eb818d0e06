// Plain stand-ins for the host application's services (frame support, property grid, traffic object
// explorer, configuration helpers): they let the editor run, no more.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using torneTec.ModelDesk.TrafficObjectManagerUI;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.ModelDesk.BaseLibraries.FrameSupport
{
    public class EnvironmentAccessor
    {
        public string ApplicationSettingsPath { get; set; } = Path.GetTempPath();
    }

    public static class ServiceProviderAdapter
    {
        public static EnvironmentAccessor EnvironmentAccessor { get; } = new EnvironmentAccessor();

        public static IXGrid XGrid { get; set; }
    }

    public static class DialogProvider
    {
        public static object GetExplorer(IXGrid xgrid)
        {
            return new Explorer();
        }

        public static void CloseTOMSelectionDialog()
        {
        }
    }

    public static class DialogViewer
    {
        public static void CloseTableEditorDialog()
        {
        }
    }

    /// <summary>
    /// The host's message sink: records each message and answers the given default.
    /// </summary>
    public static class MessageHandler
    {
        public enum DialogResultCode
        {
            OK,
            Cancel,
            Yes,
            No,
        }

        public static List<string> Messages { get; } = new List<string>();

        public static DialogResultCode Show(string text, DialogResultCode defaultResult)
        {
            Messages.Add(text);
            return defaultResult;
        }
    }
}

namespace torneTec.Visualization.PropertyGrid
{
    public interface IXGrid
    {
        object[] SelectedObjects { get; set; }
        bool IsReadOnly { get; set; }
        void Refresh();
        void BringToFront();
    }

    /// <summary>
    /// Holds the selection and read-only flag; it draws nothing.
    /// </summary>
    public class XGrid : IXGrid
    {
        public object[] SelectedObjects { get; set; }

        public bool IsReadOnly { get; set; }

        public void Refresh()
        {
        }

        public void BringToFront()
        {
        }
    }
}

namespace torneTec.ModelDesk.TrafficObjectManagerUI
{
    public class Explorer : UserControl, IDisposable
    {
        public Explorer()
        {
            Content = new TextBlock { Text = "Traffic object explorer (host stand-in)" };
        }

        public bool AllowDrag { get; set; }

        public void Dispose()
        {
            Content = null;
        }
    }
}

namespace torneTec.Common.Configuration
{
    public static class ImageExtensions
    {
        /// <summary>
        /// Decodes an image resource (PNG bytes) for WPF.
        /// </summary>
        public static ImageSource ToBitmapSource(this byte[] image)
        {
            return BitmapFrame.Create(new MemoryStream(image), BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
        }
    }
}
