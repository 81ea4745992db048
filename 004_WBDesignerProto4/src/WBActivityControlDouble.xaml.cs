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
        /// The two branch grids in markup order, gridLeft then gridRight; callers may depend on
        /// this order.
        /// </summary>
        public override List<Grid> GetChildGrids()
        {
            List<Grid> childGrids = new List<Grid>();
            childGrids.Add(this.gridLeft);
            childGrids.Add(this.gridRight);
            return childGrids; 
        }

        /// <summary>
        /// The grid that holds whatever follows once the two branches join.
        /// </summary>
        public override Grid GetNextGrid()
        {
            return this.gridNext;
        }
    }
}
