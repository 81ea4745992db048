/*
 * Shows a WBActivityMetaCollection as nested grids and lets the user add or move activities by
 * dragging. Render clears the diagram, rebuilds the activity controls and walks the links from
 * FirstActivity: each child chain goes into a child grid and the next activity into the next grid.
 * Adding and moving each work in two phases. A Start method sets the mode and the mouse icon, a
 * Move method repositions the icon, and a Finish method rewires GUID links at the drop point and
 * re-renders. A Break method cancels and leaves the links untouched. The control's own mouse
 * handlers only cancel or track the icon, based on ActivityDiagramMode.
 */
#region Using Directives

using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

#endregion

namespace WBDesignerProto4
{
    public partial class WBActivityDiagram : UserControl
    {
        /// <summary>
        /// The collection is changed in place by the add and move methods, so the caller's instance
        /// sees every edit.
        /// </summary>
        public WBActivityMetaCollection ActivityMetaCollection;
        public WBActivityDiagramModes ActivityDiagramMode;
        public WBWindow HostWindow;

        /// <summary>
        /// Set by ActivityMoveStart and read by ActivityMoveFinish, so the two calls must come in
        /// that order.
        /// </summary>
        private WBActivityMeta _activityToMove;
        /// <summary>
        /// Set by ActivityAddStart and used by ActivityAddFinish to build the new meta.
        /// </summary>
        private WBActivityType _activityType;

        public WBActivityDiagram(WBActivityMetaCollection activityMetaCollection, WBWindow hostWindow)
        {
            InitializeComponent();
            HostWindow = hostWindow;

            // The diagram-level newPoint control is given no parent activity meta, unlike points
            // belonging to an activity.
            newPoint.ParentActivityDiagram = this;
            ActivityDiagramMode = WBActivityDiagramModes.Normal;
            ActivityMetaCollection = activityMetaCollection;
            newPoint.ParentActivityMetaCollecion = ActivityMetaCollection;
            newPoint.ParentActivityMeta = null;

            // The toolbox icons get this diagram so they can start add operations on it.
            activityToolbox.CreateIcons(this);
            // Render needs the named grids, so it runs after InitializeComponent.
            Render();

            // scroll arrows
            scrollDown.ParentScrollViewer = scrollViewer;
            scrollLeft.ParentScrollViewer = scrollViewer;
            scrollRight.ParentScrollViewer = scrollViewer;
            scrollUp.ParentScrollViewer = scrollViewer;
            
            scrollDown.ParentActivityDiagram = this;
            scrollLeft.ParentActivityDiagram = this;
            scrollRight.ParentActivityDiagram = this;
            scrollUp.ParentActivityDiagram = this;
        }
        public void Render()
        {
            // clearing diagram grid
            gridDiagram.Children.Clear();
            gridDiagram.UpdateLayout();

            // creating activity controls
            ActivityMetaCollection.RemoveActivityControls();
            ActivityMetaCollection.CreateActivityControls(this);

            // rendering activity diagram
            _renderActivity(ActivityMetaCollection.FirstActivity, gridDiagram);
            
            // render scroll arrows
            RenderScrollArrows();
        }
        /// <summary>
        /// Recursively places an activity's control in the given grid, then each child chain in the
        /// matching child grid, then the next activity in NextGrid. Example: if A has next B and
        /// child C, A goes in gridDiagram, C in A's ChildGrids[0], and B in A's NextGrid. Recursion
        /// ends when a lookup yields null.
        /// </summary>
        private void _renderActivity(WBActivityMeta activityMeta, Grid grid)
        {
            // if activityMeta is null - exit the method
            if (activityMeta == null) return;

            // adding activity control to grid
            grid.Children.Add(activityMeta.ActivityControl);
            activityMeta.ActivityControl.HorizontalAlignment = HorizontalAlignment.Stretch;

            // render all child average activities
            WBActivityMeta childActivity;
            // ChildGrids is indexed in step with ChildListGuids, so the control must have at least
            // as many child grids as there are child GUIDs.
            for (int i = 0; i < activityMeta.ChildListGuids.Count; i++)
            {
                childActivity = ActivityMetaCollection[activityMeta.ChildListGuids[i]];
                _renderActivity(childActivity, activityMeta.ActivityControl.ChildGrids[i]);
            }

            // render next activity
            childActivity = ActivityMetaCollection[activityMeta.NextActivityGuid];
            _renderActivity(childActivity, activityMeta.ActivityControl.NextGrid);
        }

