/*
 * Draws one state on the designer canvas and keeps it in step with the shared `WBObjectManager`
 * view. Grid units become pixels as units × 30 × zoom/100, and positions are measured from the
 * window centre. `Render` and `RenderResize` set the size and position at once, and `Animate` only
 * builds animations toward the same targets. Mouse handlers start moves and resizes on the
 * designer, and a second click within 0.75 s with no move between the clicks opens the edit
 * window. Action handler controls sit in an inner canvas and are shown on hover while an action is
 * being added or moved.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public partial class WBStateControl : UserControl
    {
        /// <summary>
        /// Layout constants at 100% zoom. The three font margins add up to `fontMarginSum` (0.16 +
        /// 0.80 + 1.20 = 2.16), and `backgroundTop` + `backgroundDown` equals `backgroundSum`.
        /// </summary>
        private double fontSizeBase = 11;
        private double fontUpperMargin = 0.16;
        private double fontDownMargin = 0.80;
        private double fontMiddleMargin = 1.20;
        private double fontMarginSum = 2.16;
        /// <summary>
        /// Pixel size of the icon panel at 100% zoom; it scales linearly with `viewZ`.
        /// </summary>
        private double iconPanelBaseSizeWidth = 51.84;
        private double iconPanelBaseSizeHeight = 12;
        private double backgroundTop = 0.53;
        private double backgroundDown = 0.47;
        /// <summary>
        /// Star weight of the middle background row; it is recalculated on every render from the
        /// current height.
        /// </summary>
        private double backgroundMiddle;
        private double backgroundSum = 1;

        public WBStateMeta wbStateMeta;

        #region Из .XAML

        /// <summary>
        /// The parameterless constructor leaves `wbStateMeta` null, so `_init` skips the colour
        /// schema and the type check; `Render` and the mouse handlers need a meta to be set first.
        /// </summary>
        public WBStateControl()
        {
            InitializeComponent();

            _init();

        }

        /// <summary>
        /// The control is added to the global state control collection before `_init` runs. The
        /// meta's back-reference to this control is set only after `_init` has finished.
        /// </summary>
        public WBStateControl(WBStateMeta baseStateMeta, bool addToCollection)
        {
            InitializeComponent();

            wbStateMeta = baseStateMeta;

            if(addToCollection)
                WBObjectManager.wbStateControlCollection.Add(this);

            _init();

            wbStateMeta.ParentStateControl = this;


        }
        private void _init()
        {
            designerStateBackground.ParentStateControl = this;

            tblName.FontSize = fontSizeBase;

            // The middle row weight grows with the ratio of the current pixel height to the
            // initial state height. At the initial height the ratio is 1 and the weight is 2.16 −
            // 0.16 − 0.80 = 1.20; at double height it is 4.32 − 0.96 = 3.36.
            fontMiddleMargin = fontMarginSum * (Height / ((30d * WBObjectManager.initialStateHeight) * WBObjectManager.wbDesigner.ViewZ / 100d)) - fontUpperMargin - fontDownMargin;

            LayoutRoot.RowDefinitions[1].Height = new GridLength(fontMiddleMargin, GridUnitType.Star);

            SetValue(Canvas.ZIndexProperty, WBObjectManager.designerZIndexStateNormal);

            if (wbStateMeta != null) ApplyColorSchema();

            wbDesignerStateIconPanel.designerStateIconEdit.ParentStateControl = this;
            wbDesignerStateIconPanel.designerStateIconDelete.ParentStateControl = this;
            wbDesignerStateIconPanel.designerStateIconAddNewAction.ParentStateControl = this;

            // Only Normal states keep the resize strip, which matches
            // `Rectangle_MouseLeftButtonDown`, where other types return early.
            if (wbStateMeta != null && wbStateMeta.Type != WBStateType.Normal)
            {
                rectResize.Visibility = Visibility.Collapsed;
            }
        }
        #endregion

        #region Обьекты в Canvas

        /// <summary>
        /// Must be set before `AddThisToCanvas` or any handler method, because each of them
        /// iterates it without a null check.
        /// </summary>
        public WBActionHandlerControlCollection ActionHandlerControlCollection { get; set; }

        // Позволяет добавить этот объект в Canvas
        public void AddThisToCanvas(Canvas canvas)
        {
            canvas.Children.Add(this);

            // Handlers go into this control's own `cnvHandlers` rather than the outer canvas, so
            // they move along with the state.
            foreach (WBActionHandlerControl actionHandlerControl in ActionHandlerControlCollection)
                cnvHandlers.Children.Add(actionHandlerControl);
        }

        // Возвращает ссылку на определенный WBActionHandlerControl
        public WBActionHandlerControl GetActionHandler(WBActionHandlerPosition actionHandlerPosition)
        {
            // Returns the first handler whose meta position matches, or null when none does.
            foreach (WBActionHandlerControl actionHandlerControl in ActionHandlerControlCollection)
            {
                if (actionHandlerControl.ActionHandlerMeta.Position == actionHandlerPosition)
                {
                    return actionHandlerControl;
                }
            }

            return null;
        }

        // Скрывает все WBActionHandlerControl
        public void HideHandlers()
        {
            foreach (WBActionHandlerControl actionHandlerControl in ActionHandlerControlCollection)
                actionHandlerControl.Visibility = Visibility.Collapsed;
        }

        // Показывает все WBActionHandlerControl
        public void ShowActionHandlers()
        {
            foreach (WBActionHandlerControl actionHandlerControl in ActionHandlerControlCollection)
                actionHandlerControl.Visibility = Visibility.Visible;
        }

        // Обновляет состояние этого объекта в соответствии с WBObjectManager
        public void UpdateControl()
        {
            ApplyColorSchema();
            Render(WBObjectManager.wbDesigner.ViewX, WBObjectManager.wbDesigner.ViewY, WBObjectManager.wbDesigner.ViewZ,0,0);
        }

        // Применяет цветовую схему
        public void ApplyColorSchema()
        {
            designerStateBackground.SetColor(wbStateMeta.ColorSchema);
        }

        // Метод, отвечающий за отрисовку объекта
        public void Render(int viewX, int viewY, int viewZ, double transformX, double transformY)
        {
            // Sizes scale as units × 30 × zoom/100, so `StateWidth` 4 at zoom 100 gives 120 px,
            // and at zoom 50 gives 60 px.
            double stateWidth = (wbStateMeta.StateWidth) * 30d * viewZ / 100d;
            double stateHeight = (wbStateMeta.StateHeight) * 30d * viewZ / 100d;

            // The left edge is taken from the window centre with a fixed offset of −2 units (−1
            // unit vertically). With `windowWidth` 800, `PositionX` 5, `viewX` 3 and zoom 100, the
            // result is 400 + (5 − 3 − 2) × 30 = 400. `transformX`/`transformY` then add a pixel
            // offset, such as a drag delta.
            double stateXPosition = ((WBObjectManager.windowWidth) / 2d) + (wbStateMeta.PositionX - viewX + (-2d))*30d*viewZ/100d;
            double stateYPosition = ((WBObjectManager.windowHeight) / 2d) + (wbStateMeta.PositionY - viewY + (-1d))*30d*viewZ/100d;

            stateXPosition += transformX;
            stateYPosition += transformY;

            SetValue(Canvas.LeftProperty, stateXPosition);
            SetValue(Canvas.TopProperty, stateYPosition);

            Width = stateWidth;
            Height = stateHeight;

            tblName.Text = wbStateMeta.StateName;
            // Font size and the margin ratios read `ViewZ` straight from the designer, while size
            // and position use the `viewZ` argument.
            tblName.FontSize = fontSizeBase * WBObjectManager.wbDesigner.ViewZ / 100;


            fontMiddleMargin = fontMarginSum * (Height / ((30d * WBObjectManager.initialStateHeight) * WBObjectManager.wbDesigner.ViewZ / 100d)) - fontUpperMargin - fontDownMargin;

            LayoutRoot.RowDefinitions[1].Height = new GridLength(fontMiddleMargin, GridUnitType.Star);

            wbDesignerStateIconPanel.Width = iconPanelBaseSizeWidth * viewZ / 100;
            wbDesignerStateIconPanel.Height = iconPanelBaseSizeHeight * viewZ / 100;

            // With `backgroundSum` 1, the middle background row is 0 at the initial height and 1
            // at double height.
            backgroundMiddle = backgroundSum * (Height / ((30d * WBObjectManager.initialStateHeight) * WBObjectManager.wbDesigner.ViewZ / 100d)) - backgroundTop - backgroundDown;

            // A state shorter than the initial height would give a negative star weight, so it is
            // clamped to 0.
            if (backgroundMiddle < 0) backgroundMiddle = 0;

            designerStateBackground.LayoutRoot.RowDefinitions[1].Height = new GridLength(backgroundMiddle, GridUnitType.Star);
        }

        /// <summary>
        /// Redraws every handler at the designer's current view with no extra offset.
        /// </summary>
        public void RenderActionHandlers()
        {
            foreach(WBActionHandlerControl actionHandlerControl in ActionHandlerControlCollection)
            {
                actionHandlerControl.Render(WBObjectManager.wbDesigner.ViewX, WBObjectManager.wbDesigner.ViewY, WBObjectManager.wbDesigner.ViewZ,0,0);
            }
        }

        // Метод, отвечающий за отрисовку объекта при изменении его масштаба
        public void RenderResize(int viewX, int viewY, int viewZ, double transformY)
        {
            // Same mapping as `Render`, but the drag delta changes only the height; position and
            // width ignore it.
            double stateWidth = (wbStateMeta.StateWidth) * 30d * viewZ / 100d;
            double stateHeight = (wbStateMeta.StateHeight) * 30d * viewZ / 100d;

            double stateXPosition = ((WBObjectManager.windowWidth) / 2d) + (wbStateMeta.PositionX - viewX + (-2d)) * 30d * viewZ / 100d;
            double stateYPosition = ((WBObjectManager.windowHeight) / 2d) + (wbStateMeta.PositionY - viewY + (-1d)) * 30d * viewZ / 100d;

            SetValue(Canvas.LeftProperty, stateXPosition);
            SetValue(Canvas.TopProperty, stateYPosition);

            Width = stateWidth;
            // The height cannot shrink below the initial state height in pixels. With
            // `initialStateHeight` 2 at zoom 100 the floor is 60 px, so a 90 px state dragged by
            // −50 stays at 60.
            if (stateHeight + transformY < (WBObjectManager.initialStateHeight) * 30d * viewZ / 100d)
                Height = (WBObjectManager.initialStateHeight) * 30d * viewZ / 100d;
            else
                Height = (stateHeight + transformY);

            tblName.FontSize = fontSizeBase * WBObjectManager.wbDesigner.ViewZ / 100;


            fontMiddleMargin = fontMarginSum * (Height / ((30d * WBObjectManager.initialStateHeight) * WBObjectManager.wbDesigner.ViewZ / 100d)) - fontUpperMargin - fontDownMargin;

            LayoutRoot.RowDefinitions[1].Height = new GridLength(fontMiddleMargin, GridUnitType.Star);

            wbDesignerStateIconPanel.Width = iconPanelBaseSizeWidth * viewZ / 100;
            wbDesignerStateIconPanel.Height = iconPanelBaseSizeHeight * viewZ / 100;

            // Handlers are redrawn through their resize path so they follow the changing height
            // during the drag.
            _renderActionHandlersWhileStateResize();

            // No clamp is needed here: the height floor above keeps the ratio at 1 or more, so
            // this value never drops below 0.
            backgroundMiddle = backgroundSum * (Height / ((30d * WBObjectManager.initialStateHeight) * WBObjectManager.wbDesigner.ViewZ / 100d)) - backgroundTop - backgroundDown;
            designerStateBackground.LayoutRoot.RowDefinitions[1].Height = new GridLength(backgroundMiddle, GridUnitType.Star);

        }

        /// <summary>
        /// Applies each handler's `RenderResize` at the current view with zero offsets.
        /// </summary>
        private void _renderActionHandlersWhileStateResize()
        {
            foreach (WBActionHandlerControl actionHandlerControl in ActionHandlerControlCollection)
            {
                actionHandlerControl.RenderResize(WBObjectManager.wbDesigner.ViewX, WBObjectManager.wbDesigner.ViewY, WBObjectManager.wbDesigner.ViewZ,0,0);
            }
        }

        /// <summary>
        /// Computes the same targets as `Render` and builds one `DoubleAnimation` per animated
        /// value, all with `WBObjectManager.duration`. The animations are only created and stored
        /// in the public fields below; nothing here begins them. No `From` is set, so each one
        /// starts from the property's current value.
        /// </summary>
        public void Animate(int viewX, int viewY, int viewZ, double transformX, double transformY)
        {
            double stateWidth = (wbStateMeta.StateWidth) * 30d * viewZ / 100d;
            double stateHeight = (wbStateMeta.StateHeight) * 30d * viewZ / 100d;

            double stateXPosition = ((WBObjectManager.windowWidth) / 2d) + (wbStateMeta.PositionX - viewX + (-2d)) * 30d * viewZ / 100d;
            double stateYPosition = ((WBObjectManager.windowHeight) / 2d) + (wbStateMeta.PositionY - viewY + (-1d)) * 30d * viewZ / 100d;

            stateXPosition += transformX;
            stateYPosition += transformY;

            TimeSpan duration = WBObjectManager.duration;

            doubleAnimationPositionX = new DoubleAnimation();

            doubleAnimationPositionX.Duration = duration;
            // The target property is given as an attached-property path, because `Canvas.Left` is
            // an attached property on this control.
            Storyboard.SetTarget(doubleAnimationPositionX,this);
            Storyboard.SetTargetProperty(doubleAnimationPositionX, new PropertyPath("(Canvas.Left)"));

            doubleAnimationPositionX.To = stateXPosition;

            doubleAnimationPositionY = new DoubleAnimation();

            doubleAnimationPositionY.Duration = duration;
            Storyboard.SetTarget(doubleAnimationPositionY, this);
            Storyboard.SetTargetProperty(doubleAnimationPositionY, new PropertyPath("(Canvas.Top)"));

            doubleAnimationPositionY.To = stateYPosition;

            doubleAnimationSizeX = new DoubleAnimation();

            doubleAnimationSizeX.Duration = duration;
            Storyboard.SetTarget(doubleAnimationSizeX, this);
            Storyboard.SetTargetProperty(doubleAnimationSizeX, new PropertyPath("(Width)"));

            doubleAnimationSizeX.To = stateWidth;

            doubleAnimationSizeY = new DoubleAnimation();

            doubleAnimationSizeY.Duration = duration;
            Storyboard.SetTarget(doubleAnimationSizeY, this);
            Storyboard.SetTargetProperty(doubleAnimationSizeY, new PropertyPath("(Height)"));

            doubleAnimationSizeY.To = stateHeight;


            doubleAnimationFontSize = new DoubleAnimation();

            doubleAnimationFontSize.Duration = duration;
            // The font animation targets the name text block, not the control itself.
            Storyboard.SetTarget(doubleAnimationFontSize, tblName);
            Storyboard.SetTargetProperty(doubleAnimationFontSize, new PropertyPath("(FontSize)"));

            doubleAnimationFontSize.To = fontSizeBase * WBObjectManager.wbDesigner.ViewZ / 100;


            // The weight comes from the meta heights instead of `Height`, because `Height` still
            // holds the size from before the animation. It is applied at once rather than
            // animated.
            fontMiddleMargin = fontMarginSum * ((double)wbStateMeta.StateHeight / (double)WBObjectManager.initialStateHeight) - fontUpperMargin - fontDownMargin;

            LayoutRoot.RowDefinitions[1].Height = new GridLength(fontMiddleMargin, GridUnitType.Star);



            doubleAnimationIconPanelSizeX = new DoubleAnimation();

            doubleAnimationIconPanelSizeX.Duration = duration;
            Storyboard.SetTarget(doubleAnimationIconPanelSizeX, wbDesignerStateIconPanel);
            Storyboard.SetTargetProperty(doubleAnimationIconPanelSizeX, new PropertyPath("(Width)"));

            doubleAnimationIconPanelSizeX.To = iconPanelBaseSizeWidth * viewZ / 100;


            doubleAnimationIconPanelSizeY = new DoubleAnimation();

            doubleAnimationIconPanelSizeY.Duration = duration;
            Storyboard.SetTarget(doubleAnimationIconPanelSizeY, wbDesignerStateIconPanel);
            Storyboard.SetTargetProperty(doubleAnimationIconPanelSizeY, new PropertyPath("(Height)"));

            doubleAnimationIconPanelSizeY.To = iconPanelBaseSizeHeight * viewZ / 100;
        }

        /// <summary>
        /// These are public so that other code can reach the animations that `Animate` built last;
        /// each call to `Animate` replaces them.
        /// </summary>
        public DoubleAnimation doubleAnimationPositionX;
        public DoubleAnimation doubleAnimationPositionY;

        public DoubleAnimation doubleAnimationSizeX;
        public DoubleAnimation doubleAnimationSizeY;

        public DoubleAnimation doubleAnimationFontSize;

        public DoubleAnimation doubleAnimationIconPanelSizeX;
        public DoubleAnimation doubleAnimationIconPanelSizeY;

        /// <summary>
        /// True after a first click that could begin a double click; it is cleared by a completed
        /// double click, by a click after a move, and by `MouseLeave` on Normal states.
        /// </summary>
        private bool _wasClicked;

        /// <summary>
        /// Set on button down and cleared on button up. `MouseLeave` reads it to keep the hover
        /// visual state while the button is held.
        /// </summary>
        public bool IsMouseCaptured;

        /// <summary>
        /// Time of the first click, taken from `DateTime.Now.Ticks`, to measure the gap before the
        /// second click.
        /// </summary>
        private TimeSpan start = TimeSpan.Zero;
        private TimeSpan end = TimeSpan.Zero;

        #endregion

        /// <summary>
        /// Builds an edit-state window bound to this state's meta and titled with the state name.
        /// It adds the window to the root page's window plane and shows it after setting opacity to
        /// 0. It then switches to the "State1" visual state, the same state that `MouseLeave` uses.
        /// </summary>
        public void OpenEditWindow()
        {
            WBWindow newWindow = new WBWindow(new WBWindowMetaDescription
                                              {
                                                  ContentType = WBWindowContentType.EditStateForm,
                                                  Title = wbStateMeta.StateName + " - " + WBInterfaceCultureVariables.WBICVStateEditForm.WindowName,
                                                  PositionX = 120,
                                                  PositionY = 200,
                                                  Width = -1,
                                                  Height = -1,
                                                  DisplayCancelButton = true,
                                                  DisplayCloseButton = true,
                                                  DisplayMinimizeButton = true,
                                                  DisplayOkButton = true,
                                                  DependencyObject = wbStateMeta
                                              }, true, null);

            ((Page)Application.Current.RootVisual).WindowsPlane.Children.Add(newWindow);

            newWindow.Opacity = 0;
            newWindow.ShowWindow();

            VisualStateManager.GoToState(this, "State1", true);
        }

        #region Обработчики событий

        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The current event args are published globally so other designer code can read them;
            // button up resets them to null.
            WBObjectManager.CurrentMouseButtonEventArgs = e;

            // Non-Normal states in Normal mode only move: they take no part in double-click
            // tracking and never open the edit window.
            if (wbStateMeta.Type != WBStateType.Normal && WBObjectManager.wbEditorMode == WBEditorMode.Normal)
            {
                WBObjectManager.MakeZIndexTop(this);
                e.Handled = _startStateMove(sender, e);
                return;
            }

            WBObjectManager.wbDesigner.StopAnimateStateMoveWithoutDoubleAnimation = true;

            IsMouseCaptured = true;

            if(WBObjectManager.wbEditorMode == WBEditorMode.Normal)
            {
                WBObjectManager.MakeZIndexTop(this);
                e.Handled = true;

                // First click: record the time, clear the global moved flag, and start a move, so
                // a drag right after it still works.
                if (_wasClicked == false)
                {
                    start = new TimeSpan(DateTime.Now.Ticks);
                    _wasClicked = true;
                    WBObjectManager.designerStateWasMoved = false;

                    _startStateMove(sender, e);
                }
                else if (_wasClicked == true && WBObjectManager.designerStateWasMoved == false)
                {
                    _wasClicked = false;
                    end = new TimeSpan(DateTime.Now.Ticks);

                    // Ticks are 100 ns, so 7 500 000 ticks is 0.75 s. A faster second click opens
                    // the editor unless the state is already being edited.
                    if (end.Ticks - start.Ticks <= 7500000)
                    {
                        if (wbStateMeta.IsEdited == false)
                            OpenEditWindow();
                    }
                    else
                    {
                        start = new TimeSpan(DateTime.Now.Ticks);
                        _wasClicked = true;
                        WBObjectManager.designerStateWasMoved = false;
                        
                        _startStateMove(sender, e);
                    }
                }
                else
                {
                    _wasClicked = false;

                    start = TimeSpan.Zero;
                    end = TimeSpan.Zero;

                    WBObjectManager.designerStateWasMoved = false;
                    _startStateMove(sender, e);
                }

            }
            
        }

        /// <summary>
        /// Starts a designer move from the pointer position in `cnvMain` and raises this control to
        /// the moving Z index. It always returns true, which callers use to mark the event handled.
        /// </summary>
        private bool _startStateMove(object sender, MouseButtonEventArgs e)
        {
                WBObjectManager.wbDesigner.StartStateMove(e.GetPosition(WBObjectManager.wbDesigner.cnvMain).X,
                                                          e.GetPosition(WBObjectManager.wbDesigner.cnvMain).Y,
                                                          this);

                SetValue(Canvas.ZIndexProperty, WBObjectManager.designerZIndexStateMove);

            return true;
        }

        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            WBObjectManager.CurrentMouseButtonEventArgs = null;
            IsMouseCaptured = false;

            // In action-moving mode, releasing the button hides this state's handlers.
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerMovingAction)
            {
                HideHandlers();
            }
        }

        private void UserControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (wbStateMeta.Type == WBStateType.Normal && WBObjectManager.wbEditorMode == WBEditorMode.Normal && wbStateMeta.IsEdited == false)
            {
                VisualStateManager.GoToState(this, "State", true);
            }
        }

        /// <summary>
        /// Only Normal states can be resized, matching the strip being collapsed in `_init`.
        /// </summary>
        private void Rectangle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if(wbStateMeta.Type != WBStateType.Normal)
            {
                return;
            }

            WBObjectManager.CurrentMouseButtonEventArgs = e;

            if(WBObjectManager.wbEditorMode == WBEditorMode.Normal)
            {
                WBObjectManager.MakeZIndexTop(this);
                // A resize tracks only the vertical pointer position, since `RenderResize` changes
                // only the height.
                WBObjectManager.wbDesigner.StartStateResize(e.GetPosition(WBObjectManager.wbDesigner.cnvMain).Y, this);

                SetValue(Canvas.ZIndexProperty, WBObjectManager.designerZIndexStateMove);

                e.Handled = true;
            }

            
        }

        private void Rectangle_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            WBObjectManager.CurrentMouseButtonEventArgs = null;
        }

        private void Rectangle_MouseMove(object sender, MouseEventArgs e)
        {
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The resize strip is inset 10 px per side at zoom 100, scaled with zoom (20 px at
            // zoom 200).
            rectResize.Margin = new Thickness(10 * WBObjectManager.wbDesigner.ViewZ/100d, 0, 10 * WBObjectManager.wbDesigner.ViewZ / 100d, 0);
        }

        #endregion

        private void UserControl_MouseEnter(object sender, MouseEventArgs e)
        {
            if (wbStateMeta.Type == WBStateType.Normal && WBObjectManager.wbEditorMode == WBEditorMode.Normal && wbStateMeta.IsEdited == false)
            {
                VisualStateManager.GoToState(this, "State", true);
            }

            // While an action is being added or moved, hovering a valid endpoint brings the state
            // to the top and shows its handlers. The checks below reject states that cannot be the
            // endpoint currently being chosen.
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerAddingAction || WBObjectManager.wbEditorMode == WBEditorMode.DesignerMovingAction)
            {
                WBObjectManager.MakeZIndexTop(this);
                if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerAddingAction)
                {
                    // When no first state is chosen yet, the pointer is choosing a source, which
                    // an End state cannot be. Once a source is chosen, a Start state cannot be the
                    // target.
                    if (wbStateMeta.Type == WBStateType.End && WBObjectManager.wbDesigner.NewActionDefinition.FirstState == null) return;
                    if (wbStateMeta.Type == WBStateType.Start && WBObjectManager.wbDesigner.NewActionDefinition.FirstState != null) return;
                }

                if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerMovingAction)
                {
                    // Moving an action's start rules out End states, and moving its end rules out
                    // Start states.
                    if (wbStateMeta.Type == WBStateType.End && WBObjectManager.wbDesigner._actionMoveType == WBActionMoveType.MoveStart) return;
                    if (wbStateMeta.Type == WBStateType.Start && WBObjectManager.wbDesigner._actionMoveType == WBActionMoveType.MoveEnd) return;
                }

                // Handlers are not shown on a Start state that already has an outbound action.
                if (wbStateMeta.Type == WBStateType.Start && WBObjectManager.wbActionMetaCollection.FindActionsForState(wbStateMeta.GUID, WBActionDirectionType.Outbound).Count > 0) return;

                ShowActionHandlers();
            }
        }

        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            if (wbStateMeta.Type == WBStateType.Normal)
            {
                // Leaving the control cancels a pending double click, so both clicks must land
                // inside it.
                _wasClicked = false;

                if (!IsMouseCaptured)
                    VisualStateManager.GoToState(this, "State1", true);
                
            }

            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerAddingAction || WBObjectManager.wbEditorMode == WBEditorMode.DesignerMovingAction)
            {
                // Handlers shown on enter are hidden again for both action modes.
                HideHandlers();
            }
        }

        private void rectResize_MouseEnter(object sender, MouseEventArgs e)
        {
            // The resize cursor is shown only in Normal mode, the only mode in which a resize can
            // start.
            if (WBObjectManager.wbEditorMode == WBEditorMode.Normal) Cursor = Cursors.SizeNS;
        }

        private void rectResize_MouseLeave(object sender, MouseEventArgs e)
        {
            if (WBObjectManager.wbEditorMode == WBEditorMode.Normal) Cursor = Cursors.Arrow;
        }
    }
}
