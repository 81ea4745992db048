using System.Windows.Controls;
using System.Windows.Input;

namespace WBDesignerProto4
{
    /// <summary>
    /// A place in the activity diagram where an activity dragged from the toolbox, or moved, is
    /// dropped: after ParentActivityMeta (Next), at the head of its branch ChildNumber (Child), or
    /// first in the chain (Start).
    /// </summary>
    public partial class WBActivityNewPointControl : UserControl
    {
        public WBActivityMeta ParentActivityMeta;
        public WBActivityDiagram ParentActivityDiagram;
        public WBActivityMetaCollection ParentActivityMetaCollecion;
        public int ChildNumber;

        /// <summary>
        /// Start (the diagram's top point) unless its block's markup or constructor says otherwise.
        /// </summary>
        public WBActivityNewPointType NewPointType { get; set; }

        public WBActivityNewPointControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Finishes a pending add or move on this point; handled, so the diagram underneath does
        /// not cancel it.
        /// </summary>
        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (ParentActivityDiagram.ActivityDiagramMode == WBActivityDiagramModes.AddActivity)
            {
                ParentActivityDiagram.ActivityAddFinish(this);
            }
            else if (ParentActivityDiagram.ActivityDiagramMode == WBActivityDiagramModes.MoveActivity)
            {
                ParentActivityDiagram.ActivityMoveFinish(this);
            }
            e.Handled = true;
        }
    }
}
