using System;

namespace torneTec.ModelDesk.RoadGenerator.GUI
{
    /// <summary>
    /// Window styles for embedding a view in a native parent window.
    /// </summary>
    [Flags]
    public enum WindowStyles
    {
        WS_CHILD = 0x40000000,
        WS_VISIBLE = 0x10000000,
    }
}
