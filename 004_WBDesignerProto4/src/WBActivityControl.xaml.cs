/*
 * Wraps one diagram activity in a control. The constructor stores the metadata and the parent
 * diagram, then picks an inner control by the activity's child count. It adds that control to
 * LayoutRoot, stretched to fill it, and takes the control's child grids and next grid for mouse
 * handling. InitializeComponent must run first because it creates LayoutRoot. ActivityDiagram and
 * ActivityMeta must be assigned before _setControlType, because the inner control is built from
 * them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Collections.Generic;

namespace WBDesignerProto4
{
	public partial class WBActivityControl : UserControl
	{
        /// <summary>
        /// Workbench Activity (meta data)
        /// </summary>
        public WBActivityMeta ActivityMeta;
        private WBActivityControlNumber _control;     

        /// <summary>
        /// Array of child grids for mouse events
        /// </summary>
		public List<Grid> ChildGrids;
        public Grid NextGrid;

        /// <summary>
        /// Parent ActivityDiagram of the ActivityControl
        /// </summary>
        public WBActivityDiagram ActivityDiagram;

        private void _setControlType()
        {
            // The layout depends on how many child containers the activity has: zero children
            // selects the single-body control and two children select the double control.
            switch (this.ActivityMeta.ChildListGuids.Count)
            {
                case 0:
                    this._control = new WBActivityControlSingle(ActivityMeta, ActivityDiagram);
                    break;
                case 2:
                    this._control = new WBActivityControlDouble(ActivityMeta, ActivityDiagram);
                    break;
                
            }

            this.LayoutRoot.Children.Add(_control);

            this._control.HorizontalAlignment = HorizontalAlignment.Stretch;
            this._control.VerticalAlignment = VerticalAlignment.Stretch;
            this._control.Margin = new Thickness(0, 0, 0, 0);

            // The grids come from the chosen inner control, so they are only valid after it has
            // been created and added.
            this.ChildGrids = this._control.GetChildGrids();

            this.NextGrid = this._control.GetNextGrid();

        }
        #region constructor
        /// <summary>
        /// Constructor for Activity Widget
        /// </summary>
        /// <param name="activityMeta"></param>
		public WBActivityControl(WBActivityMeta activityMeta, WBActivityDiagram activityDiagram)
		{
			this.InitializeComponent();
            // This is set before _setControlType, which passes the diagram into the inner control.
            ActivityDiagram = activityDiagram;

            this.ActivityMeta = activityMeta;

            _setControlType();
            
		}
        #endregion
       
    }
}