        // methods of moving
        public void ActivityMoveStart(WBActivityMeta activityToMove, double positionX, double positionY)
        {
            // The mode is what the mouse handlers check to route moves and cancels.
            ActivityDiagramMode = WBActivityDiagramModes.MoveActivity;
            _activityToMove = activityToMove;
            // The icon gets its type here but is not drawn until the first ActivityMoveMove.
            activityMouseIcon.ActivityType = _activityToMove.ActivityType;
        }
        public void ActivityMoveMove(double positionX, double positionY)
        {
            activityMouseIcon.Render(positionX, positionY);
        }
        public void ActivityMoveFinish(WBActivityNewPointControl newPoint)
        {
            // check if where we are heading is really valid
            if (newPoint.NewPointType != WBActivityNewPointType.Start)
                if (!ActivityMetaCollection.
                        IsPossibleToMoveThere(_activityToMove.GUID, 
                        newPoint.ParentActivityMeta.GUID))
                {
                    ActivityMoveBreak();
                    return;
                }

            // replacing seed actives to new place
            ActivityMetaCollection.ReplaceNextsAndChilds(_activityToMove.GUID, _activityToMove.NextActivityGuid);
            if (_activityToMove.Equals(ActivityMetaCollection.FirstActivity))
                ActivityMetaCollection.FirstActivity = ActivityMetaCollection[_activityToMove.NextActivityGuid];

            // preparing data models
            switch (newPoint.NewPointType)
            {
                // Inserts the moved activity before the current first activity.
                case WBActivityNewPointType.Start:
                    if (ActivityMetaCollection.FirstActivity != null)
                        _activityToMove.NextActivityGuid = ActivityMetaCollection.FirstActivity.GUID;
                    ActivityMetaCollection.FirstActivity = _activityToMove;
                    break;
                // Splices it between the parent and the parent's next: with P→Q, moving X gives
                // P→X→Q.
                case WBActivityNewPointType.Next:
                    _activityToMove.NextActivityGuid = newPoint.ParentActivityMeta.NextActivityGuid;
                    newPoint.ParentActivityMeta.NextActivityGuid = _activityToMove.GUID;
                    break;
                // The activity takes over the chosen child slot, and the slot's previous head
                // becomes its next.
                case WBActivityNewPointType.Child:
                    int index = newPoint.ChildNumber;
                    _activityToMove.NextActivityGuid = newPoint.ParentActivityMeta.ChildListGuids[index];
                    newPoint.ParentActivityMeta.ChildListGuids[index] = _activityToMove.GUID;
                    break;
            }
            ActivityDiagramMode = WBActivityDiagramModes.Normal;
            activityMouseIcon.Visibility = Visibility.Collapsed;
            
            // The links have changed, so the whole diagram is rebuilt.
            Render();
        }
        public void ActivityMoveBreak()
        {
            // Cancelling keeps _activityToMove set, but it is only read again after a new
            // ActivityMoveStart.
            activityMouseIcon.Visibility = Visibility.Collapsed;
            ActivityDiagramMode = WBActivityDiagramModes.Normal;
        }

