/*
 * A tree view user control that tracks the selected leaf and tells subscribers when the selection
 * changes. It keeps lists of leaf controls and per-leaf selection states keyed by Guid.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using WBDesignerProto4;

namespace WBDesignerProto4
{
    public partial class WBTreeControl : UserControl
    {
        public string[] SelectableTypes;
        public string[] AllowedChildTypes;
        public string RootPath;
        public WBTreeLeafControl Root { get; set; }
        public WBTreeLeafControl SelectedLeaf { get; set; }
        public WBLookupForm ParentForm { get; set; }

        public WBTreeLeafControlCollection TreeLeafControlCollection = new WBTreeLeafControlCollection();
        public Dictionary<Guid, WBTreeLeafControlState> TreeLeafsSelectionStates = new Dictionary<Guid, WBTreeLeafControlState>();
        public event EventHandler<WBTreeSelectionChangedEventArgs> TreeSelectionChanged;

        public WBTreeControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clears the selection, hides the selector bar and raises the event with a null leaf, so
        /// handlers must accept null.
        /// </summary>
        public void Deselect()
        {
            SelectedLeaf = null;
            LeafSelectorBar.Visibility = Visibility.Collapsed;
            RaiseEvent(null);
        }

        /// <summary>
        /// Copies the event to a local first, so the null check and the call use the same handler.
        /// The sender passed is null, and the control itself travels in the event args.
        /// </summary>
        public void RaiseEvent(WBTreeLeafControl leafControl)
        {
            EventHandler<WBTreeSelectionChangedEventArgs> handler = this.TreeSelectionChanged;

            if (handler != null)
                handler(null, new WBTreeSelectionChangedEventArgs(leafControl, this));
        }

        /// <summary>
        /// Empties the leaf collection before redrawing from Root; with no Root the collection is
        /// simply left empty.
        /// </summary>
        public void UpdateTree()
        {
            TreeLeafControlCollection.Clear();
            
            if (Root != null)
                Root.RedrawControl();
        }
    }
}
