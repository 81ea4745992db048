/*
 * Shows an activity on the diagram as a grid that holds an icon control built from the activity
 * meta, stretched to fill `gridMain`. The constructor stores the meta and diagram and passes both
 * to `newPoint`. Child grids come from the base class, and the next grid is `gridNext`.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
	public partial class WBActivityControlSingle : WBActivityControlNumber
	{
		public WBActivityControlSingle(WBActivityMeta activityMeta, WBActivityDiagram activityDiagram)
		{
			InitializeComponent();

            ActivityMeta = activityMeta;
            ActivityDiagram = activityDiagram;

            _controlIcon = new WBActivityControlIcon(activityMeta);
            gridMain.Children.Add(_controlIcon);
            _controlIcon.VerticalAlignment = VerticalAlignment.Stretch;
            _controlIcon.HorizontalAlignment = HorizontalAlignment.Stretch;
            

            // `newPoint` gets the same meta and diagram references as this control, so both point
            // at one owner.
            newPoint.ParentActivityMeta = ActivityMeta;
            newPoint.ParentActivityDiagram = activityDiagram;
		}

	    public override List<Grid> GetChildGrids()
	    {
	        return base.GetChildGrids();
	    }

	    public override Grid GetNextGrid()
	    {
            return gridNext;
	    }
	}
}