        // methods of adding
        public void ActivityAddStart(WBActivityType activityType, double positionX, double positionY)
        {
            ActivityDiagramMode = WBActivityDiagramModes.AddActivity;
            _activityType = activityType;
            activityMouseIcon.ActivityType = activityType;
            activityMouseIcon.Render(positionX, positionY);
        }
        public void ActivityAddMove(double positionX, double positionY)
        {
            activityMouseIcon.Render(positionX, positionY);
        }
        /// <summary>
        /// Links the new meta the same way ActivityMoveFinish links a moved one, but with no
        /// validity check and no unhooking.
        /// </summary>
        public void ActivityAddFinish(WBActivityNewPointControl newPoint)
        {
            // creating new meta of activity
            WBActivityMeta activityMeta = new WBActivityMeta(_activityType);
            switch (newPoint.NewPointType)
            {
                case WBActivityNewPointType.Start:
                    // if first activity exist, then set it as next activity for new activity
                    if (ActivityMetaCollection.FirstActivity != null)
                        activityMeta.NextActivityGuid = ActivityMetaCollection.FirstActivity.GUID;
                    ActivityMetaCollection.FirstActivity = activityMeta;
                    break;
                case WBActivityNewPointType.Next:
                    // copy next activity guid from parent point and copy activity guid from new point to it's next activity
                    activityMeta.NextActivityGuid = newPoint.ParentActivityMeta.NextActivityGuid;
                    newPoint.ParentActivityMeta.NextActivityGuid = activityMeta.GUID;
                    break;
                case WBActivityNewPointType.Child:
                    int index = newPoint.ChildNumber;
                    activityMeta.NextActivityGuid = newPoint.ParentActivityMeta.ChildListGuids[index];
                    newPoint.ParentActivityMeta.ChildListGuids[index] = activityMeta.GUID;
                    break;
            }
            // Add must come before Render, because _renderActivity finds activities by GUID in the
            // collection.
            ActivityMetaCollection.Add(activityMeta);
            ActivityDiagramMode = WBActivityDiagramModes.Normal;
            activityMouseIcon.Visibility = Visibility.Collapsed;

            Render();
        }
        public void ActivityAddBreak()
        {
            activityMouseIcon.Visibility = Visibility.Collapsed;
            ActivityDiagramMode = WBActivityDiagramModes.Normal;
        }

        // method of closing diagram designer
        public void Close()
        {
            // Closing only discards the activity controls and leaves the meta data intact.
            ActivityMetaCollection.RemoveActivityControls();
        }

        // method of saving
        public void Save()
        {
            
        }

        // мышь выше всего, помимо кнопок
        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The Finish methods need a target point control, so this handler can only cancel a
            // pending add or move.
            if (ActivityDiagramMode == WBActivityDiagramModes.AddActivity)
                ActivityAddBreak();
            if (ActivityDiagramMode == WBActivityDiagramModes.MoveActivity)
                ActivityMoveBreak();
        }
        // мышь выше всего, помимо кнопок
        private void UserControl_MouseMove(object sender, MouseEventArgs e)
        {
            // Positions are taken relative to cnvIcon so the icon follows the pointer in its own
            // canvas.
            if (ActivityDiagramMode == WBActivityDiagramModes.AddActivity)
                ActivityAddMove(e.GetPosition(cnvIcon).X, e.GetPosition(cnvIcon).Y);
            if (ActivityDiagramMode == WBActivityDiagramModes.MoveActivity)
                ActivityMoveMove(e.GetPosition(cnvIcon).X, e.GetPosition(cnvIcon).Y);
        }
        // мышь выше всего, помимо кнопок
        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving the control cancels a drag, so a drop can't complete outside it.
            if (ActivityDiagramMode == WBActivityDiagramModes.AddActivity)
                ActivityAddBreak();
            if (ActivityDiagramMode == WBActivityDiagramModes.MoveActivity)
                ActivityMoveBreak();
        }
        private void UserControl_MouseEnter(object sender, MouseEventArgs e)
        {
            
        }

        private void scrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        /// <summary>
        /// Each arrow's Render is driven by its scroll viewer.
        /// </summary>
        public void RenderScrollArrows()
        {
            scrollDown.Render();
            scrollLeft.Render();
            scrollRight.Render();
            scrollUp.Render();
        }

        /// <summary>
        /// LayoutUpdated fires after layout passes, including those caused by Render, which keeps
        /// the arrows in step with the content.
        /// </summary>
        private void scrollViewer_LayoutUpdated(object sender, EventArgs e)
        {
            RenderScrollArrows();
        }
    }
}
