/*
 * Record for one registered window: its GUID, the window itself, its cascade index, its original
 * z-order and a minimized flag.
 */
using System;
using System.Windows.Controls;

namespace WBDesignerProto4
{  
    public class WBWindowsRegistryEntry
    {
        public Guid GUID { get; set; }
        public WBWindow Window { get; set; }
        public int IndexInCascade { get; set; }
        public int OriginalZIndex { get; set; }
        public bool IsMinimized { get; set; }
    }
}
