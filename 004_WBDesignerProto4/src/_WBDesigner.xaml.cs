/*
 * Hosts a grid-based designer canvas (cnvMain) holding state and action controls, and handles
 * panning and zooming the view, dragging and resizing states, drawing and rewiring actions, and
 * moving action break points. Other controls call the Start methods, which set the shared
 * WBObjectManager.wbEditorMode; the canvas mouse and key handlers dispatch on that mode and set it
 * back to Normal when an operation ends. View changes are animated by one Storyboard that collects
 * every control's double animations. State moves, state resizes and break-point moves are animated
 * by three BackgroundWorkers that step in about 10 ms sleeps and redraw from ProgressChanged. A
 * grid cell is 30 px scaled by ViewZ / 100 and is placed relative to the window centre.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.ComponentModel;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Browser;


namespace WBDesignerProto4
{
    public partial class WBDesigner : UserControl
    {

        /// <summary>
        /// ViewX and ViewY are the grid offset of the view. A state at grid column PositionX lands
        /// at windowWidth / 2 + (PositionX - ViewX - 2) * 30 * ViewZ / 100 on the canvas, and rows
        /// use the same formula with - 1. A pan changes these values by whole cells only.
        /// </summary>
        public int ViewX = 1;
        public int ViewY = 1;
        /// <summary>
        /// Zoom in percent: 100 gives 30 px per grid cell and 50 gives 15 px. Every grid-to-pixel
        /// formula below divides by this value, so it must stay non-zero.
        /// </summary>
        public int ViewZ = 100;

        /// <summary>
        /// Created in code rather than XAML. It is animated with the view, and its current offset
        /// is read back on mouse down so that an interrupted pan can continue from where it visibly
        /// stopped.
        /// </summary>
        public WBDesignerPositionHelperControl _wbDesignerPositionHelperControl;
        /// <summary>
        /// Runs the state move animation. Its progress handler redraws the control held in
        /// _stateControl by the offsets in _moveX and _moveY.
        /// </summary>
        private BackgroundWorker bw;

        public WBDesigner()
        {
            
            InitializeComponent();
            // The helper must be a child of cnvMain to be rendered and animated alongside the
            // states and actions.
            _wbDesignerPositionHelperControl = new WBDesignerPositionHelperControl();
            cnvMain.Children.Add(_wbDesignerPositionHelperControl);

            

            // Back reference that lets the position control (zoom and pan buttons, slider) call
            // Render and Animate on this designer.
            wbDesignerPositionControl.wbDesigner = this;
            // Three workers are wired the same way: progress reporting lets DoWork drive redraws
            // on the UI thread, and the completed handler restarts a request that arrived while
            // the worker was busy. Stopping uses the volatile Stop flags instead of CancelAsync.
            bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);

            // Worker for the state resize animation; its shared fields are the _resizeAnimate
            // ones.
            _resizeAnimateBw = new BackgroundWorker();
            _resizeAnimateBw.DoWork += new DoWorkEventHandler(_resizeAnimateBw_DoWork);
            _resizeAnimateBw.ProgressChanged += new ProgressChangedEventHandler(_resizeAnimateBw_ProgressChanged);
            _resizeAnimateBw.WorkerReportsProgress = true;
            _resizeAnimateBw.WorkerSupportsCancellation = true;
            _resizeAnimateBw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_resizeAnimateBw_RunWorkerCompleted);

            // Worker for the break-point move animation; it redraws the break point's parent
            // action each step.
            _actionBreakPointAnimateBw = new BackgroundWorker();
            _actionBreakPointAnimateBw.DoWork += new DoWorkEventHandler(_actionBreakPointAnimateBw_DoWork);
            _actionBreakPointAnimateBw.ProgressChanged += new ProgressChangedEventHandler(_actionBreakPointBw_ProgressChanged);
            _actionBreakPointAnimateBw.WorkerReportsProgress = true;
            _actionBreakPointAnimateBw.WorkerSupportsCancellation = true;
            _actionBreakPointAnimateBw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_actionBreakPointBw_RunWorkerCompleted);

            // One definition object is reused for every new action; StartActionAdd and
            // ActionAddClear reset it with Clear instead of replacing it.
            NewActionDefinition = new WBDesignerNewAction();
        }

        /// <summary>
        /// Draws everything at once with no animation, shifted by transformX and transformY pixels.
        /// This is used while panning with the mouse (the drag offset) and after edits (0, 0). The
        /// order is helper, then each state followed by its action handlers, then each action.
        /// </summary>
        public void Render(double transformX, double transformY)
        {
            _wbDesignerPositionHelperControl.Render(ViewX, ViewY, ViewZ, transformX, transformY);
            int x = 0;
            for (x = 0; x < WBObjectManager.wbStateControlCollection.Count; x++)
            {
                WBStateControl wbStateControl = WBObjectManager.wbStateControlCollection[x];
                wbStateControl.Render(ViewX, ViewY, ViewZ, transformX, transformY);
                wbStateControl.RenderActionHandlers();
            }
            for (x = 0; x < WBObjectManager.wbActionControlCollection.Count; x++)
            {
                WBActionControl wbActionControl = WBObjectManager.wbActionControlCollection[x];
                wbActionControl.Render(ViewX, ViewY, ViewZ, transformX, transformY);
            }
            
        }

        /// <summary>
        /// One-shot flag read and cleared by the next Animate, which then also animates the
        /// background grid.
        /// </summary>
        private bool _animateWithGrid;
        public void AnimateWithGrid(double transformX, double transformY)
        {
            _animateWithGrid = true;
            Animate(transformX, transformY);
        }

        /// <summary>
        /// Non-null only while a view animation started by Animate is running.
        /// cnvMain_MouseLeftButtonDown uses it to pause and take over an animation in progress, and
        /// storyBoard_Completed sets it back to null.
        /// </summary>
        Storyboard storyBoard;

        public void Animate(double transformX, double transformY)
        {
            
            
            // A fresh board per call. Its Duration comes from WBObjectManager.duration, the same
            // value the background workers use for their timing.
            storyBoard = new Storyboard();
            storyBoard.Duration = WBObjectManager.duration;

            // Each control's Animate prepares its DoubleAnimation objects for the current view,
            // which are then added as children here so that all of them start together and share
            // one duration.
            _wbDesignerPositionHelperControl.Animate(ViewX, ViewY, ViewZ, transformX, transformY);
            storyBoard.Children.Add(_wbDesignerPositionHelperControl.doubleAnimationPositionX);
            storyBoard.Children.Add(_wbDesignerPositionHelperControl.doubleAnimationPositionY);

            int x = 0;
            // A state contributes position, size, font size and icon panel size animations; its
            // action handlers are only redrawn, not animated.
            for (x = 0; x < WBObjectManager.wbStateControlCollection.Count; x++)
            {
                WBStateControl wbStateControl = WBObjectManager.wbStateControlCollection[x];
                wbStateControl.Animate(ViewX, ViewY, ViewZ, transformX, transformY);
                storyBoard.Children.Add(wbStateControl.doubleAnimationPositionX);
                storyBoard.Children.Add(wbStateControl.doubleAnimationPositionY);
                storyBoard.Children.Add(wbStateControl.doubleAnimationSizeX);
                storyBoard.Children.Add(wbStateControl.doubleAnimationSizeY);
                storyBoard.Children.Add(wbStateControl.doubleAnimationFontSize);
                storyBoard.Children.Add(wbStateControl.doubleAnimationIconPanelSizeX);
                storyBoard.Children.Add(wbStateControl.doubleAnimationIconPanelSizeY);
                wbStateControl.RenderActionHandlers();
            }
            // Actions expose a list of animations of variable length, so all of its entries are
            // added.
            for (x = 0; x < WBObjectManager.wbActionControlCollection.Count; x++)
            {
                WBActionControl wbActionControl = WBObjectManager.wbActionControlCollection[x];
                wbActionControl.Animate(ViewX, ViewY, ViewZ, transformX, transformY);
                for (int i = 0; i < wbActionControl.DoubleAnimationList.Count; i++)
                {
                    storyBoard.Children.Add(wbActionControl.DoubleAnimationList[i]);
                }
            }

            // The grid is only included when AnimateWithGrid requested it; otherwise
            // storyBoard_Completed may animate it separately afterwards.
            if (_animateWithGrid)
            {
                designerBackground.Animate(ViewX, ViewY, ViewZ, transformX, transformY);

                for (x = 0; x < designerBackground.DoubleAnimationList.Count; x++)
                {
                    storyBoard.Children.Add(designerBackground.DoubleAnimationList[x]);
                }
            }
            // Cleared before Begin so that a later plain Animate call does not animate the grid
            // again.
            _animateWithGrid = false;
            storyBoard.Begin();
            // The handler is attached to this call's new board, so it runs once, when this
            // animation finishes.
            storyBoard.Completed += new EventHandler(storyBoard_Completed);
        }

        /// <summary>
        /// Runs when a view animation finishes. It may chain a grid-only animation and marks that
        /// no view animation is running any more.
        /// </summary>
        private void storyBoard_Completed(object sender, EventArgs e)
        {
            // The grid is animated on its own only when the background's _viewZ no longer equals
            // ViewZ and no button on the position control is held.
            if (!wbDesignerPositionControl.AreButtonPressed() && designerBackground._viewZ != ViewZ)
            {
                AnimateOnlyGrid(0, 0);
            }
            // Clearing the field tells mouse down that there is nothing left to pause.
            storyBoard = null;
        }

        /// <summary>
        /// Animates only the background to the current view. The board is local and not stored in
        /// storyBoard, so mouse down never pauses it.
        /// </summary>
        public void AnimateOnlyGrid(double transformX, double transformY)
        {
            Storyboard sb = new Storyboard();
            sb.Duration = WBObjectManager.duration;

            designerBackground.Animate(ViewX, ViewY, ViewZ, transformX, transformY);
            for (int x = 0; x < designerBackground.DoubleAnimationList.Count; x++)
            {
                sb.Children.Add(designerBackground.DoubleAnimationList[x]);
            }

            sb.Begin();
        }

        /// <summary>
        /// Slides the last dropped state from its dragged pixel position to the pixel position of
        /// its stored grid cell, together with the actions attached to it. The state comes from
        /// _wbStateControlToMoveOLD, which FinalizeSingleStateMove sets before calling here.
        /// </summary>
        private void AnimateStateMoveWithoutDoubleAnimation()
        {
            WBStateControl _stateControl = _wbStateControlToMoveOLD;
            if (_stateControl == null)
            {
                return;
            }
            // Only one move animation runs at a time. Setting the stop flag makes the running
            // bw_DoWork report 100 and return, which snaps the previous state to its final spot;
            // this one starts when that worker has completed.
            if (bw.IsBusy)
            {
                StopAnimateStateMoveWithoutDoubleAnimation = true;
                _restartAnimateStateMove = true;
                return;
            }
            // From here on, everything the worker's progress handler needs is copied into fields,
            // because a new drag can replace _wbStateControlToMoveOLD while the animation runs.
            this._stateControl = _stateControl;
            double controlX = (double)_stateControl.GetValue(Canvas.LeftProperty);
            double controlY = (double)_stateControl.GetValue(Canvas.TopProperty);

            // Target canvas position of the state's grid cell. Example: windowWidth 800, PositionX
            // 5, ViewX 1, ViewZ 100 gives 400 + (5 - 1 - 2) * 30 = 460.
            double X = WBObjectManager.windowWidth / 2 + ((double)_stateControl.wbStateMeta.PositionX - (double)ViewX - 2)  * 30d * ViewZ / 100;
            double Y = WBObjectManager.windowHeight / 2 + ((double)_stateControl.wbStateMeta.PositionY - (double)ViewY - 1) * 30d * ViewZ / 100;


            // Distance still to travel. If the control sits at Left 475 and the target is 460,
            // _moveX is -15.
            double moveX = X - controlX;
            double moveY = Y - controlY;
            this._moveX = moveX;
            this._moveY = moveY;

            // Actions linked to this state by GUID are redrawn on every step so that their lines
            // follow the moving state.
            List<WBActionMeta> actionControlCollection = WBObjectManager.wbActionMetaCollection.FindActions(_stateControl.wbStateMeta.GUID);
            this._actionControlCollection = actionControlCollection;
            // Cleared just before starting, so that the flag set by the last mouse down does not
            // end the new run after its first sleep.
            StopAnimateStateMoveWithoutDoubleAnimation = false;
            bw.RunWorkerAsync();
        }

        private double _moveX;
        private double _moveY;
        private WBStateControl _stateControl;
        private List<WBActionMeta> _actionControlCollection;
        /// <summary>
        /// Written on the UI thread and polled by bw_DoWork on the worker thread; volatile makes
        /// each poll read the current value. When it is set, the running animation reports 100 and
        /// ends at its final position.
        /// </summary>
        public volatile bool StopAnimateStateMoveWithoutDoubleAnimation;

        /// <summary>
        /// Timing loop on the worker thread. It never touches controls itself; it only reports
        /// percentages, and BackgroundWorker raises ProgressChanged on the thread that started it.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            double durationMiliseconds = WBObjectManager.duration.Milliseconds;
            // One step per 10 ms: a duration of 500 ms gives count 50, and each sleep is 500 / 50
            // = 10 ms. With a duration of 0, count is 0, the loop is skipped and only the final
            // 100 is reported.
            double count = durationMiliseconds * 100 / 1000;
            DateTime timeStart = DateTime.Now;
            DateTime timeEnd = timeStart.AddMilliseconds(durationMiliseconds);
            TimeSpan timeSpan = timeEnd - timeStart;
            //1-------------1000/100 = 10ms
            for (int i = 1; i <= count; i++)
            {
                System.Threading.Thread.Sleep((int)(durationMiliseconds / count));
                // The stop flag is checked after each sleep, so a stop request takes effect within
                // about 10 ms.
                if (StopAnimateStateMoveWithoutDoubleAnimation)
                {
                    bw.ReportProgress(100);
                    return;
                }
                // Progress comes from elapsed wall-clock time, not from the step counter, so slow
                // steps do not stretch the animation. Example: 250 ms elapsed of 500 ms gives 50.
                int percentage = (int)(((double)(DateTime.Now - timeStart).Milliseconds / (double)timeSpan.Milliseconds) * 100);
                // Overshoot ends the run at 100 instead of reporting a value above 100.
                if (percentage > 100)
                {
                    bw.ReportProgress(100);
                    return;
                }
                else
                {
                    bw.ReportProgress(percentage);
                }
            }
            // Every exit path reports 100, so the state always ends drawn exactly at its target.
            bw.ReportProgress(100);
        }

        /// <summary>
        /// Runs on the UI thread for each reported percentage.
        /// </summary>
        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // transX goes from -_moveX at 0% to 0 at 100%. With _moveX = -15, 0% gives 15, 50%
            // gives 7.5 and 100% gives 0. The control is therefore drawn relative to its grid
            // target, with the remaining offset shrinking to nothing.
            double transX = -_moveX + (_moveX * e.ProgressPercentage / 100);
            double transY = -_moveY + (_moveY * e.ProgressPercentage / 100);
            _stateControl.Render(ViewX, ViewY, ViewZ, transX, transY);
            // Actions are drawn with no offset; they take their end points from the states they
            // connect.
            foreach (WBActionMeta actionMeta in _actionControlCollection)
            {
                WBActionControl actionControl = actionMeta.ParentActionControl;
                actionControl.Render(ViewX, ViewY, ViewZ, 0, 0);
            }
        }

        private bool _restartAnimateStateMove;
        /// <summary>
        /// If a move was requested while the worker was busy, it is started now. It uses the
        /// current _wbStateControlToMoveOLD, which is the most recently dropped state.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (_restartAnimateStateMove)
            {
                _restartAnimateStateMove = false;
                AnimateStateMoveWithoutDoubleAnimation();
            }
        }

        /// <summary>
        /// Animates the last resized state from its current pixel height to the height stored in
        /// wbStateMeta.StateHeight, redrawing its actions on each step. When the worker is busy, it
        /// follows the same stop-and-restart pattern as the move animation.
        /// </summary>
        private void AnimateStateResizeWithoutDoubleAnimation()
        {
            WBStateControl _stateControl = _wbStateControlToResizeOLD;
            if (_stateControl == null)
            {
                return;
            }
            if (_resizeAnimateBw.IsBusy)
            {
                StopAnimateStateResizeWithoutDoubleAnimation = true;
                _restartAnimateStateResize = true;
                return;
            }
            _resizeAnimateStateControl = _stateControl;
            // Pixel height still to remove. Example: Height 120, StateHeight 3 at ViewZ 100 gives
            // 120 - 90 = 30.
            this._resizeAnimateY = _resizeAnimateStateControl.Height - (double)_resizeAnimateStateControl.wbStateMeta.StateHeight * 30d * ViewZ / 100;
           
            List<WBActionMeta> actionControlCollection = WBObjectManager.wbActionMetaCollection.FindActions(_stateControl.wbStateMeta.GUID);
            this._resizeAnimateActionControlCollection = actionControlCollection;
            StopAnimateStateResizeWithoutDoubleAnimation = false;
            _resizeAnimateBw.RunWorkerAsync();
        }
        
        private double _resizeAnimateY;
        private WBStateControl _resizeAnimateStateControl;
        private List<WBActionMeta> _resizeAnimateActionControlCollection;
        public volatile bool StopAnimateStateResizeWithoutDoubleAnimation;
        private BackgroundWorker _resizeAnimateBw;
        /// <summary>
        /// Same timing loop as bw_DoWork, driving the resize worker and its own stop flag.
        /// </summary>
        private void _resizeAnimateBw_DoWork(object sender, DoWorkEventArgs e)
        {
            double durationMiliseconds = WBObjectManager.duration.Milliseconds;
            double count = durationMiliseconds * 100 / 1000;
            DateTime timeStart = DateTime.Now;
            DateTime timeEnd = timeStart.AddMilliseconds(durationMiliseconds);
            TimeSpan timeSpan = timeEnd - timeStart;
            //1-------------1000/100 = 10ms
            for (int i = 1; i <= count; i++)
            {
                System.Threading.Thread.Sleep((int)(durationMiliseconds / count));
                if (StopAnimateStateResizeWithoutDoubleAnimation)
                {
                    _resizeAnimateBw.ReportProgress(100);
                    return;
                }
                int percentage = (int)(((double)(DateTime.Now - timeStart).Milliseconds / (double)timeSpan.Milliseconds) * 100);
                if (percentage > 100)
                {
                    _resizeAnimateBw.ReportProgress(100);
                    return;
                }
                else
                {
                    _resizeAnimateBw.ReportProgress(percentage);
                }
            }
            _resizeAnimateBw.ReportProgress(100);
        }

        private void _resizeAnimateBw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The offset shrinks linearly from the full difference to 0. With _resizeAnimateY =
            // 30, 50% gives 15 and 100% gives 0.
            double trans = _resizeAnimateY * (1 - ((double)(e.ProgressPercentage) / 100.0));
            _resizeAnimateStateControl.RenderResize(ViewX, ViewY, ViewZ, trans);
            foreach (WBActionMeta actionMeta in _resizeAnimateActionControlCollection)
            {
                WBActionControl actionControl = actionMeta.ParentActionControl;
                actionControl.Render(ViewX, ViewY, ViewZ, 0, 0);
            }
        }

        private bool _restartAnimateStateResize;
        /// <summary>
        /// Starts a resize that was requested while the previous one was still running.
        /// </summary>
        private void _resizeAnimateBw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (_restartAnimateStateResize)
            {
                _restartAnimateStateResize = false;
                AnimateStateResizeWithoutDoubleAnimation();
            }
        }

        /// <summary>
        /// The action being dragged, and which of its parts is moving (MoveStart is the first end;
        /// any other value is handled as the second end in FinalizeActionMove).
        /// </summary>
        WBActionControl _actionToMove;
        public WBActionMoveType _actionMoveType;
        /// <summary>
        /// Ignored unless the editor is idle. The action is raised to the top of the z-order, and
        /// all actions are disabled for the duration of the drag; EnableActions re-enables them
        /// when the move ends.
        /// </summary>
        public void StartActionMove(WBActionControl actionControl, WBActionMoveType actionMoveType)
        {
            if (WBObjectManager.wbEditorMode == WBEditorMode.Normal)
            {
                WBObjectManager.MakeZIndexTop(actionControl);
                DisableActions();
                WBObjectManager.wbEditorMode = WBEditorMode.DesignerMovingAction;
                _actionToMove = actionControl;
                _actionMoveType = actionMoveType;
            }
        }


        /// <summary>
        /// Called from cnvMain_MouseMove in DesignerMovingAction mode. It draws the dragged end
        /// under the mouse in canvas coordinates, with no break point involved.
        /// </summary>
        private void _actionMove(object sender, MouseEventArgs e)
        {
            _actionToMove.RenderActionMove(ViewX, ViewY, ViewZ, e.GetPosition(cnvMain).X, e.GetPosition(cnvMain).Y, _actionMoveType, null);
        }

        /// <summary>
        /// Called when the dragged end is dropped on an action handler of a state. The end is
        /// reattached only if the result would not put both ends on the same state and handler.
        /// Otherwise the action keeps its previous end and is simply redrawn.
        /// </summary>
        public void FinalizeActionMove(WBStateControl stateControl, WBActionHandlerControl actionHandlerControl)
        {
            
            WBObjectManager.wbEditorMode = WBEditorMode.Normal;
            wbDesignerToolbarMouseIconAction.Visibility = Visibility.Collapsed;
            stateControl.HideHandlers();
            if (_actionMoveType == WBActionMoveType.MoveStart)
            {
                Guid guid = stateControl.wbStateMeta.GUID;
                // For a start-end move, the new start is compared with the existing second end: a
                // differing GUID or a differing handler ID is enough to accept it.
                if (!guid.Equals(_actionToMove.wbActionMeta.SecondStateGuid) || actionHandlerControl.ActionHandlerMeta.ID != _actionToMove.wbActionMeta.SecondStateActionHandlerID)
                {
                    _actionToMove.FirstState = stateControl;
                    _actionToMove.wbActionMeta.FirstStateGuid = stateControl.wbStateMeta.GUID;
                    _actionToMove.wbActionMeta.FirstStateActionHandlerID = actionHandlerControl.ActionHandlerMeta.ID;
                }
            }
            else
            {
                // The mirror check for the second end, compared with the first end.
                if (!stateControl.wbStateMeta.GUID.Equals(_actionToMove.wbActionMeta.FirstStateGuid) || actionHandlerControl.ActionHandlerMeta.ID != _actionToMove.wbActionMeta.FirstStateActionHandlerID)
                {
                    _actionToMove.SecondState = stateControl;
                    _actionToMove.wbActionMeta.SecondStateGuid = stateControl.wbStateMeta.GUID;
                    _actionToMove.wbActionMeta.SecondStateActionHandlerID = actionHandlerControl.ActionHandlerMeta.ID;
                }
            }
            // Redrawn without offset, so the action snaps to its accepted ends.
            _actionToMove.Render(ViewX, ViewY, ViewZ, 0, 0);
            EnableActions();
        }

        /// <summary>
        /// Cancels an action move (mouse released off a handler, mouse left, or Escape). The
        /// action's ends are unchanged, so redrawing puts it back where it was.
        /// </summary>
        public void ActionMoveMouseOut()
        {
            WBObjectManager.wbEditorMode = WBEditorMode.Normal;
            wbDesignerToolbarMouseIconAction.Visibility = Visibility.Collapsed;
            _actionToMove.Render(ViewX, ViewY, ViewZ, 0, 0);
            EnableActions();
        }

        public void EnableActions()
        {
            foreach (WBActionControl action in WBObjectManager.wbActionControlCollection)
            {
                action.IsEnabled = true;
            }
        }

        public void DisableActions()
        {
            foreach (WBActionControl action in WBObjectManager.wbActionControlCollection)
            {
                action.IsEnabled = false;
            }
        }

        /// <summary>
        /// Holds the first and second ends chosen while drawing a new action.
        /// </summary>
        public WBDesignerNewAction NewActionDefinition;
      
        /// <summary>
        /// Enters add-action mode only from Normal. It shows the action cursor icon at the mouse,
        /// resets the definition and disables existing actions until the add ends.
        /// </summary>
        public void StartActionAdd(double mouseX, double mouseY)
        {
            if (WBObjectManager.wbEditorMode == WBEditorMode.Normal)
            {
                WBObjectManager.wbEditorMode = WBEditorMode.DesignerAddingAction;
                wbDesignerToolbarMouseIconAction.Visibility = Visibility.Visible;
                wbDesignerToolbarMouseIconAction.Render(mouseX, mouseY);

                NewActionDefinition.Clear();
                DisableActions();
            }
        }

        /// <summary>
        /// Draws the rubber-band helper from the chosen first handler to the mouse, but only after
        /// ActionAddHandlerMouseDown has set both parts of the first end.
        /// </summary>
        private void _actionAddMove(object sender, MouseEventArgs e)
        {
            if (NewActionDefinition.FirstState != null && NewActionDefinition.FirstStateActionHandlerControl != null)
            {
                wbActionHelperControl.Render(ViewX, ViewY, ViewZ, e.GetPosition(cnvMain).X, e.GetPosition(cnvMain).Y, 
                    NewActionDefinition.FirstState, NewActionDefinition.FirstStateActionHandlerControl);
            }
        }

        /// <summary>
        /// Records the pressed handler as the first end and shows the helper line starting there.
        /// </summary>
        public void ActionAddHandlerMouseDown(WBStateControl stateControl, WBActionHandlerControl actionHandlerControl, object sender, MouseButtonEventArgs e)
        {
            NewActionDefinition.FirstState = stateControl;
            NewActionDefinition.FirstStateActionHandlerID = actionHandlerControl.ActionHandlerMeta.ID;
            NewActionDefinition.FirstStateActionHandlerControl = actionHandlerControl;

            wbActionHelperControl.Render(ViewX, ViewY, ViewZ, e.GetPosition(cnvMain).X, e.GetPosition(cnvMain).Y, 
                NewActionDefinition.FirstState, NewActionDefinition.FirstStateActionHandlerControl);
            wbActionHelperControl.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Completes the action on release over a handler.
        /// </summary>
        public void ActionAddHandlerMouseUp(WBStateControl stateControl, WBActionHandlerControl actionHandlerControl, object sender, MouseButtonEventArgs e)
        {

            // Releasing on the same handler it started from, or without a first end, only clears
            // the definition; the editor stays in DesignerAddingAction so the user can try again.
            if (NewActionDefinition.FirstStateActionHandlerControl == actionHandlerControl || NewActionDefinition.FirstState == null)
            {
                ActionAddClear();
                return;
            }
            NewActionDefinition.SecondState = stateControl;
            NewActionDefinition.SecondStateActionHandlerID = actionHandlerControl.ActionHandlerMeta.ID;
            NewActionDefinition.SecondStateActionHandlerControl = actionHandlerControl;
           
            wbActionHelperControl.Visibility = Visibility.Collapsed;
            stateControl.HideHandlers();
            WBObjectManager.wbEditorMode = WBEditorMode.Normal;
            // The manager creates the action from the two states. Render(0, 0) then draws it along
            // with everything else.
            WBObjectManager.AddNewEmptyAction(NewActionDefinition.FirstState, NewActionDefinition.SecondState);
            Render(0, 0);
            EnableActions();
            wbDesignerToolbarMouseIconAction.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Resets a half-drawn action but stays in add-action mode, keeping the cursor icon and
        /// leaving actions disabled.
        /// </summary>
        public void ActionAddClear()
        {
            NewActionDefinition.Clear();
            wbActionHelperControl.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Leaves add-action mode entirely, unlike ActionAddClear, and re-enables the actions.
        /// </summary>
        public void ActionAddStop()
        {
            NewActionDefinition.Clear();
            wbActionHelperControl.Visibility = Visibility.Collapsed;
            wbDesignerToolbarMouseIconAction.Visibility = Visibility.Collapsed;
            WBObjectManager.wbEditorMode = WBEditorMode.Normal;
            EnableActions();
        }

        /// <summary>
        /// Break point being dragged, and the mouse offset it was grabbed at.
        /// _actionBreakPointIsNew marks one created by this drag, which is removed again if the
        /// drag is broken off.
        /// </summary>
        public WBActionBreakPointControl _actionBreakPointToMove;
        private double _actionBreakPointMoveStartX;
        private double _actionBreakPointMoveStartY;
        private bool _actionBreakPointIsNew;
        public void ActionBreakPointStartMove(WBActionBreakPointControl breakPoint, double positionX, double positionY, bool actionBreakPointIsNew)
        {
            this._actionBreakPointIsNew = actionBreakPointIsNew;
            WBObjectManager.wbEditorMode = WBEditorMode.DesignerMovingActionBreakPoint;
            _actionBreakPointToMove = breakPoint;
            _actionBreakPointMoveStartX = positionX;
            _actionBreakPointMoveStartY = positionY;
        }
        /// <summary>
        /// Redraws the parent action with the break point offset by the mouse movement since the
        /// grab. The vis argument sets the break point's visibility.
        /// </summary>
        public void ActionBreakPointMove(object sender, MouseEventArgs e, Visibility vis)
        {
            _actionBreakPointToMove.Visibility = vis;
            _actionBreakPointToMove.ParentActionControl.RenderActionMove(ViewX, ViewY, ViewZ, e.GetPosition(cnvMain).X - _actionBreakPointMoveStartX, e.GetPosition(cnvMain).Y - _actionBreakPointMoveStartY, WBActionMoveType.MoveBreakPoint, _actionBreakPointToMove);
        }
        /// <summary>
        /// Aborts a break-point drag (mouse outside or Escape). An existing break point animates
        /// back to its unchanged grid position in ParentPositioMeta, while a new one is removed and
        /// its action redrawn.
        /// </summary>
        public void ActionBreakPointBreak()
        {
            VisualStateManager.GoToState(_actionBreakPointToMove, "StateNormal", true);
            if (!_actionBreakPointIsNew)
            {
                _actionBreakPointToMove.Visibility = Visibility.Visible;
                AnimateActionBreakPointMoveWithoutDoubleAnimation();
            }
            else
            {
                WBActionControl actionControl = _actionBreakPointToMove.ParentActionControl;
                actionControl.RemoveBreakPoint(_actionBreakPointToMove);
                actionControl.Render(ViewX, ViewY, ViewZ, 0, 0);
            }
            WBObjectManager.wbEditorMode = WBEditorMode.Normal;
        }
        /// <summary>
        /// Drops the break point on the nearest free grid cell, then either animates it there or
        /// removes it if the action would run straight through it.
        /// </summary>
        public void ActionBreakPointEndMove(object sender, MouseEventArgs e)
        {
            // Canvas pixel of grid cell (0, 0), from the same formula states use. Example:
            // windowWidth 800, ViewX 1, ViewZ 100 gives 400 + (0 - 1 - 2) * 30 = 310.
            double stateBasePositionX = WBObjectManager.windowWidth / 2 + (00 - ViewX - 2) * 30d * ViewZ / 100;
            double stateBasePositionY = WBObjectManager.windowHeight / 2 + (00 - ViewY - 1) * 30d * ViewZ / 100;
            // Mouse position converted to the nearest grid cell. With a base of 310 and a mouse X
            // of 460, (460 - 310) / 30 = 5.
            int posX = (int)Math.Round((e.GetPosition(cnvMain).X - stateBasePositionX) / (30d * ViewZ / 100));
            int posY = (int)Math.Round((e.GetPosition(cnvMain).Y - stateBasePositionY) / (30d * ViewZ / 100));
            // The collision search may move the cell. Its result is a list with X at index 0 and Y
            // at index 1, and it is written into the break point's position meta before any
            // redraw.
            List<int> newPositionXY = WBObjectManager.wbStateMetaCollection.FindNearestNotCollidatingPositionWhenActionBreakPointMove(posX, posY, _actionBreakPointToMove.ParentPositioMeta);
            _actionBreakPointToMove.ParentPositioMeta.PositionX = newPositionXY[0];
            _actionBreakPointToMove.ParentPositioMeta.PositionY = newPositionXY[1];

            VisualStateManager.GoToState(_actionBreakPointToMove, "StateNormal", true);
            // RemoveBreakPointIfStraightLine returns true when it removed the break point, in
            // which case only a plain redraw of the action is needed.
            if (!_actionBreakPointToMove.ParentActionControl.RemoveBreakPointIfStraightLine(_actionBreakPointToMove))
            {
                _actionBreakPointToMove.Visibility = Visibility.Visible;
                AnimateActionBreakPointMoveWithoutDoubleAnimation();
            }
            else
            {
                _actionBreakPointToMove.ParentActionControl.Render(ViewX, ViewY, ViewZ, 0, 0);
            }
            WBObjectManager.wbEditorMode = WBEditorMode.Normal;
        }

        private BackgroundWorker _actionBreakPointAnimateBw;
        private WBActionBreakPointControl _actionBreakPointToAnimate;
        private double _actionBreakPointMoveX;
        private double _actionBreakPointMoveY;
        public volatile bool StopAnimateActionBreakPointWithoutDoubleAnimation;
        /// <summary>
        /// Slides a break point from its current centre to the centre of its stored grid cell. Both
        /// positions are relative to the parent action's Canvas Left and Top, because
        /// RenderActionMove draws within that action. It uses the same stop-and-restart pattern as
        /// the state animations.
        /// </summary>
        private void AnimateActionBreakPointMoveWithoutDoubleAnimation()
        {
            WBActionBreakPointControl actionBreakPointControl = _actionBreakPointToMove;
            if (actionBreakPointControl == null)
            {
                return;
            }
            if (_actionBreakPointAnimateBw.IsBusy)
            {
                StopAnimateActionBreakPointWithoutDoubleAnimation = true;
                _restartAnimateActionBreakPoint = true;
                return;
            }
            _actionBreakPointToAnimate = actionBreakPointControl;
            // Current centre of the break point within the action control.
            double controlX = actionBreakPointControl.GetRealXCenterPositionOnActionControl();
            double controlY = actionBreakPointControl.GetRealYCenterPositionOnActionControl();
            // Target grid position converted to pixels, minus the action's own canvas position, so
            // it is measured in the same frame as controlX.
            double X = WBObjectManager.windowWidth / 2 + ((double)actionBreakPointControl.ParentPositioMeta.PositionX - (double)ViewX - 2) * 30d * ViewZ / 100 - (double)actionBreakPointControl.ParentActionControl.GetValue(Canvas.LeftProperty);
            double Y = WBObjectManager.windowHeight / 2 + ((double)actionBreakPointControl.ParentPositioMeta.PositionY - (double)ViewY - 1) * 30d * ViewZ / 100 - (double)actionBreakPointControl.ParentActionControl.GetValue(Canvas.TopProperty);
            double moveX = X - controlX;
            double moveY = Y - controlY;
            // The stored offset is current minus target. With controlX 130 and X 100, the offset
            // is 30, and the progress handler shrinks it to 0.
            moveX = controlX - X;
            moveY = controlY - Y;
            this._actionBreakPointMoveX = moveX;
            this._actionBreakPointMoveY = moveY;
            StopAnimateActionBreakPointWithoutDoubleAnimation = false;
            _actionBreakPointAnimateBw.RunWorkerAsync();
        }
        /// <summary>
        /// Same timing loop as bw_DoWork, for the break-point worker and its own stop flag.
        /// </summary>
        private void _actionBreakPointAnimateBw_DoWork(object sender, DoWorkEventArgs e)
        {
            double durationMiliseconds = WBObjectManager.duration.Milliseconds;
            double count = durationMiliseconds * 100 / 1000;
            DateTime timeStart = DateTime.Now;
            DateTime timeEnd = timeStart.AddMilliseconds(durationMiliseconds);
            TimeSpan timeSpan = timeEnd - timeStart;
            //1-------------1000/100 = 10ms
            for (int i = 1; i <= count; i++)
            {
                System.Threading.Thread.Sleep((int)(durationMiliseconds / count));
                if (StopAnimateActionBreakPointWithoutDoubleAnimation)
                {
                    _actionBreakPointAnimateBw.ReportProgress(100);
                    return;
                }
                int percentage = (int)(((double)(DateTime.Now - timeStart).Milliseconds / (double)timeSpan.Milliseconds) * 100);
                if (percentage > 100)
                {
                    _actionBreakPointAnimateBw.ReportProgress(100);
                    return;
                }
                else
                {
                    _actionBreakPointAnimateBw.ReportProgress(percentage);
                }
            }
            _actionBreakPointAnimateBw.ReportProgress(100);
        }
        private void _actionBreakPointBw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Offset left at this percentage: 30 at 0%, 15 at 50%, 0 at 100%.
            double dX = _actionBreakPointMoveX * (1 - ((double)(e.ProgressPercentage) / 100.0));
            double dY = _actionBreakPointMoveY * (1 - ((double)(e.ProgressPercentage) / 100.0));
            _actionBreakPointToAnimate.ParentActionControl.RenderActionMove(ViewX, ViewY, ViewZ, dX, dY, WBActionMoveType.MoveBreakPoint, _actionBreakPointToAnimate);
        }
        private bool _restartAnimateActionBreakPoint;
        /// <summary>
        /// Starts a break-point animation that was requested while the worker was busy.
        /// </summary>
        private void _actionBreakPointBw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (_restartAnimateActionBreakPoint)
            {
                _restartAnimateActionBreakPoint = false;
                AnimateActionBreakPointMoveWithoutDoubleAnimation();
            }
        }


        #region cnvMain Events
        /// <summary>
        /// Starts a pan in Normal mode, or places a state in add-state mode. Other modes are
        /// started by the child controls' own handlers through the Start methods.
        /// </summary>
        private void cnvMain_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Stored in the manager so that later mouse-move handling can mark this press as
            // handled.
            WBObjectManager.CurrentMouseButtonEventArgs = e;
            // Any state move or resize animation still running is cut short to its final position
            // before a new gesture begins.
            StopAnimateStateMoveWithoutDoubleAnimation = true;
            StopAnimateStateResizeWithoutDoubleAnimation = true;
            if (WBObjectManager.wbEditorMode == WBEditorMode.Normal)
            {
                double transX = 0;
                double transY = 0;
                // A view animation is still playing. It is paused so the helper's current offset
                // can be read, then stopped and replaced by a static Render at that offset, so the
                // view does not jump.
                if (storyBoard != null)
                {
                    storyBoard.Pause();
                    transX = _wbDesignerPositionHelperControl.GetTransX(ViewX, ViewY, ViewZ);
                    transY = _wbDesignerPositionHelperControl.GetTransY(ViewX, ViewY, ViewZ);
                    storyBoard.Stop();
                    storyBoard = null;
                    Render(-transX, -transY);
                    
                }
                WBObjectManager.wbEditorMode = WBEditorMode.DesignerMouseMove;
                // The start point includes the offset so that the first mouse move continues
                // smoothly: with no further drag, moveX = -transX, the same offset just rendered.
                _designerMouseMoveStartX = e.GetPosition(cnvMain).X + transX;
                _designerMouseMoveStartY = e.GetPosition(cnvMain).Y + transY;
                this.Cursor = Cursors.Hand;
                e.Handled = true;
            }
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerAddingState)
            {
                // The state is only added when the helper reports a free spot, but the add mode
                // ends either way.
                if (wbStateHelperControl.CanAddStateAtActuallPosition())
                {
                    WBObjectManager.AddNewEmptyState(wbStateHelperControl.X, wbStateHelperControl.Y);
                }
                wbStateHelperControl.Visibility = Visibility.Collapsed;
                wbDesignerToolbarMouseIconState.Visibility = Visibility.Collapsed;
                WBObjectManager.wbEditorMode = WBEditorMode.Normal;
                Render(0, 0);
                e.Handled = true;
            }

        }
        private double _designerMouseMoveStartX;
        private double _designerMouseMoveStartY;

        private WBStateControl _wbStateControlToMove;
        private WBStateControl _wbStateControlToMoveOLD;
        private double _designerStateMouseMoveStartX;
        private double _designerStateMouseMoveStartY;
        /// <summary>
        /// Called by a state control when a drag begins. The start point is in canvas coordinates,
        /// matching e.GetPosition(cnvMain) in the move handlers.
        /// </summary>
        public void StartStateMove(double designerMouseMoveStartX, double designerMouseMoveStartY, WBStateControl wbStateControlToMove)
        {
            _designerStateMouseMoveStartX = designerMouseMoveStartX;
            _designerStateMouseMoveStartY = designerMouseMoveStartY;
            _wbStateControlToMove = wbStateControlToMove;
            WBObjectManager.wbEditorMode = WBEditorMode.DesignerStateMove;
        }
        
        private WBStateControl _wbStateControlToResize;
        private WBStateControl _wbStateControlToResizeOLD;
        private double _designerStateMouseResizeStartY;
        /// <summary>
        /// Called when a resize begins. Only the vertical position is recorded, because only the
        /// height changes.
        /// </summary>
        public void StartStateResize(double designerMouseMoveStartY, WBStateControl wbStateControlToResize)
        {
            _designerStateMouseResizeStartY = designerMouseMoveStartY;
            _wbStateControlToResize = wbStateControlToResize;
            WBObjectManager.wbEditorMode = WBEditorMode.DesignerStateResize;
            this.Cursor = Cursors.SizeNS;
        }

        /// <summary>
        /// Dispatches on the editor mode; at most one branch applies for each event.
        /// </summary>
        private void cnvMain_MouseMove(object sender, MouseEventArgs e)
        {
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerMouseMove)
            {
                // Panning redraws everything by the raw pixel offset since the press; snapping to
                // whole cells happens on release.
                double moveX = e.GetPosition(cnvMain).X - _designerMouseMoveStartX;
                double moveY = e.GetPosition(cnvMain).Y - _designerMouseMoveStartY;
                Render(moveX, moveY);
                WBObjectManager.CurrentMouseButtonEventArgs.Handled = true;

            }
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerStateMove)
            {
                // Flag in the manager recording that a real drag happened, as opposed to a simple
                // click on the state.
                WBObjectManager.designerStateWasMoved = true;
                double moveX = e.GetPosition(cnvMain).X - _designerStateMouseMoveStartX;
                double moveY = e.GetPosition(cnvMain).Y - _designerStateMouseMoveStartY;
                // The state follows the mouse in pixels; its grid position is only changed on
                // release.
                _wbStateControlToMove.Render(ViewX, ViewY, ViewZ, moveX, moveY);
                List<WBActionMeta> actionMetaCol = WBObjectManager.wbActionMetaCollection.FindActions(_wbStateControlToMove.wbStateMeta.GUID);
                foreach (WBActionMeta action in actionMetaCol)
                {
                    action.ParentActionControl.Render(ViewX, ViewY, ViewZ, 0, 0);
                }
                WBObjectManager.CurrentMouseButtonEventArgs.Handled = true;
            }
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerStateResize)
            {
                // Live resize by the vertical pixel distance since the press.
                double trans = e.GetPosition(cnvMain).Y - _designerStateMouseResizeStartY;
                _wbStateControlToResize.RenderResize(ViewX, ViewY, ViewZ, trans);
                List<WBActionMeta> actionMetaCol = WBObjectManager.wbActionMetaCollection.FindActions(_wbStateControlToResize.wbStateMeta.GUID);
                foreach (WBActionMeta action in actionMetaCol)
                {
                    action.ParentActionControl.Render(ViewX, ViewY, ViewZ, 0, 0);
                }
                WBObjectManager.CurrentMouseButtonEventArgs.Handled = true;
            }
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerAddingState)
            {
                wbStateHelperControl.RenderByMousePosition(ViewX, ViewY, ViewZ, 0, 0, e.GetPosition(cnvMain).X, e.GetPosition(cnvMain).Y);
            }
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerAddingAction)
            {
                _actionAddMove(sender, e);
            }
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerMovingAction)
            {
                _actionMove(sender, e);
            }
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerMovingActionBreakPoint)
            {
                ActionBreakPointMove(sender, e, Visibility.Visible);
            }
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerSliderZoom)
            {
                wbDesignerPositionControl.RenderSliderByMouseMove(sender, e);
            }
        }

        private void cnvMain_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerMouseMove)
            {
                WBObjectManager.wbEditorMode = WBEditorMode.Normal;
                // The drag is rounded to whole cells. At ViewZ 100, dragging 95 px right gives
                // round(3.17) = 3, so ViewX drops by 3 and Animate slides the view into alignment
                // from wherever the drag left it.
                int multiplierX = (int)Math.Round((e.GetPosition(cnvMain).X - _designerMouseMoveStartX) / (30d * ViewZ / 100));
                int multiplierY = (int)Math.Round((e.GetPosition(cnvMain).Y - _designerMouseMoveStartY) / (30d * ViewZ / 100));

                ViewX = ViewX - multiplierX;
                ViewY = ViewY - multiplierY;
                Animate(0, 0);
                this.Cursor = Cursors.Arrow;
                e.Handled = true;
                // The stored press has been consumed, so the manager no longer holds it.
                WBObjectManager.CurrentMouseButtonEventArgs = null;
            }
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerStateMove)
            {
                // The drop cell is the state's old cell plus the rounded drag, and is then moved
                // to the nearest cell that does not collide with other states.
                int multiplierX = (int)Math.Round((e.GetPosition(cnvMain).X - _designerStateMouseMoveStartX) / (30d * ViewZ / 100));
                int multiplierY = (int)Math.Round((e.GetPosition(cnvMain).Y - _designerStateMouseMoveStartY) / (30d * ViewZ / 100));
                List<int> newPositionXY = WBObjectManager.wbStateMetaCollection.FindNearestNotCollidatingPosition(_wbStateControlToMove.wbStateMeta.PositionX + multiplierX, _wbStateControlToMove.wbStateMeta.PositionY + multiplierY, _wbStateControlToMove.wbStateMeta);
                _wbStateControlToMove.wbStateMeta.PositionX = newPositionXY[0];
                _wbStateControlToMove.wbStateMeta.PositionY = newPositionXY[1];

                // The finalize step then animates the state from the dragged pixels to that cell.
                FinalizeSingleStateMove(sender, e);
                
                e.Handled = true;
            }
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerStateResize)
            {
                int multiplierY = (int)Math.Round((e.GetPosition(cnvMain).Y - _designerStateMouseResizeStartY) / (30d * ViewZ / 100));
                // The height cannot drop below initialStateHeight. With StateHeight 4, a minimum
                // of 2 and a drag of -3 cells, multiplierY becomes -2.
                if (_wbStateControlToResize.wbStateMeta.StateHeight + multiplierY < WBObjectManager.initialStateHeight)
                {
                    multiplierY = WBObjectManager.initialStateHeight - _wbStateControlToResize.wbStateMeta.StateHeight;
                }
                // The collision search returns the accepted height change, which is added to
                // StateHeight before the animation to the new height begins.
                _wbStateControlToResize.wbStateMeta.StateHeight = _wbStateControlToResize.wbStateMeta.StateHeight + WBObjectManager.wbStateMetaCollection.FindNearestNotCollidatingPositionWhileResize(multiplierY, _wbStateControlToResize.wbStateMeta);


                FinalizeSingleStateResize(sender, e);
                e.Handled = true;
            }
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerAddingAction)
            {
                WBObjectManager.wbDesigner.ActionAddClear();
                e.Handled = true;
            }
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerMovingAction)
            {
                ActionMoveMouseOut();
                e.Handled = true;
            }
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerMovingActionBreakPoint)
            {
                ActionBreakPointEndMove(sender, e);
                e.Handled = true;
            }
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerSliderZoom)
            {
                wbDesignerPositionControl.SliderMouseUp(sender, e);
                e.Handled = true;
            }
        }

        private void cnvMain_MouseLeave(object sender, MouseEventArgs e)
        {
            // Only a resize is finished here. StateHeight is left unchanged, so the state animates
            // back to its stored height.
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerStateResize)
            {
                WBObjectManager.wbDesigner.FinalizeSingleStateResize(sender, e);
            }
        }

        public bool WhenMouseUpBeyondDesigner(object sender, MouseEventArgs e)
        {
            return _mouseUpBeyoundDesignerOrLeaveWindow(sender, e);
        }

        public bool WhenMouseLeaveWindow(object sender, MouseEventArgs e)
        {
            return _mouseUpBeyoundDesignerOrLeaveWindow(sender, e);
        }

        /// <summary>
        /// Shared handler for a release outside the designer and for leaving the window. It returns
        /// true when an operation was ended.
        /// </summary>
        private bool _mouseUpBeyoundDesignerOrLeaveWindow(object sender, MouseEventArgs e)
        {
            // The pan is cancelled: ViewX and ViewY were never changed, so Animate(0, 0) returns
            // the view to where it was before the drag.
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerMouseMove)
            {
                WBObjectManager.wbEditorMode = WBEditorMode.Normal;
                WBObjectManager.wbDesigner.Animate(0, 0);
                WBObjectManager.wbDesigner.Cursor = Cursors.Arrow;
                return true;
            }
            // The state's grid position was not updated, so the finalize animation carries it back
            // to its old cell.
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerStateMove)
            {
                WBObjectManager.wbDesigner.FinalizeSingleStateMove(sender, e);
                return true;
            }
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerMovingAction)
            {
                ActionMoveMouseOut();
                return true;
            }
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerAddingAction)
            {
                ActionAddClear();
                return true;
            }
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerMovingActionBreakPoint)
            {
                ActionBreakPointBreak();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Ends a state drag and starts the animation of the state to its meta position. The
        /// control is moved to _wbStateControlToMoveOLD, because
        /// AnimateStateMoveWithoutDoubleAnimation reads it from there and may read it again when it
        /// restarts.
        /// </summary>
        public void FinalizeSingleStateMove(object sender, MouseEventArgs e)
        {
            WBObjectManager.wbEditorMode = WBEditorMode.Normal;
            _wbStateControlToMove.IsMouseCaptured = false;
            VisualStateManager.GoToState(_wbStateControlToMove, "State1", true);
            _wbStateControlToMoveOLD = _wbStateControlToMove;
            _wbStateControlToMove = null;
            // Cleared so the new run is not ended immediately. If a previous run is still busy,
            // AnimateStateMoveWithoutDoubleAnimation sets the flag again to end that run and queue
            // this one.
            StopAnimateStateMoveWithoutDoubleAnimation = false;
            AnimateStateMoveWithoutDoubleAnimation();
            this.Cursor = Cursors.Arrow;
        }
        
        /// <summary>
        /// The resize counterpart of FinalizeSingleStateMove. The control goes to
        /// _wbStateControlToResizeOLD for the animation, and the stop flag is cleared before
        /// starting it.
        /// </summary>
        public void FinalizeSingleStateResize(object sender, MouseEventArgs e)
        {
            WBObjectManager.wbEditorMode = WBEditorMode.Normal;
            _wbStateControlToResizeOLD = _wbStateControlToResize;
            _wbStateControlToResizeOLD.Cursor = Cursors.Arrow;
            _wbStateControlToResize = null;  

            StopAnimateStateResizeWithoutDoubleAnimation = false;
            AnimateStateResizeWithoutDoubleAnimation();
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Hides the action handlers on every state, used after Escape ends an action add or move.
        /// </summary>
        public void HideAllActionHandlers()
        {
            foreach (WBStateControl stateControl in WBObjectManager.wbStateControlCollection)
            {
                stateControl.HideHandlers();
            }
        }

        /// <summary>
        /// Handles Escape for the editor modes that can be cancelled, and returns true when the key
        /// was consumed, so the caller can leave other keys to other handlers.
        /// </summary>
        public bool ReceiveKeyDownEvent(object sender, KeyEventArgs e)
        {

            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerAddingAction && e.Key == Key.Escape)
            {
                ActionAddStop();
                HideAllActionHandlers();
                return true;
            }
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerMovingAction && e.Key == Key.Escape)
            {
                ActionMoveMouseOut();
                HideAllActionHandlers();
                return true;
            }
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerAddingState && e.Key == Key.Escape)
            {
                wbStateHelperControl.Visibility = Visibility.Collapsed;
                wbDesignerToolbarMouseIconState.Visibility = Visibility.Collapsed;
                WBObjectManager.wbEditorMode = WBEditorMode.Normal;
                return true;
            }
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerMovingActionBreakPoint && e.Key == Key.Escape)
            {
                ActionBreakPointBreak();
                return true;
            }
            return false;
        }

        #endregion
    }
}
