/*
 * Builds the diagram block for an activity with two child branches and a following step, and wires
 * each add-point control to the activity and the diagram. The overrides hand out the left and
 * right branch grids, in that order, plus the grid for the next step.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections.Generic;

namespace WBDesignerProto4
{
    public partial class WBActivityControlDouble : WBActivityControlNumber
    {
        /// <summary>
        /// As the single block, with add points for the two branches (child 0 on the left, child 1
        /// on the right) and one after the block.
        /// </summary>
        public WBActivityControlDouble(WBActivityMeta activityMeta, WBActivityDiagram activityDiagram)
        {
            // Must come first: the named XAML elements used below, such as gridMain and the add
            // points, are only assigned by this call.
            InitializeComponent();

            ActivityMeta = activityMeta;
            ActivityDiagram = activityDiagram;

            _controlIcon = new WBActivityControlIcon(activityMeta);
            gridMain.Children.Add(_controlIcon);

            WBActivityNewPointControl[] newPoints = { newPointLeft, newPointLeftDown, newPointRight, newPointRightDown, newPointDown };
            for (int i = 0; i < newPoints.Length; i++)
            {
                newPoints[i].ParentActivityMeta = activityMeta;
                newPoints[i].ParentActivityDiagram = activityDiagram;
                newPoints[i].NewPointType = (newPoints[i] == newPointDown) ? WBActivityNewPointType.Next : WBActivityNewPointType.Child;
                // Integer halving maps array position to branch: indexes 0 and 1 give 0, 2 and 3
                // give 1, and newPointDown at index 4 gets 2 even though it is a Next point.
                // Reordering the array changes this numbering.
                newPoints[i].ChildNumber = i / 2;
            }
        }

        public override List<Grid> GetChildGrids()
        {
            List<Grid> childGrids = new List<Grid>();
            childGrids.Add(this.gridLeft);
            childGrids.Add(this.gridRight);
            return childGrids; 
        }

        public override Grid GetNextGrid()
        {
            return this.gridNext;
        }
    }
}
