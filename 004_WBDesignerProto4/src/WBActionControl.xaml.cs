/*
 * Draws and edits one action on the designer canvas: a polyline from an action handler on
 * FirstState to one on SecondState, bending at zero or more breakpoints, with start and end
 * markers, a name label, an icon panel and a background patch. The control is placed on the canvas
 * at the first handler's position, and every child is positioned relative to that point, so the
 * line always starts at (0,0) and ends at the offset to the second handler. Render places
 * everything at once, Animate fills DoubleAnimationList with one animation per property for the
 * caller to play, and RenderActionMove redraws while a start, an end or a breakpoint is dragged.
 * Breakpoint and line controls are kept as parallel lists with one more line than breakpoints, and
 * the constructor, RemoveBreakPointIfStraightLine and RemoveBreakPoint keep that pairing. Sizes
 * are scaled by the designer's ViewZ as a percentage, so ViewZ 100 gives the base sizes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Linq;

namespace WBDesignerProto4
{
    public partial class WBActionControl : UserControl
    {
        /// <summary>
        /// Name font size at ViewZ 100; at ViewZ 150 the label uses 16.5.
        /// </summary>
        private const double baseFontSize = 11;

        /// <summary>
        /// Width of the name grid at ViewZ 100; the label's left edge is moved back by half of this
        /// (150 at ViewZ 100) so the grid is centred on the middle segment.
        /// </summary>
        private const double tbxBaseSize = 300;
        /// <summary>
        /// Icon panel width and height at ViewZ 100, scaled by ViewZ / 100 like every other size
        /// here.
        /// </summary>
        private const double iconPanelBaseSizeWidth = 31.92;
        private const double iconPanelBaseSizeHeight = 12;

        public Guid GUID { get; set; }

        /// <summary>
        /// Model of the action; the render methods read the handler IDs, the name and the
        /// breakpoint list from it, and the mouse handlers read IsEdited.
        /// </summary>
        public WBActionMeta wbActionMeta;

        /// <summary>
        /// Both states must be assigned before any render method or RemoveBreakPointIfStraightLine
        /// on the last breakpoint runs, because those look up the action handlers on them without a
        /// null check.
        /// </summary>
        public WBStateControl FirstState;
        public WBStateControl SecondState;

        /// <summary>
        /// Parallel lists: line i runs from breakpoint i-1 (or the start at 0,0 when i is 0) to
        /// breakpoint i (or the end handler for the last line), so LineControlList always holds one
        /// more entry than BreakPointControlList.
        /// </summary>
        public WBActionBreakPointControlCollection BreakPointControlList;
        public List<WBDesignerActionLine> LineControlList;

        /// <summary>
        /// Timestamps, built from DateTime.Now ticks, of the clicks used to detect a double click
        /// in UserControl_MouseLeftButtonDown.
        /// </summary>
        private TimeSpan _firstClick = TimeSpan.Zero;
        private TimeSpan _secondClick = TimeSpan.Zero;

        RotateTransform rt;

        /// <summary>
        /// Filled by Animate; it is cleared at the start of each Animate call, so callers have to
        /// read it before the next call.
        /// </summary>
        public List<DoubleAnimation> DoubleAnimationList;

        /// <summary>
        /// Leaves wbActionMeta null and creates no breakpoint or line controls, so the model must
        /// be assigned before any render or mouse handler reads it.
        /// </summary>
        public WBActionControl()
        {
            InitializeComponent();

            _init();
        }

        /// <summary>
        /// Builds the visual parts from the model: one breakpoint control and one line per
        /// breakpoint in the model, then one final line to the end handler.
        /// </summary>
        public WBActionControl(WBActionMeta baseActionMeta, bool addToCollection)
        {
            InitializeComponent();

            // The model is stored before _init and before the breakpoint loop, because the loop
            // reads its BreakPointList.
            this.wbActionMeta = baseActionMeta;

            // Registers the control in the shared collection only when asked; the default
            // constructor never does.
            if(addToCollection)
                WBObjectManager.wbActionControlCollection.Add(this);

            // _init creates BreakPointControlList and LineControlList, so it must run before the
            // loop below adds to them.
            _init();

            WBDesignerActionLine lineControl;
            WBActionBreakPointControl actionBreakPointControl;

            //breakpointy
            foreach(WBActionBreakPointMeta a in wbActionMeta.BreakPointList)
            {
                // Each breakpoint control gets both this action and its model entry, and is added
                // to the visual tree as well as to the list.
                actionBreakPointControl = new WBActionBreakPointControl(this, a);
                BreakPointControlList.Add(actionBreakPointControl);
                LayoutRoot.Children.Add(actionBreakPointControl);

                // The line added with each breakpoint is the segment that ends at that breakpoint;
                // with two breakpoints the loop adds two lines and the line after the loop makes
                // three.
                lineControl = new WBDesignerActionLine(this);
                LineControlList.Add(lineControl);
                LayoutRoot.Children.Add(lineControl);
            }

            // Final segment from the last breakpoint, or from the start when there are none, to
            // the second handler.
            lineControl = new WBDesignerActionLine(this);
            LineControlList.Add(lineControl);
            LayoutRoot.Children.Add(lineControl);
        }

        /// <summary>
        /// Opens the edit form for this action in the page's window layer and puts the control back
        /// into its normal visual state.
        /// </summary>
        public void OpenEditWindow()
        {
            // The form receives the model itself as its DependencyObject, and its title joins the
            // action name and the localized window name.
            WBWindow window = new WBWindow(new WBWindowMetaDescription()
            {
                ContentType = WBWindowContentType.EditActionForm,

                Title = wbActionMeta.ActionName + " - " + WBInterfaceCultureVariables.WBICVActionEditForm.WindowName,

                PositionX = 120,
                PositionY = 200,

                Width = -1,
                Height = -1,

                DisplayCancelButton = true,
                DisplayCloseButton = true,
                DisplayMinimizeButton = true,
                DisplayOkButton = true,

                DependencyObject = this.wbActionMeta,
            },

            true, null);

            (Application.Current.RootVisual as Page).WindowsPlane.Children.Add(window);
            // The window is added at opacity 0 and then ShowWindow is called, so its appearance is
            // left to ShowWindow.
            window.Opacity = 0;
            window.ShowWindow();

            // Clears any mouse-over highlight, since the pointer usually leaves the control while
            // the form is open.
            VisualStateManager.GoToState(this, "StateNormal", true);
        }

        /// <summary>
        /// Shared setup for both constructors: wires child controls back to this action and creates
        /// the empty lists.
        /// </summary>
        private void _init()
        {
            //rotateTransform
            TransformGroup tg = new TransformGroup();
            rt = new RotateTransform();
            tg.Children.Add(rt);

            // Animate clears and fills this list, so it must exist before the first Animate call.
            DoubleAnimationList = new List<DoubleAnimation>();

            // The start and end markers and the delete and edit icons get a reference to this
            // control so their own handlers can reach the action.
            actionStart.ParentActionControl = this;
            actionEnd.ParentActionControl = this;

            designerActionIconPanel.designerActionIconDelete.ParentActionControl = this;
            designerActionIconPanel.designerActionIconEdit.ParentActionControl = this;

            // The lists start empty here; only the two-argument constructor fills them from the
            // model.
            BreakPointControlList = new WBActionBreakPointControlCollection();
            LineControlList = new List<WBDesignerActionLine>();
        }

        /// <summary>
        /// Redraws at the designer's current view with no transform offset.
        /// </summary>
        public void UpdateControl()
        {
            Render(WBObjectManager.wbDesigner.ViewX, WBObjectManager.wbDesigner.ViewY, WBObjectManager.wbDesigner.ViewZ, 0, 0);
        }

        /// <summary>
        /// Sets all positions and sizes at once. The zoom is read from the designer's ViewZ, not
        /// from the viewZ parameter, and viewX and viewY are not read. Example: first handler at
        /// (100,50) and second at (300,150) at ViewZ 100 put the control at canvas (100,50), the
        /// end marker at (200-6.5, 100-6.5) and the 13 by 13 start marker at (-6.5,-6.5).
        /// </summary>
        public void Render(int viewX, int viewY, int viewZ, double transformX, double transformY)
        {
            // The stored handler IDs are indexes; TranslateIndexToPosition turns them into
            // positions that GetActionHandler uses to find the handler control on each state.
            WBActionHandlerPosition firstStateHandlerPosition = WBHelper.TranslateIndexToPosition(this.wbActionMeta.FirstStateActionHandlerID);
            WBActionHandlerPosition secondStateHandlerPosition = WBHelper.TranslateIndexToPosition(this.wbActionMeta.SecondStateActionHandlerID);

            WBActionHandlerControl firstStateActionHandler = this.FirstState.GetActionHandler(firstStateHandlerPosition);
            WBActionHandlerControl secondStateActionHandler = this.SecondState.GetActionHandler(secondStateHandlerPosition);

            double cpDX;
            double cpDY;

            // Offset from the first handler to the second; this is the end point of the last line
            // in the control's own coordinates.
            cpDX = secondStateActionHandler.RealPositionX - firstStateActionHandler.RealPositionX;
            cpDY = secondStateActionHandler.RealPositionY - firstStateActionHandler.RealPositionY;

            double actionControlTop;
            double actionControlLeft;

            // The control's canvas origin is the first handler, so everything below is relative to
            // it.
            actionControlLeft = firstStateActionHandler.RealPositionX;
            actionControlTop = firstStateActionHandler.RealPositionY;

            double middleX;
            double middleY;
            double distanceBetweenActionStartAndActionEnd;
            double actionMiddleHeight;

            middleX = cpDX / 2;
            middleY = cpDY / 2;
            actionMiddleHeight = 0.4 * WBObjectManager.wbDesigner.ViewZ / 100.0;
            distanceBetweenActionStartAndActionEnd = Math.Sqrt(cpDX * cpDX + cpDY * cpDY);

            double actionLine1X1 = 0;
            double actionLine1Y1 = 0;
            double actionLine1X2 = 0;
            double actionLine1Y2 = 0;

            int middleLineIndex = 0;

            // Picks the segment whose midpoint carries the name label: floor(count / 2), so 2
            // lines give index 1 (the last one), 3 lines give index 1 (the middle one) and a
            // single line gives 0.
            if (this.LineControlList.Count > 1)
            {
                middleLineIndex = (int)Math.Floor(((double)(this.LineControlList.Count)) / 2);
            }

            double middleX1 = 0;
            double middleX2 = 0;
            double middleY1 = 0;
            double middleY2 = 0;

            // Breakpoints are positioned first, with the transform offset and the control's
            // origin, before the lines are laid out between them.
            for (int i = 0; i < this.BreakPointControlList.Count; ++i)
            {
                this.BreakPointControlList[i].Render(transformX, transformY, actionControlLeft, actionControlTop);
            }

            WBDesignerActionLine actionLine;

            // Each line's start is the previous breakpoint or the origin, and its end is the next
            // breakpoint or the end offset, following the pairing kept by the two lists.
            for (int i = 0; i < this.LineControlList.Count; ++i)
            {
                actionLine = this.LineControlList[i];

                // The first segment always starts at the control's origin, which is the first
                // handler.
                if (i == 0)
                {
                    actionLine1X1 = 0;
                    actionLine1Y1 = 0;
                }
                else
                {
                    actionLine1X1 = this.BreakPointControlList[i - 1].GetXPositionOnActionControl(actionControlLeft, transformX);
                    actionLine1Y1 = this.BreakPointControlList[i - 1].GetYPositionOnActionControl(actionControlTop, transformY);
                }

                // The last segment always ends at the second handler's offset, whatever
                // breakpoints lie before it.
                if (i == this.LineControlList.Count - 1)
                {
                    actionLine1X2 = cpDX;
                    actionLine1Y2 = cpDY;
                }
                else
                {
                    actionLine1X2 = this.BreakPointControlList[i].GetXPositionOnActionControl(actionControlLeft, transformX);
                    actionLine1Y2 = this.BreakPointControlList[i].GetYPositionOnActionControl(actionControlTop, transformY);
                }
                
                actionLine.Render(actionLine1X1, actionLine1Y1, actionLine1X2, actionLine1Y2);

                // Keeps the middle segment's end points for placing the name label and background
                // below.
                if (i == middleLineIndex)
                {
                    middleX1 = actionLine1X1;
                    middleX2 = actionLine1X2;
                    middleY1 = actionLine1Y1;
                    middleY2 = actionLine1Y2;
                }
            }
            
            // The control is moved on the canvas only after the lines are laid out, using the
            // first handler position.
            this.SetValue(Canvas.LeftProperty, actionControlLeft);
            this.SetValue(Canvas.TopProperty, actionControlTop);

            // Start and end markers are 13 by 13 at ViewZ 100 and are shifted by half their size
            // so they are centred on the line's end points.
            double actionStartWidth = 13.0 * WBObjectManager.wbDesigner.ViewZ / 100.0;
            double actionStartHeight = 13.0 * WBObjectManager.wbDesigner.ViewZ / 100.0;

            double actionStartActionEndLeftTopTranslation;
            
            double actionStartLeft;
            double actionStartTop;

            double actionEndActionControlLeft;
            double actionEndActionControlTop;

            actionStartActionEndLeftTopTranslation = actionStartWidth / 2;

            actionStartLeft = 0 - actionStartActionEndLeftTopTranslation;
            actionStartTop = 0 - actionStartActionEndLeftTopTranslation;

            actionStart.SetValue(Canvas.LeftProperty, actionStartLeft);
            actionStart.SetValue(Canvas.TopProperty, actionStartTop);
            actionStart.Width = actionStartWidth;
            actionStart.Height = actionStartHeight;

            // The end marker is centred on the end offset the same way the start marker is centred
            // on the origin.
            actionEndActionControlLeft = cpDX - actionStartActionEndLeftTopTranslation;
            actionEndActionControlTop = cpDY - actionStartActionEndLeftTopTranslation;

            actionEnd.SetValue(Canvas.LeftProperty, actionEndActionControlLeft);
            actionEnd.SetValue(Canvas.TopProperty, actionEndActionControlTop);
            actionEnd.Width = actionStartWidth;
            actionEnd.Height = actionStartHeight;
            
            //action name textbox
            
            double actionNameControlActualWidth = 13.0 * WBObjectManager.wbDesigner.ViewZ / 100.0;
            // Same 13-at-ViewZ-100 size as the markers; it is used as the box around the middle
            // point and as the vertical gap to the name label.
            double actionNameControlActualHeight = 13.0 * WBObjectManager.wbDesigner.ViewZ / 100.0;

            double halfNameWidth = actionNameControlActualWidth / 2;
            double halfNameHeight = actionNameControlActualHeight / 2;
            
            this.tbxActionName.Text = wbActionMeta.ActionName;
            // The label text is reset from the model on every render, so renames in the model show
            // on the next render.
            this.tbxActionName.FontSize = (baseFontSize * (WBObjectManager.wbDesigner.ViewZ / 100.0));

            double actionNameControlCanvasX;
            double actionNameControlCanvasY;

            // Centres the 300-wide (at ViewZ 100) name grid on the middle segment's midpoint and
            // places it one marker height below it; a middle segment from (0,0) to (200,100) at
            // ViewZ 100 puts the label at (-50, 63).
            actionNameControlCanvasX = middleX1 + (middleX2 - middleX1) / 2 - 150 * (WBObjectManager.wbDesigner.ViewZ / 100.0);
            actionNameControlCanvasY = middleY1 + (middleY2 - middleY1) / 2 + actionNameControlActualHeight;

            stackPanelActionName.SetValue(Canvas.LeftProperty, actionNameControlCanvasX);
            stackPanelActionName.SetValue(Canvas.TopProperty, actionNameControlCanvasY);

            // The grid width uses the same base size whose half offset the label, which keeps the
            // label centred at any zoom.
            this.gridActionName.Width = tbxBaseSize * (WBObjectManager.wbDesigner.ViewZ / 100.0);

            //icon panel width heigt

            double icpX;
            double icpY;

            // At ViewZ 200 the icon panel becomes 63.84 by 24.
            icpX = iconPanelBaseSizeWidth * (WBObjectManager.wbDesigner.ViewZ / 100.0);
            icpY = iconPanelBaseSizeHeight * (WBObjectManager.wbDesigner.ViewZ / 100.0);

            this.designerActionIconPanel.Width = icpX;
            this.designerActionIconPanel.Height = icpY;

            //actioncontrolbackground

            double cnvBackTop;
            double cnvBackLeft;
            double cnvBackHeight;
            double cnvBackWidth;

            // Box of one marker size centred on the middle segment's midpoint, passed to
            // _renderCnvBack with the label's top so the background can reach down to the label.
            cnvBackTop = middleY1 + (middleY2 - middleY1) / 2 - halfNameHeight;
            cnvBackLeft = middleX1 + (middleX2 - middleX1) / 2 - halfNameWidth;
            
            cnvBackHeight = actionNameControlActualHeight;
            cnvBackWidth = actionNameControlActualWidth;

            this._renderCnvBack(cnvBackTop, cnvBackLeft, cnvBackHeight, cnvBackWidth, actionNameControlCanvasY);
        }

        /// <summary>
        /// Builds the same layout as Render as a set of animations instead of setting values. It
        /// targets the handlers' RealFinalPosition rather than RealPosition, sets only To on each
        /// DoubleAnimation so each one runs from the property's current value, and gives them all
        /// WBObjectManager.duration. Nothing plays here; the caller reads DoubleAnimationList.
        /// </summary>
        public void Animate(int viewX, int viewY, int viewZ, double transformX, double transformY)
        {
            WBActionHandlerPosition firstStateHandlerPosition = WBHelper.TranslateIndexToPosition(this.wbActionMeta.FirstStateActionHandlerID);
            WBActionHandlerPosition secondStateHandlerPosition = WBHelper.TranslateIndexToPosition(this.wbActionMeta.SecondStateActionHandlerID);

            WBActionHandlerControl firstStateActionHandler = this.FirstState.GetActionHandler(firstStateHandlerPosition);
            WBActionHandlerControl secondStateActionHandler = this.SecondState.GetActionHandler(secondStateHandlerPosition);

            double cpDX;
            double cpDY;

            // End offset computed from the handlers' final positions, the ones they will have when
            // their own animations finish.
            cpDX = secondStateActionHandler.RealFinalPositionX - firstStateActionHandler.RealFinalPositionX;
            cpDY = secondStateActionHandler.RealFinalPositionY - firstStateActionHandler.RealFinalPositionY;

            double actionControlTop;
            double actionControlLeft;

            actionControlLeft = firstStateActionHandler.RealFinalPositionX;
            actionControlTop = firstStateActionHandler.RealFinalPositionY;

            double middleX;
            double middleY;
            double distanceBetweenActionStartAndActionEnd;
            double actionMiddleHeight;

            middleX = cpDX / 2;
            middleY = cpDY / 2;
            actionMiddleHeight = 0.4 * WBObjectManager.wbDesigner.ViewZ / 100.0;
            distanceBetweenActionStartAndActionEnd = Math.Sqrt(cpDX * cpDX + cpDY * cpDY);

            // One shared duration keeps all parts of the action moving together.
            TimeSpan durationTime = WBObjectManager.duration;
            // Cleared first so animations from an earlier call are not played again.
            DoubleAnimationList.Clear();

            double actionLine1X1 = 0;
            double actionLine1Y1 = 0;
            double actionLine1X2 = 0;
            double actionLine1Y2 = 0;

            int middleLineIndex = 0;

            if (this.LineControlList.Count > 1)
            {
                middleLineIndex = (int)Math.Floor(((double)(this.LineControlList.Count)) / 2);
            }

            double middleX1 = 0;
            double middleX2 = 0;
            double middleY1 = 0;
            double middleY2 = 0;            
            
            // Breakpoints supply their own animations toward positions relative to the control's
            // final origin, with a zero transform.
            for (int i = 0; i < this.BreakPointControlList.Count; ++i)
            {
                this.DoubleAnimationList.AddRange
                    (this.BreakPointControlList[i].GetAnimations(0, 0, actionControlLeft, actionControlTop));
            }

            WBDesignerActionLine actionLine;

            for (int i = 0; i < this.LineControlList.Count; ++i)
            {
                actionLine = this.LineControlList[i];

                if (i == 0)
                {
                    actionLine1X1 = 0;
                    actionLine1Y1 = 0;
                }
                else
                {
                    actionLine1X1 = this.BreakPointControlList[i - 1].GetXPositionOnActionControl(actionControlLeft, transformX);
                    actionLine1Y1 = this.BreakPointControlList[i - 1].GetYPositionOnActionControl(actionControlTop, transformY);
                }

                if (i == this.LineControlList.Count - 1)
                {
                    actionLine1X2 = cpDX;
                    actionLine1Y2 = cpDY;
                }
                else
                {
                    actionLine1X2 = this.BreakPointControlList[i].GetXPositionOnActionControl(actionControlLeft, transformX);
                    actionLine1Y2 = this.BreakPointControlList[i].GetYPositionOnActionControl(actionControlTop, transformY);
                }

                // Each line returns its animations for the new end points instead of being
                // redrawn.
                this.DoubleAnimationList.AddRange(actionLine.GetAnimations(actionLine1X1, actionLine1Y1, actionLine1X2, actionLine1Y2));

                if (i == middleLineIndex)
                {
                    middleX1 = actionLine1X1;
                    middleX2 = actionLine1X2;
                    middleY1 = actionLine1Y1;
                    middleY2 = actionLine1Y2;
                }
            }
            
            // The control itself is animated to the first handler's final position through the
            // Canvas.Left and Canvas.Top attached properties.
            DoubleAnimation actionControlLeftAnimation = new DoubleAnimation();
            actionControlLeftAnimation.Duration = durationTime;
            Storyboard.SetTarget(actionControlLeftAnimation, this);
            Storyboard.SetTargetProperty(actionControlLeftAnimation, new PropertyPath("(Canvas.Left)"));
            actionControlLeftAnimation.To = actionControlLeft;
            DoubleAnimationList.Add(actionControlLeftAnimation);

            DoubleAnimation actionControlTopAnimation = new DoubleAnimation();
            actionControlTopAnimation.Duration = durationTime;
            Storyboard.SetTarget(actionControlTopAnimation, this);
            Storyboard.SetTargetProperty(actionControlTopAnimation, new PropertyPath("(Canvas.Top)"));
            actionControlTopAnimation.To = actionControlTop;
            DoubleAnimationList.Add(actionControlTopAnimation);

            // Marker sizes and centring offsets match Render; here they become animation targets
            // for both markers.
            double actionStartWidth = 13.0 * WBObjectManager.wbDesigner.ViewZ / 100.0;
            double actionStartHeight = 13.0 * WBObjectManager.wbDesigner.ViewZ / 100.0;

            double actionStartActionEndLeftTopTranslation;

            double actionStartLeft;
            double actionStartTop;

            double actionEndActionControlLeft;
            double actionEndActionControlTop;

            actionStartActionEndLeftTopTranslation = actionStartWidth / 2;

            actionStartLeft = 0 - actionStartActionEndLeftTopTranslation;
            actionStartTop = 0 - actionStartActionEndLeftTopTranslation;

            DoubleAnimation actionStartLeftAnimation = new DoubleAnimation();
            actionStartLeftAnimation.Duration = durationTime;
            Storyboard.SetTarget(actionStartLeftAnimation, this.actionStart);
            Storyboard.SetTargetProperty(actionStartLeftAnimation, new PropertyPath("(Canvas.Left)"));
            actionStartLeftAnimation.To = actionStartLeft;
            DoubleAnimationList.Add(actionStartLeftAnimation);

            DoubleAnimation actionStartTopAnimation = new DoubleAnimation();
            actionStartTopAnimation.Duration = durationTime;
            Storyboard.SetTarget(actionStartTopAnimation, this.actionStart);
            Storyboard.SetTargetProperty(actionStartTopAnimation, new PropertyPath("(Canvas.Top)"));
            actionStartTopAnimation.To = actionStartTop;
            DoubleAnimationList.Add(actionStartTopAnimation);

            DoubleAnimation actionStartWidthAnimation = new DoubleAnimation();
            actionStartWidthAnimation.Duration = durationTime;
            Storyboard.SetTarget(actionStartWidthAnimation, this.actionStart);
            Storyboard.SetTargetProperty(actionStartWidthAnimation, new PropertyPath("(Width)"));
            actionStartWidthAnimation.To = actionStartWidth;
            DoubleAnimationList.Add(actionStartWidthAnimation);

            DoubleAnimation actionStartHeightAnimation = new DoubleAnimation();
            actionStartHeightAnimation.Duration = durationTime;
            Storyboard.SetTarget(actionStartHeightAnimation, this.actionStart);
            Storyboard.SetTargetProperty(actionStartHeightAnimation, new PropertyPath("(Height)"));
            actionStartHeightAnimation.To = actionStartHeight;
            DoubleAnimationList.Add(actionStartHeightAnimation);

            actionEndActionControlLeft = cpDX - actionStartActionEndLeftTopTranslation;
            actionEndActionControlTop = cpDY - actionStartActionEndLeftTopTranslation;

            DoubleAnimation actionEndLeftAnimation = new DoubleAnimation();
            actionEndLeftAnimation.Duration = durationTime;
            Storyboard.SetTarget(actionEndLeftAnimation, this.actionEnd);
            Storyboard.SetTargetProperty(actionEndLeftAnimation, new PropertyPath("(Canvas.Left)"));
            actionEndLeftAnimation.To = actionEndActionControlLeft;
            DoubleAnimationList.Add(actionEndLeftAnimation);

            DoubleAnimation actionEndTopAnimation = new DoubleAnimation();
            actionEndTopAnimation.Duration = durationTime;
            Storyboard.SetTarget(actionEndTopAnimation, this.actionEnd);
            Storyboard.SetTargetProperty(actionEndTopAnimation, new PropertyPath("(Canvas.Top)"));
            actionEndTopAnimation.To = actionEndActionControlTop;
            DoubleAnimationList.Add(actionEndTopAnimation);

            DoubleAnimation actionEndWidthAnimation = new DoubleAnimation();
            actionEndWidthAnimation.Duration = durationTime;
            Storyboard.SetTarget(actionEndWidthAnimation, this.actionEnd);
            Storyboard.SetTargetProperty(actionEndWidthAnimation, new PropertyPath("(Width)"));
            actionEndWidthAnimation.To = actionStartWidth;
            DoubleAnimationList.Add(actionEndWidthAnimation);

            DoubleAnimation actionEndHeightAnimation = new DoubleAnimation();
            actionEndHeightAnimation.Duration = durationTime;
            Storyboard.SetTarget(actionEndHeightAnimation, this.actionEnd);
            Storyboard.SetTargetProperty(actionEndHeightAnimation, new PropertyPath("(Height)"));
            actionEndHeightAnimation.To = actionStartHeight;
            DoubleAnimationList.Add(actionEndHeightAnimation);

            //action name textbox

            double actionNameControlActualWidth = 13.0 * WBObjectManager.wbDesigner.ViewZ / 100.0;
            double actionNameControlActualHeight = 13.0 * WBObjectManager.wbDesigner.ViewZ / 100.0;

            double halfNameWidth = actionNameControlActualWidth / 2;
            double halfNameHeight = actionNameControlActualHeight / 2;

            // The text is set at once; only its font size, position and width are animated.
            this.tbxActionName.Text = wbActionMeta.ActionName;            

            double actionNameControlCanvasX;
            double actionNameControlCanvasY;

            double actionNameWidth;

            // Font size target is 11 at ViewZ 100.
            double fontSize = (baseFontSize * (WBObjectManager.wbDesigner.ViewZ / 100.0));

            DoubleAnimation actionNameFontSizeAnimation = new DoubleAnimation();
            actionNameFontSizeAnimation.Duration = durationTime;
            Storyboard.SetTarget(actionNameFontSizeAnimation, this.tbxActionName);
            Storyboard.SetTargetProperty(actionNameFontSizeAnimation, new PropertyPath("(FontSize)"));
            actionNameFontSizeAnimation.To = fontSize;
            DoubleAnimationList.Add(actionNameFontSizeAnimation);

            // Same label placement as Render, now as the To values of two animations on the stack
            // panel.
            actionNameControlCanvasX = middleX1 + (middleX2 - middleX1) / 2 - 150 * (WBObjectManager.wbDesigner.ViewZ / 100.0);
            actionNameControlCanvasY = middleY1 + (middleY2 - middleY1) / 2 + actionNameControlActualHeight;

            DoubleAnimation actionNameLeftAnimation = new DoubleAnimation();
            actionNameLeftAnimation.Duration = durationTime;
            Storyboard.SetTarget(actionNameLeftAnimation, this.stackPanelActionName);
            Storyboard.SetTargetProperty(actionNameLeftAnimation, new PropertyPath("(Canvas.Left)"));
            actionNameLeftAnimation.To = actionNameControlCanvasX;
            DoubleAnimationList.Add(actionNameLeftAnimation);

            DoubleAnimation actionNameTopAnimation = new DoubleAnimation();
            actionNameTopAnimation.Duration = durationTime;
            Storyboard.SetTarget(actionNameTopAnimation, this.stackPanelActionName);
            Storyboard.SetTargetProperty(actionNameTopAnimation, new PropertyPath("(Canvas.Top)"));
            actionNameTopAnimation.To = actionNameControlCanvasY;
            DoubleAnimationList.Add(actionNameTopAnimation);

            DoubleAnimation actionNameWidthAnimation = new DoubleAnimation();
            actionNameWidthAnimation.Duration = durationTime;
            Storyboard.SetTarget(actionNameWidthAnimation, this.gridActionName);
            Storyboard.SetTargetProperty(actionNameWidthAnimation, new PropertyPath("(Width)"));

            actionNameWidth = tbxBaseSize * (WBObjectManager.wbDesigner.ViewZ / 100.0);
            actionNameWidthAnimation.To = actionNameWidth;
            DoubleAnimationList.Add(actionNameWidthAnimation);
            
            double icpX;
            double icpY;

            icpX = iconPanelBaseSizeWidth * (WBObjectManager.wbDesigner.ViewZ / 100.0);
            icpY = iconPanelBaseSizeHeight * (WBObjectManager.wbDesigner.ViewZ / 100.0);

            DoubleAnimation iconPanelWidthAnimation = new DoubleAnimation();
            iconPanelWidthAnimation.Duration = durationTime;
            Storyboard.SetTarget(iconPanelWidthAnimation, this.designerActionIconPanel);
            Storyboard.SetTargetProperty(iconPanelWidthAnimation, new PropertyPath("(Width)"));
            iconPanelWidthAnimation.To = icpX;
            DoubleAnimationList.Add(iconPanelWidthAnimation);

            DoubleAnimation iconPanelHeightAnimation = new DoubleAnimation();
            iconPanelHeightAnimation.Duration = durationTime;
            Storyboard.SetTarget(iconPanelHeightAnimation, this.designerActionIconPanel);
            Storyboard.SetTargetProperty(iconPanelHeightAnimation, new PropertyPath("(Height)"));
            iconPanelHeightAnimation.To = icpY;
            DoubleAnimationList.Add(iconPanelHeightAnimation);

            //actioncontrolbackground

            double cnvBackTop;
            double cnvBackLeft;
            double cnvBackHeight;
            double cnvBackWidth;

            // The background is computed the same way as in Render.
            cnvBackTop = middleY1 + (middleY2 - middleY1) / 2 - halfNameHeight;
            cnvBackLeft = middleX1 + (middleX2 - middleX1) / 2 - halfNameWidth;

            cnvBackHeight = actionNameControlActualHeight;
            cnvBackWidth = actionNameControlActualWidth;

            // This part is not animated: _renderCnvBack sets the background to its end position at
            // once.
            this._renderCnvBack(cnvBackTop, cnvBackLeft, cnvBackHeight, cnvBackWidth, actionNameControlCanvasY);
        }
        
        /// <summary>
        /// Redraws while the user drags part of the action; mouseX and mouseY are canvas
        /// coordinates. MoveStart moves the origin to the mouse and keeps the end on the second
        /// handler, MoveEnd keeps the origin and moves the end to the mouse, and MoveBreakPoint
        /// renders the dragged breakpoint with the mouse values where Render passes the transform
        /// and every other breakpoint with zero.
        /// </summary>
        public void RenderActionMove(int viewX, int viewY, int viewZ, double mouseX, double mouseY, WBActionMoveType actionMoveType, WBActionBreakPointControl breakPoint)
        {
            WBActionHandlerPosition firstStateHandlerPosition = WBHelper.TranslateIndexToPosition(this.wbActionMeta.FirstStateActionHandlerID);
            WBActionHandlerPosition secondStateHandlerPosition = WBHelper.TranslateIndexToPosition(this.wbActionMeta.SecondStateActionHandlerID);

            WBActionHandlerControl firstStateActionHandler = this.FirstState.GetActionHandler(firstStateHandlerPosition);
            WBActionHandlerControl secondStateActionHandler = this.SecondState.GetActionHandler(secondStateHandlerPosition);

            double cpDX;
            double cpDY;

            cpDX = secondStateActionHandler.RealPositionX - firstStateActionHandler.RealPositionX;
            cpDY = secondStateActionHandler.RealPositionY - firstStateActionHandler.RealPositionY;
            
            double actionControlTop;
            double actionControlLeft;
            
            actionControlLeft = firstStateActionHandler.RealPositionX;
            actionControlTop = firstStateActionHandler.RealPositionY;

            double middleX;
            double middleY;
            double distanceBetweenActionStartAndActionEnd;
            double actionMiddleHeight;

            middleX = cpDX / 2;
            middleY = cpDY / 2;
            actionMiddleHeight = 0.4 * WBObjectManager.wbDesigner.ViewZ / 100.0;
            distanceBetweenActionStartAndActionEnd = Math.Sqrt(cpDX * cpDX + cpDY * cpDY);

            // Dragging the start moves the control's origin, so the end offset to the unmoved
            // second handler must be computed again from the mouse.
            if (actionMoveType == WBActionMoveType.MoveStart)
            {
                actionControlLeft = mouseX;
                actionControlTop = mouseY;

                cpDX = secondStateActionHandler.RealPositionX - mouseX;
                cpDY = secondStateActionHandler.RealPositionY - mouseY;
            }
            // Dragging the end leaves the origin on the first handler; only the end offset follows
            // the mouse.
            if(actionMoveType == WBActionMoveType.MoveEnd)
            {
                cpDX = mouseX - firstStateActionHandler.RealPositionX;
                cpDY = mouseY - firstStateActionHandler.RealPositionY;
            }

            double actionLine1X1 = 0;
            double actionLine1Y1 = 0;
            double actionLine1X2 = 0;
            double actionLine1Y2 = 0;

            int middleLineIndex = 0;

            if (this.LineControlList.Count > 1)
            {
                middleLineIndex = (int)Math.Floor(((double)(this.LineControlList.Count)) / 2);
            }

            double middleX1 = 0;
            double middleX2 = 0;
            double middleY1 = 0;
            double middleY2 = 0;

            // Only the breakpoint that is being dragged receives the mouse values; the others are
            // drawn at their stored places relative to the possibly moved origin.
            for (int i = 0; i < this.BreakPointControlList.Count; ++i)
            {
                if (actionMoveType == WBActionMoveType.MoveBreakPoint && this.BreakPointControlList[i] == breakPoint)
                {
                    this.BreakPointControlList[i].Render(mouseX, mouseY, actionControlLeft, actionControlTop);
                }
                else
                {
                    this.BreakPointControlList[i].Render(0, 0, actionControlLeft, actionControlTop);
                }
            }

            WBDesignerActionLine actionLine;

            for (int i = 0; i < this.LineControlList.Count; ++i)
            {
                actionLine = this.LineControlList[i];

                if (i == 0)
                {
                    actionLine1X1 = 0;
                    actionLine1Y1 = 0;
                }
                else
                {
                    // Both ends of the two segments touching the dragged breakpoint use the mouse
                    // values, so both lines follow it while the others stay put.
                    if (actionMoveType == WBActionMoveType.MoveBreakPoint && this.BreakPointControlList[i - 1] == breakPoint)
                    {
                        actionLine1X1 = this.BreakPointControlList[i - 1].GetXPositionOnActionControl(actionControlLeft, mouseX);
                        actionLine1Y1 = this.BreakPointControlList[i - 1].GetYPositionOnActionControl(actionControlTop, mouseY);
                    }
                    else
                    {
                        actionLine1X1 = this.BreakPointControlList[i - 1].GetXPositionOnActionControl(actionControlLeft, 0);
                        actionLine1Y1 = this.BreakPointControlList[i - 1].GetYPositionOnActionControl(actionControlTop, 0);
                    }
                }

                if (i == this.LineControlList.Count - 1)
                {
                    actionLine1X2 = cpDX;
                    actionLine1Y2 = cpDY;
                }
                else
                {
                    if (actionMoveType == WBActionMoveType.MoveBreakPoint && this.BreakPointControlList[i] == breakPoint)
                    {
                        actionLine1X2 = this.BreakPointControlList[i].GetXPositionOnActionControl(actionControlLeft, mouseX);
                        actionLine1Y2 = this.BreakPointControlList[i].GetYPositionOnActionControl(actionControlTop, mouseY);
                    }
                    else
                    {
                        actionLine1X2 = this.BreakPointControlList[i].GetXPositionOnActionControl(actionControlLeft, 0);
                        actionLine1Y2 = this.BreakPointControlList[i].GetYPositionOnActionControl(actionControlTop, 0);
                    }
                }

                actionLine.Render(actionLine1X1, actionLine1Y1, actionLine1X2, actionLine1Y2);

                if (i == middleLineIndex)
                {
                    middleX1 = actionLine1X1;
                    middleX2 = actionLine1X2;
                    middleY1 = actionLine1Y1;
                    middleY2 = actionLine1Y2;
                }
            }

            // From here on the layout is the same as in Render, using the possibly changed origin
            // and end offset.
            this.SetValue(Canvas.LeftProperty, actionControlLeft);
            this.SetValue(Canvas.TopProperty, actionControlTop);

            double actionStartWidth = 13.0 * WBObjectManager.wbDesigner.ViewZ / 100.0;
            double actionStartHeight = 13.0 * WBObjectManager.wbDesigner.ViewZ / 100.0;

            double actionStartActionEndLeftTopTranslation;

            double actionStartLeft;
            double actionStartTop;

            double actionEndActionControlLeft;
            double actionEndActionControlTop;

            actionStartActionEndLeftTopTranslation = actionStartWidth / 2;

            actionStartLeft = 0 - actionStartActionEndLeftTopTranslation;
            actionStartTop = 0 - actionStartActionEndLeftTopTranslation;

            actionStart.SetValue(Canvas.LeftProperty, actionStartLeft);
            actionStart.SetValue(Canvas.TopProperty, actionStartTop);
            actionStart.Width = actionStartWidth;
            actionStart.Height = actionStartHeight;

            // In MoveEnd this puts the end marker under the mouse, centred by half its size.
            actionEndActionControlLeft = cpDX - actionStartActionEndLeftTopTranslation;
            actionEndActionControlTop = cpDY - actionStartActionEndLeftTopTranslation;

            actionEnd.SetValue(Canvas.LeftProperty, actionEndActionControlLeft);
            actionEnd.SetValue(Canvas.TopProperty, actionEndActionControlTop);
            actionEnd.Width = actionStartWidth;
            actionEnd.Height = actionStartHeight;

            //action name textbox

            double actionNameControlActualWidth = 13.0 * WBObjectManager.wbDesigner.ViewZ / 100.0;
            double actionNameControlActualHeight = 13.0 * WBObjectManager.wbDesigner.ViewZ / 100.0;

            double halfNameWidth = actionNameControlActualWidth / 2;
            double halfNameHeight = actionNameControlActualHeight / 2;

            this.tbxActionName.Text = wbActionMeta.ActionName;
            this.tbxActionName.FontSize = (baseFontSize * (WBObjectManager.wbDesigner.ViewZ / 100.0));

            double actionNameControlCanvasX;
            double actionNameControlCanvasY;

            actionNameControlCanvasX = middleX1 + (middleX2 - middleX1) / 2 - 150 * (WBObjectManager.wbDesigner.ViewZ / 100.0);
            actionNameControlCanvasY = middleY1 + (middleY2 - middleY1) / 2 + actionNameControlActualHeight;

            stackPanelActionName.SetValue(Canvas.LeftProperty, actionNameControlCanvasX);
            stackPanelActionName.SetValue(Canvas.TopProperty, actionNameControlCanvasY);

            this.gridActionName.Width = tbxBaseSize * (WBObjectManager.wbDesigner.ViewZ / 100.0);

            //icon panel width heigt

            double icpX;
            double icpY;

            icpX = iconPanelBaseSizeWidth * (WBObjectManager.wbDesigner.ViewZ / 100.0);
            icpY = iconPanelBaseSizeHeight * (WBObjectManager.wbDesigner.ViewZ / 100.0);

            this.designerActionIconPanel.Width = icpX;
            this.designerActionIconPanel.Height = icpY;

            //actioncontrolbackground

            double cnvBackTop;
            double cnvBackLeft;
            double cnvBackHeight;
            double cnvBackWidth;

            cnvBackTop = middleY1 + (middleY2 - middleY1) / 2 - halfNameHeight;
            cnvBackLeft = middleX1 + (middleX2 - middleX1) / 2 - halfNameWidth;

            cnvBackHeight = actionNameControlActualHeight;
            cnvBackWidth = actionNameControlActualWidth;

            this._renderCnvBack(cnvBackTop, cnvBackLeft, cnvBackHeight, cnvBackWidth, actionNameControlCanvasY);
        }

        public void RenderStateMoving(int viewX, int viewY, int viewZ, double stateTransformX, double stateTransformY, WBStateControl wbStateControl)
        {
        }

        public void RenderStateResizing(int viewX, int viewY, int viewZ, double stateTransformY, WBStateControl wbStateControl)
        {
        }

        /// <summary>
        /// Any leave returns to the normal state, whatever the editor mode.
        /// </summary>
        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {            
            VisualStateManager.GoToState(this, "StateNormal", true);
        }

        /// <summary>
        /// Highlighting is shown only in Normal editor mode and while the action's edit form is not
        /// open.
        /// </summary>
        private void UserControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (WBObjectManager.wbEditorMode == WBEditorMode.Normal && !this.wbActionMeta.IsEdited)
            {
                VisualStateManager.GoToState(this, "StateMouseOver", true);
            }
        }

        private void UserControl_MouseEnter(object sender, MouseEventArgs e)
        {
            if (WBObjectManager.wbEditorMode == WBEditorMode.Normal && !this.wbActionMeta.IsEdited)
            {
                VisualStateManager.GoToState(this, "StateMouseOver", true);
            }
        }

        /// <summary>
        /// Set after a click so the next click can be tested as the second half of a double click.
        /// </summary>
        private bool _wasClicked = false;

        /// <summary>
        /// Detects a double click by hand: a second press within 0.75 s of the first (75 * 100 *
        /// 1000 ticks of 100 ns) opens the edit form, and a slower second press starts a new
        /// timing.
        /// </summary>
        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicks count only in Normal mode or while a breakpoint is being moved; any other
            // mode resets the double-click tracking.
            if (WBObjectManager.wbEditorMode == WBEditorMode.Normal || WBObjectManager.wbEditorMode == WBEditorMode.DesignerMovingActionBreakPoint)
            {
                // Brings the action to the front before anything else so it is on top while it is
                // clicked or edited.
                WBObjectManager.MakeZIndexTop(this);

                if (this._wasClicked)
                {
                    this._secondClick = new TimeSpan(DateTime.Now.Ticks);

                    // Example: presses 0.5 s apart differ by 5,000,000 ticks and open the form;
                    // presses 1 s apart differ by 10,000,000 ticks and restart the timing.
                    if (this._secondClick.Ticks - this._firstClick.Ticks <= 75 * 100 * 1000)
                    {
                        // No second form is opened while one for this action is already open.
                        if (!this.wbActionMeta.IsEdited)
                        {
                            // A breakpoint move in progress is ended through the designer before
                            // the form opens.
                            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerMovingActionBreakPoint)
                            {
                                WBObjectManager.wbDesigner.ActionBreakPointBreak();
                            }
                            this.OpenEditWindow();
                        }
                    }
                    else
                    {
                        // Too slow for a double click, so this press becomes the new first click.
                        this._wasClicked = true;
                        this._firstClick = new TimeSpan(DateTime.Now.Ticks);
                    }
                }
                else
                {
                    this._wasClicked = true;
                    this._firstClick = new TimeSpan(DateTime.Now.Ticks);
                }

                // Marks the event handled so the routed press does not bubble to the elements
                // under the action.
                e.Handled = true;
            }
            else
            {
                // Outside the two click modes a later click must start from scratch.
                this._wasClicked = false;
            }
        }

        /// <summary>
        /// Called last by Render, Animate and RenderActionMove, so the background is always set
        /// directly, even when the rest of the action is animated.
        /// </summary>
        private void _renderCnvBack(double actionMiddleCanvasTop, double actionMiddleCanvasLeft, double actionMiddleHeight, double actionMiddleWidth, double stackPanelActionNameCanvasTop)
        {
            // The background starts half a marker height below the middle point's box and is twice
            // the marker width. Its height reaches down to the top of the name panel, which lies a
            // full marker height below the middle point. So at 100% zoom it is 13 px tall and 26
            // px wide.
            this.cnvBack.SetValue(Canvas.TopProperty, actionMiddleCanvasTop + actionMiddleHeight / 2);
            this.cnvBack.SetValue(Canvas.LeftProperty, actionMiddleCanvasLeft - actionMiddleWidth / 2);
            this.cnvBack.Height = stackPanelActionNameCanvasTop - (actionMiddleCanvasTop + actionMiddleHeight / 2);
            this.cnvBack.Width = actionMiddleWidth * 2;
        }

        /// <summary>
        /// Removes a breakpoint when the path bends by less than 10 degrees there, and returns
        /// whether it did. The bend is the angle between the segment into the breakpoint and the
        /// segment out of it, found through the dot product. Example: points (0,0), (100,5),
        /// (200,0) give vectors (100,5) and (100,-5), dot 9975, length product 10025, cosine 0.995,
        /// about 5.7 degrees, so the breakpoint is removed.
        /// </summary>
        public bool RemoveBreakPointIfStraightLine(WBActionBreakPointControl breakPoint)
        {
            int i = 0;

            // The search finds the breakpoint's index, which is also the index of the line that
            // ends at it.
            for(int j = 0; j < this.BreakPointControlList.Count; ++j)
            {
                if (this.BreakPointControlList[j] == breakPoint)
                {
                    i = j;
                    break;
                }
            }

            double xy1x = 0, xy1y = 0, xy2x = 0, xy2y = 0, xy3x = 0, xy3y = 0;

            // For the first breakpoint the previous point is the control's origin, which is the
            // start handler.
            if (i == 0)
            {
                xy1x = 0;
                xy1y = 0;
            }
            else
            {
                xy1x = this.BreakPointControlList[i - 1].GetRealXCenterPositionOnActionControl();
                xy1y = this.BreakPointControlList[i - 1].GetRealYCenterPositionOnActionControl();
            }

            xy2x = breakPoint.GetRealXCenterPositionOnActionControl();
            xy2y = breakPoint.GetRealYCenterPositionOnActionControl();

            // For the last breakpoint the next point is the end offset, computed from the
            // handlers' final positions.
            if (i == this.BreakPointControlList.Count - 1)
            {
                WBActionHandlerPosition firstStateHandlerPosition = WBHelper.TranslateIndexToPosition(this.wbActionMeta.FirstStateActionHandlerID);
                WBActionHandlerPosition secondStateHandlerPosition = WBHelper.TranslateIndexToPosition(this.wbActionMeta.SecondStateActionHandlerID);

                WBActionHandlerControl firstStateActionHandler = this.FirstState.GetActionHandler(firstStateHandlerPosition);
                WBActionHandlerControl secondStateActionHandler = this.SecondState.GetActionHandler(secondStateHandlerPosition);

                double cpDX;
                double cpDY;

                cpDX = secondStateActionHandler.RealFinalPositionX - firstStateActionHandler.RealFinalPositionX;
                cpDY = secondStateActionHandler.RealFinalPositionY - firstStateActionHandler.RealFinalPositionY;

                xy3x = cpDX;
                xy3y = cpDY;
            }
            else
            {
                xy3x = this.BreakPointControlList[i + 1].GetRealXCenterPositionOnActionControl();
                xy3y = this.BreakPointControlList[i + 1].GetRealYCenterPositionOnActionControl();
            }
            
                        
            double a, b, c, d;
            double ab, abc;

            // a,b is the vector into the breakpoint and c,d the vector out of it; for a straight
            // line they point the same way.
            a = xy2x - xy1x;
            b = xy2y - xy1y;
            c = xy3x - xy2x;
            d = xy3y - xy2y;

            // Dot product of the two vectors; divided by the product of their lengths it is the
            // cosine of the bend angle.
            ab = a * c + b * d;

            double alength, blength;

            alength = Math.Sqrt(a*a + b*b);
            blength = Math.Sqrt(c * c + d * d);

            double di;

            // If either vector has length zero, because two points coincide, the division below is
            // 0/0 and gives NaN, every comparison with NaN is false and the breakpoint is kept.
            di = alength * blength;
            
            abc = ab/di;

            

            double angle;

            // Math.Acos returns radians from 0 to pi, so after conversion the angle lies between 0
            // and 180 and only the upper bound of the test below can fail.
            angle = Math.Acos(abc);

            angle = angle * 180.0 / Math.PI;

            

            // Below 10 degrees the breakpoint is removed in the same way as in RemoveBreakPoint.
            if (angle < 10 && angle > -10)
            {
                // Removes the breakpoint and the line ending at it; the next line then runs from
                // the previous point, so the lists keep one more line than breakpoints.
                this.LayoutRoot.Children.Remove(breakPoint);
                this.LayoutRoot.Children.Remove(this.LineControlList[i]);
                wbActionMeta.BreakPointList.Remove(breakPoint.ParentPositioMeta);
                breakPoint.ParentPositioMeta = null;
                this.LineControlList.Remove(this.LineControlList[i]);
                this.BreakPointControlList.Remove(breakPoint);
                return true;
            }

            return false;           
        }

        /// <summary>
        /// Removes the given breakpoint unconditionally, together with the line that ends at it and
        /// its entry in the model.
        /// </summary>
        public void RemoveBreakPoint(WBActionBreakPointControl actionBreakPointControl)
        {
            int i = 0;

            for (int j = 0; j < this.BreakPointControlList.Count; ++j)
            {
                if (this.BreakPointControlList[j] == actionBreakPointControl)
                {
                    i = j;
                    break;
                }
            }

            // The line at the same index is the segment that ends at this breakpoint; after
            // removal the next segment starts at the previous point on the next render.
            this.LayoutRoot.Children.Remove(actionBreakPointControl);
            this.LayoutRoot.Children.Remove(this.LineControlList[i]);
            wbActionMeta.BreakPointList.Remove(actionBreakPointControl.ParentPositioMeta);
            actionBreakPointControl.ParentPositioMeta = null;
            // The line is removed by reference after its removal from the visual tree, and the
            // model entry is detached from the control so it no longer points at the deleted
            // breakpoint.
            this.LineControlList.Remove(this.LineControlList[i]);
            this.BreakPointControlList.Remove(actionBreakPointControl);
        }
    }
}
