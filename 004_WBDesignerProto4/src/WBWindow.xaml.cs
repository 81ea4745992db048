/*
 * Hosts one editor form inside a floating window that sits on a canvas. Its shape is drawn with
 * path geometry. The constructor picks the form from the meta description's content type, then
 * sizes the window. It also registers the window with WBWindowsManager, places it and blocks any
 * parent window until this one closes. Dragging the title bar moves the window through
 * Canvas.Left/Top, and the shared WBObjectManager.wbEditorMode flag keeps drags from overlapping.
 * The bottom and right handles resize the window by shifting path points away from a snapshot
 * taken by GetBasePoints, which must run before TransformPathGeometry. OK saves the form and
 * raises ClickedButton; OK, Cancel and the close button all fade the window out, and Close then
 * deregisters it and unblocks the parent.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using WBDesignerProto4;


namespace WBDesignerProto4
{
    public partial class WBWindow
    {
        /// <summary>
        /// Reference size for the path geometry. TransformPathGeometry measures its shift from
        /// these values. A resize drag overwrites them with the current WindowLayout size, so the
        /// shift is measured from the shape as it was when the drag began.
        /// </summary>
        private double originalHeight = 126.024;
        private double originalWidth = 377;

        /// <summary>
        /// Equality between windows compares this value (see operator ==), so two references count
        /// as the same window only when their GUIDs match.
        /// </summary>
        public Guid GUID { get { return _guid; } }
        private Guid _guid;

        /// <summary>
        /// Drag state for the title bar. The positions hold the last pointer location seen and are
        /// reset to -1 on mouse up.
        /// </summary>
        private bool isMouseCaptured;
        private double mouseVerticalPosition;
        private double mouseHorizontalPosition;

        #region Storage structure

        /// <summary>
        /// Set when the meta width or height is -1 or lower. The content then sizes the window, and
        /// ResizeContentControl does its work only while this is true.
        /// </summary>
        private bool _autoResize;
        /// <summary>
        /// Lower limits for a resize drag; null means there is no limit on that axis.
        /// </summary>
        private double? minimalWidth = null;
        private double? minimalHeight = null;

        /// <summary>
        /// Snapshot of the path points, filled by GetBasePoints in a fixed order: 0-4 title bar,
        /// 5-13 window body, 14-17 button positions. TransformPathGeometry reads only indexes 0-13.
        /// </summary>
        private List<Point> PathGeometryBasePoints = new List<Point>();

        #endregion

        private WBWindowMetaDescription _windowMeta;
        private UserControl _windowContent;

        private WBWindow _parentWindow;
        private WBWindow _childWindow;

        public WBWindow ParentWindow { get { return _parentWindow; } }
        /// <summary>
        /// Set by a child window's constructor and cleared by that child's Close, so a blocked
        /// parent knows which window is blocking it.
        /// </summary>
        public WBWindow ChildWindow { get { return _childWindow; } set { _childWindow = value; } }

        private WBWindowMode _windowMode;

        public WBWindowMode Mode { get { return _windowMode; } }

        public UserControl WindowContent { get { return _windowContent; } set { _windowContent = value; } }

        public event EventHandler<WBWindowButtonClickedEventArgs> ClickedButton;

        /// <summary>
        /// Gate for Close. EditActivityForm and LookupForm save results can set it false to keep
        /// the window open after OK. It stays false until a later save returns true, or until
        /// Cancel or the close button sets it back to true.
        /// </summary>
        private bool _closeWindow = true;

        /// <summary>
        /// Builds the window for one meta description. When parentWindow is not null, the parent is
        /// put into Blocked mode and linked to this window before the content is created, so the
        /// parent's handlers ignore input until this window closes.
        /// </summary>
        public WBWindow(WBWindowMetaDescription windowMeta, bool allowCascadingWindows, WBWindow parentWindow)
        {
            InitializeComponent();

            _guid = Guid.NewGuid();

            _parentWindow = parentWindow;

            _windowMode = WBWindowMode.Normal;

            if (_parentWindow != null)
            {
                _parentWindow.SetWindowMode(WBWindowMode.Blocked);
                _parentWindow.ChildWindow = this;
            }

            _windowMeta = windowMeta;

            // Placeholder content. Content types without a case below keep this empty control, and
            // the sizing code then works from its Width and Height.
            _windowContent = new UserControl();

            // Most forms get this window as a second argument so they can reach their host. The
            // meta's DependencyObject is cast with "as", so a mismatched type reaches the form as
            // null.
            switch (_windowMeta.ContentType)
            {
                case WBWindowContentType.EditStateForm:
                    _windowContent = new WBStateEditForm(_windowMeta.DependencyObject as WBStateMeta, this);
                    break;
                case WBWindowContentType.EditActionForm:
                    _windowContent = new WBActionEditForm(_windowMeta.DependencyObject as WBActionMeta, this);
                    break;
                case WBWindowContentType.EditWorkflowParameterForm:
                    _windowContent = new WBWorkflowParameterForm(_windowMeta.DependencyObject as WBWorkflowParameterMeta, this);
                    break;
                case WBWindowContentType.PermissionsForm:
                    _windowContent = new WBPermissionsForm(_windowMeta.DependencyObject as WBPermissionMetaCollection);
                    break;
                case WBWindowContentType.FieldPermissionsForm:
                    _windowContent = new WBFieldPermissionsForm(_windowMeta.DependencyObject as WBFieldPermissionMetaCollection, this);
                    break;
                case WBWindowContentType.ActivityDiagramEditor:
                    _windowContent = new WBActivityDiagramDesignerWindow(_windowMeta.DependencyObject as WBActionMeta, this);
                    break;
                case WBWindowContentType.WorkflowParametersList:
                    _windowContent = new WBWorkflowParameterListWindow(this);
                    break;
                case WBWindowContentType.ActionWorkflowParametersForm:
                    _windowContent = new WBActionWorkflowParametersForm(_windowMeta.DependencyObject as WBWorkflowParameterMetaCollection, this);
                    break;
                case WBWindowContentType.EditActivityForm:
                    _windowContent = new WBActivityEditForm(_windowMeta.DependencyObject as WBActivityMeta, this);
                    break;
                case WBWindowContentType.ValidationReport:
                    _windowContent = new WBValidationReportWindow();
                    break;
                case WBWindowContentType.WorkflowPropertiesForm:
                    _windowContent = new WBWorkflowPropertiesForm();
                    break;
                case WBWindowContentType.LookupForm:
                    _windowContent = new WBLookupForm(_windowMeta.DependencyObject as WBLookupMeta, this);
                    break;
                case WBWindowContentType.FilterForm:
                    _windowContent = new WBFilterForm(_windowMeta.DependencyObject as WBLookupMeta, this);
                    break;
                case WBWindowContentType.LookupTextArea:
                    _windowContent = new WBLookupTextArea(_windowMeta.DependencyObject as WBLookupReadOnlyTextBox, this);
                    break;
                default:
                    break;
            }

            // The drag handle spans the content width less 55, for example content 400 wide gives
            // a 345-wide handle, leaving room for the buttons at the right of the title bar.
            WindowHandle.Width = _windowContent.Width - 55;
            WindowHandle.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            // A high Z index keeps the window above canvas siblings that have a lower Z index.
            SetValue(Canvas.ZIndexProperty, 10000);

            if (_windowMeta.Width > -1)
            {
                Width = _windowMeta.Width;
            }
            else
            {
                _autoResize = true;

                Width = WBHelper.ComputeWindowWidth((int)_windowContent.Width);
            }

            // An explicit height below or at 550 is raised to 550; for example 400 becomes 550 and
            // 700 stays 700.
            if (_windowMeta.Height > -1)
            {
                if (_windowMeta.Height > 550)
                {
                    Height = _windowMeta.Height;
                }
                else
                {
                    Height = 550;
                }
            }
            else
            {
                // With no explicit height, the height comes from the content but is capped at 550;
                // for example a computed 800 becomes 550.
                _autoResize = true;

                Height = WBHelper.ComputeWindowHeight((int)_windowContent.Height);

                if (Height > 550)
                {
					Height = 550;
				}
				 
            }

            // Uncapped height computed from the content. It is passed to ResizeContentControl as
            // the path height, so the drawn shape follows the content even when Height was capped
            // above.
            int computedInternalHeight = (int)WBHelper.ComputeWindowHeight((int)_windowContent.Height);

            this.ContentArea.Children.Add(_windowContent);

            // The content area takes the content's own declared size, not the computed window
            // size.
            this.ContentArea.Width = _windowContent.Width;
            this.ContentArea.Height = _windowContent.Height;

			if(_windowMeta.MinimalHeight != null)
			{
				minimalHeight = _windowMeta.MinimalHeight;
			}

			if(_windowMeta.MinimalWidth != null)
			{
				minimalWidth = _windowMeta.MinimalWidth;
			}

            Title.Text = _windowMeta.Title;

            // The buttons use their text-only caption. The icon caption and separator are hidden
            // so only the localized label shows.
            ButtonOk.CaptionWithoutIcon.Text = WBInterfaceCultureVariables.OkButtonLabel;
            ButtonCancel.CaptionWithoutIcon.Text = WBInterfaceCultureVariables.CancelButtonLabel;

            ButtonOk.CaptionWithoutIcon.Visibility = Visibility.Visible;
            ButtonCancel.CaptionWithoutIcon.Visibility = Visibility.Visible;

            ButtonOk.Caption.Visibility = Visibility.Collapsed;
            ButtonCancel.Caption.Visibility = Visibility.Collapsed;

            ButtonOk.Separator.Visibility = Visibility.Collapsed;
            ButtonCancel.Separator.Visibility = Visibility.Collapsed;

            ButtonOk.Visibility = (_windowMeta.DisplayOkButton) ? Visibility.Visible : Visibility.Collapsed;
            ButtonCancel.Visibility = (_windowMeta.DisplayCancelButton) ? Visibility.Visible : Visibility.Collapsed;

            // The corner resize handle is always hidden. Only the bottom and right handles can
            // show, and only when the meta asks for a resize handle.
            ResizeHandle.Visibility = Visibility.Collapsed;
            ResizeHandleArea.Visibility = Visibility.Collapsed;
            ResizeHandleBottom.Visibility = _windowMeta.DisplayResizeHandle ? Visibility.Visible : Visibility.Collapsed;
            ResizeHandleRight.Visibility = _windowMeta.DisplayResizeHandle ? Visibility.Visible : Visibility.Collapsed;

            // OK and Cancel act on mouse button press, not on release.
            ButtonOk.MouseLeftButtonDown += ButtonOK_Click;
            ButtonCancel.MouseLeftButtonDown += ButtonCancel_Click;

            WindowHandle.MouseLeftButtonDown += Handle_MouseDown;
            WindowHandle.MouseLeftButtonUp += Handle_MouseUp;
            WindowHandle.MouseMove += Handle_MouseMove;

            // Marks the edited object as being edited. If DependencyObject is null or is not a
            // WBMetaBaseObject, the cast or assignment throws and the exception is swallowed, so
            // such windows still open.
            try
            {
                ((WBMetaBaseObject)_windowMeta.DependencyObject).IsEdited = true;
            }
            catch { }

            WBWindowsManager.RegisterWindow(this);

            // With cascading allowed, the manager's offsets are added to the meta position so
            // stacked windows do not sit exactly on top of each other.
            if (!allowCascadingWindows)
            {
                SetValue(Canvas.LeftProperty, _windowMeta.PositionX);
                SetValue(Canvas.TopProperty, _windowMeta.PositionY);

            }
            else
            {
                SetValue(Canvas.LeftProperty, _windowMeta.PositionX + WBWindowsManager.GetOffsetX());
                SetValue(Canvas.TopProperty, _windowMeta.PositionY + WBWindowsManager.GetOffsetY());
            }

            // Reshapes the path geometry to the content-derived size. This happens after
            // registration and placement, because ResizeContentControl reads the XAML path shape
            // as its base.
            if (_autoResize)
            {
                ResizeContentControl((int)WBHelper.ComputeWindowWidth((int)_windowContent.Width), computedInternalHeight);
            }

            WBWindowsManager.SetFocusOnWindow(this);
        }

        /// <summary>
        /// Fades the window in by animating Opacity from 0 to 1 over 0.15 seconds. It does not
        /// change Visibility or position.
        /// </summary>
        public void ShowWindow()
        {
            DoubleAnimation anim = new DoubleAnimation();
            TimeSpan time = TimeSpan.FromSeconds(0.15);

            anim.Duration = time;

            Storyboard.SetTarget(anim, this);
            
            Storyboard.SetTargetProperty(anim, new PropertyPath("(Opacity)"));

            anim.From = 0;
            anim.To = 1;

            Storyboard story = new Storyboard();
            story.Duration = time;
            story.Children.Add(anim);
            story.Begin();
        }

        /// <summary>
        /// Blocked disables the hosted content. The OK, cancel, close and drag handlers also check
        /// Mode and do nothing unless it is Normal.
        /// </summary>
        public void SetWindowMode(WBWindowMode mode)
        {
            _windowMode = mode;

            switch (mode)
            {
                case WBWindowMode.Normal:
                    _windowContent.IsEnabled = true;
                    break;
                case WBWindowMode.Blocked:
                    _windowContent.IsEnabled = false;
                    break;
            }
        }

        /// <summary>
        /// Does nothing while _closeWindow is false. Otherwise it deregisters the window, clears
        /// IsEdited (swallowing a failed cast as the constructor does), unblocks and unlinks the
        /// parent, and collapses the window. The window is hidden, not removed from the canvas.
        /// </summary>
        public void Close()
        {
            if (_closeWindow)
            {
                WBWindowsManager.DeregisterWindow(this);

                try
                {
                    ((WBMetaBaseObject)_windowMeta.DependencyObject).IsEdited = false;
                }
                catch { }

                if (_parentWindow != null)
                {
                    _parentWindow.SetWindowMode(WBWindowMode.Normal);
                    _parentWindow.ChildWindow = null;
                }

                Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Refits an auto-sized window to its content. Window, layout and grid sizes are recomputed
        /// from the content, while the width and height arguments drive only the path transform.
        /// GetBasePoints runs first, so the transform shifts the current shape rather than stale
        /// points.
        /// </summary>
        public void ResizeContentControl(int width, int height)
        {
            if (_autoResize)
            {
                Width = WBHelper.ComputeWindowWidth((int)_windowContent.Width);
                Height = WBHelper.ComputeWindowHeight((int)_windowContent.Height);

                WindowLayout.Width = Width;
                WindowLayout.Height = Height;

                LayoutGrid.Height = Height;
                LayoutGrid.Width = Width;

                // In the auto-resized layout the handle spans the content width less 18, the same
                // margin the resize drag uses.
                this.WindowHandle.Width = _windowContent.Width - 18;

                GetBasePoints();
                TransformPathGeometry(width, height, true, true);
            }
        }

        /// <summary>
        /// Pointer movement added up since the current resize drag began. They are zeroed on resize
        /// mouse down and mouse up.
        /// </summary>
        private double windowDeltaV;
        private double windowDeltaH;

        /// <summary>
        /// Copies the current path points and button positions into PathGeometryBasePoints,
        /// replacing what was there. Later transforms add shifts to these copies, so repeated moves
        /// during one drag do not build on each other.
        /// </summary>
        private void GetBasePoints()
        {
            PathGeometryBasePoints.Clear();

            PathFigureCollection TitleBarFigureCollection = new PathFigureCollection();
            PathFigureCollection WindowBodyFigureCollection = new PathFigureCollection();

            TitleBarFigureCollection = (TitleBar.Data as PathGeometry).Figures;
            WindowBodyFigureCollection = (WindowBody.Data as PathGeometry).Figures;

            // The casts require the title bar figure to be line, bezier, line and the body figure
            // to be line, bezier, line, bezier, line. Any other segment order throws
            // InvalidCastException.
            LineSegment TitleBarLineSegment = (LineSegment)TitleBarFigureCollection[0].Segments[0];
            BezierSegment TitleBarBezierSegment = (BezierSegment)TitleBarFigureCollection[0].Segments[1];
            LineSegment TitleBarLineSegment2 = (LineSegment)TitleBarFigureCollection[0].Segments[2];

            LineSegment WindowBodyLineSegment = (LineSegment)WindowBodyFigureCollection[0].Segments[0];
            BezierSegment WindowBodyBezierSegment = (BezierSegment)WindowBodyFigureCollection[0].Segments[1];
            LineSegment WindowBodyLineSegment2 = (LineSegment)WindowBodyFigureCollection[0].Segments[2];
            BezierSegment WindowBodyBezierSegment2 = (BezierSegment)WindowBodyFigureCollection[0].Segments[3];
            LineSegment WindowBodyLineSegment3 = (LineSegment)WindowBodyFigureCollection[0].Segments[4];

            Point WindowBody1 = new Point(WindowBodyLineSegment.Point.X, WindowBodyLineSegment.Point.Y);
            Point WindowBody2 = new Point(WindowBodyLineSegment2.Point.X, WindowBodyLineSegment2.Point.Y);
            Point WindowBody3 = new Point(WindowBodyLineSegment3.Point.X, WindowBodyLineSegment3.Point.Y);

            Point WindowBody4 = new Point(WindowBodyBezierSegment.Point1.X, WindowBodyBezierSegment.Point1.Y);
            Point WindowBody5 = new Point(WindowBodyBezierSegment.Point2.X, WindowBodyBezierSegment.Point2.Y);
            Point WindowBody6 = new Point(WindowBodyBezierSegment.Point3.X, WindowBodyBezierSegment.Point3.Y);

            Point WindowBody7 = new Point(WindowBodyBezierSegment2.Point1.X, WindowBodyBezierSegment2.Point1.Y);
            Point WindowBody8 = new Point(WindowBodyBezierSegment2.Point2.X, WindowBodyBezierSegment2.Point2.Y);
            Point WindowBody9 = new Point(WindowBodyBezierSegment2.Point3.X, WindowBodyBezierSegment2.Point3.Y);

            //title bar
            Point TitleBar1 = new Point(TitleBarLineSegment.Point.X, TitleBarLineSegment.Point.Y);
            Point TitleBar2 = new Point(TitleBarLineSegment2.Point.X, TitleBarLineSegment2.Point.Y);

            Point TitleBar3 = new Point(TitleBarBezierSegment.Point1.X, TitleBarBezierSegment.Point1.Y);
            Point TitleBar4 = new Point(TitleBarBezierSegment.Point2.X, TitleBarBezierSegment.Point2.Y);
            Point TitleBar5 = new Point(TitleBarBezierSegment.Point3.X, TitleBarBezierSegment.Point3.Y);

            //buttons
            Point OkButtonPosition = new Point((double)ButtonOk.GetValue(Canvas.LeftProperty), (double)ButtonOk.GetValue(Canvas.TopProperty));
            Point CancelButtonPosition = new Point((double)ButtonCancel.GetValue(Canvas.LeftProperty), (double)ButtonCancel.GetValue(Canvas.TopProperty));

            Point CloseButtonControlPosition = new Point((double)CloseButtonControl.GetValue(Canvas.LeftProperty), (double)CloseButtonControl.GetValue(Canvas.TopProperty));
            Point CloseButtonAreaPosition = new Point((double)CloseButtonArea.GetValue(Canvas.LeftProperty), (double)CloseButtonArea.GetValue(Canvas.TopProperty));

            // The order of these Add calls fixes the indexes TransformPathGeometry reads; changing
            // it shifts every point it moves.
            PathGeometryBasePoints.Add(TitleBar1);
            PathGeometryBasePoints.Add(TitleBar2);
            PathGeometryBasePoints.Add(TitleBar3);
            PathGeometryBasePoints.Add(TitleBar4);
            PathGeometryBasePoints.Add(TitleBar5);

            PathGeometryBasePoints.Add(WindowBody1);
            PathGeometryBasePoints.Add(WindowBody2);
            PathGeometryBasePoints.Add(WindowBody3);
            PathGeometryBasePoints.Add(WindowBody4);
            PathGeometryBasePoints.Add(WindowBody5);
            PathGeometryBasePoints.Add(WindowBody6);
            PathGeometryBasePoints.Add(WindowBody7);
            PathGeometryBasePoints.Add(WindowBody8);
            PathGeometryBasePoints.Add(WindowBody9);
            PathGeometryBasePoints.Add(OkButtonPosition);
            PathGeometryBasePoints.Add(CancelButtonPosition);

            PathGeometryBasePoints.Add(CloseButtonControlPosition);
            PathGeometryBasePoints.Add(CloseButtonAreaPosition);
        }

        /// <summary>
        /// Stretches the window's path shape to the given size by adding a horizontal or vertical
        /// shift to each base point. tH and tV turn off the shift and the matching element sizing
        /// on an axis that must not change.
        /// </summary>
        private void TransformPathGeometry(double width, double height, bool tH, bool tV)
        {
            PathFigureCollection TitleBarFigureCollection = new PathFigureCollection();
            PathFigureCollection WindowBodyFigureCollection = new PathFigureCollection();

            TitleBarFigureCollection = (TitleBar.Data as PathGeometry).Figures;
            WindowBodyFigureCollection = (WindowBody.Data as PathGeometry).Figures;

            if (tH)
            {
                TitleBar.Width = width;
                WindowBody.Width = width;
            }

            if (tV)
            {
                // Body height is the full height less the title bar, plus 4 so the two shapes
                // overlap. For example, height 600 with a 30-high title bar gives 574.
                WindowBody.Height = height - TitleBar.Height + 4;
            }

            double translateVerticalDelta = 0;
            double translateHorizontalDelta = 0;

            if (tH)
            {
                // Horizontal shift from the reference width. For example, width 500 against the
                // initial 377 gives 123.
                translateHorizontalDelta = width - originalWidth;
            }

            if (tV)
            {
                // Vertical shift uses the same title bar allowance as the body height. For
                // example, height 400 with a 30-high title bar and reference 126.024 gives 400 -
                // 126.024 - 30 + 4 = 247.976.
                translateVerticalDelta = height - originalHeight - TitleBar.Height + 4;
            }

            LineSegment TitleBarLineSegment = (LineSegment)TitleBarFigureCollection[0].Segments[0];
            BezierSegment TitleBarBezierSegment = (BezierSegment)TitleBarFigureCollection[0].Segments[1];
            LineSegment TitleBarLineSegment2 = (LineSegment)TitleBarFigureCollection[0].Segments[2];


            LineSegment WindowBodyLineSegment = (LineSegment)WindowBodyFigureCollection[0].Segments[0];
            BezierSegment WindowBodyBezierSegment = (BezierSegment)WindowBodyFigureCollection[0].Segments[1];
            LineSegment WindowBodyLineSegment2 = (LineSegment)WindowBodyFigureCollection[0].Segments[2];
            BezierSegment WindowBodyBezierSegment2 = (BezierSegment)WindowBodyFigureCollection[0].Segments[3];
            LineSegment WindowBodyLineSegment3 = (LineSegment)WindowBodyFigureCollection[0].Segments[4];

            Point TitleBar1 = PathGeometryBasePoints[0];
            Point TitleBar2 = PathGeometryBasePoints[1];
            Point TitleBar3 = PathGeometryBasePoints[2];
            Point TitleBar4 = PathGeometryBasePoints[3];
            Point TitleBar5 = PathGeometryBasePoints[4];

            Point WindowBody1 = PathGeometryBasePoints[5];
            Point WindowBody2 = PathGeometryBasePoints[6];
            Point WindowBody3 = PathGeometryBasePoints[7];
            Point WindowBody4 = PathGeometryBasePoints[8];
            Point WindowBody5 = PathGeometryBasePoints[9];
            Point WindowBody6 = PathGeometryBasePoints[10];
            Point WindowBody7 = PathGeometryBasePoints[11];
            Point WindowBody8 = PathGeometryBasePoints[12];
            Point WindowBody9 = PathGeometryBasePoints[13];

            Point TransformWindowBody1, TransformWindowBody2,
                TransformWindowBody3, TransformWindowBody4, TransformWindowBody5,
                TransformWindowBody6, TransformWindowBody7, TransformWindowBody8,
                TransformWindowBody9,
                TransformBar1, TransformBar2, TransformBar3, TransformBar4, TransformBar5;

            // Title bar points move only sideways, so the bar grows to the right and keeps its
            // height.
            TransformBar1 = new Point(TitleBar1.X + translateHorizontalDelta, TitleBar1.Y);
            TransformBar2 = new Point(TitleBar2.X + translateHorizontalDelta, TitleBar2.Y);
            TransformBar3 = new Point(TitleBar3.X + translateHorizontalDelta, TitleBar3.Y);
            TransformBar4 = new Point(TitleBar4.X + translateHorizontalDelta, TitleBar4.Y);
            TransformBar5 = new Point(TitleBar5.X + translateHorizontalDelta, TitleBar5.Y);

            // Body points fall into three groups. Points 1, 4, 5 and 6 move only down, point 3
            // moves only right, and points 2, 7, 8 and 9 move both ways. This stretches the bottom
            // edge down and the right edge out while the top-left stays fixed.
            TransformWindowBody1 = new Point(WindowBody1.X, WindowBody1.Y + translateVerticalDelta);
            TransformWindowBody2 = new Point(WindowBody2.X + translateHorizontalDelta, WindowBody2.Y + translateVerticalDelta);
            TransformWindowBody3 = new Point(WindowBody3.X + translateHorizontalDelta, WindowBody3.Y);
            TransformWindowBody4 = new Point(WindowBody4.X, WindowBody4.Y + translateVerticalDelta);
            TransformWindowBody5 = new Point(WindowBody5.X, WindowBody5.Y + translateVerticalDelta);
            TransformWindowBody6 = new Point(WindowBody6.X, WindowBody6.Y + translateVerticalDelta);
            TransformWindowBody7 = new Point(WindowBody7.X + translateHorizontalDelta, WindowBody7.Y + translateVerticalDelta);
            TransformWindowBody8 = new Point(WindowBody8.X + translateHorizontalDelta, WindowBody8.Y + translateVerticalDelta);
            TransformWindowBody9 = new Point(WindowBody9.X + translateHorizontalDelta, WindowBody9.Y + translateVerticalDelta);


            TitleBarLineSegment.Point = TransformBar1;
            TitleBarLineSegment2.Point = TransformBar2;

            TitleBarBezierSegment.Point1 = TransformBar3;
            TitleBarBezierSegment.Point2 = TransformBar4;
            TitleBarBezierSegment.Point3 = TransformBar5;

            WindowBodyLineSegment.Point = TransformWindowBody1;
            WindowBodyLineSegment2.Point = TransformWindowBody2;
            WindowBodyLineSegment3.Point = TransformWindowBody3;

            WindowBodyBezierSegment.Point1 = TransformWindowBody4;
            WindowBodyBezierSegment.Point2 = TransformWindowBody5;
            WindowBodyBezierSegment.Point3 = TransformWindowBody6;

            WindowBodyBezierSegment2.Point1 = TransformWindowBody7;
            WindowBodyBezierSegment2.Point2 = TransformWindowBody8;
            WindowBodyBezierSegment2.Point3 = TransformWindowBody9;


            // The separator lines end where the title bar's second line point ends, so they track
            // the new width.
            this.HorizontalSeparatorLine_Dark.X2 = TransformBar2.X;
            this.HorizontalSeparatorLine_Light.X2 = TransformBar2.X;
        }





        /// <summary>
        /// Two references are equal when they are the same object or both null; otherwise both must
        /// be non-null and share a GUID. The casts to object avoid recursing into this operator.
        /// </summary>
        public static bool operator ==(WBWindow a, WBWindow b)
        {
            if (Object.ReferenceEquals(a, b)) return true;
            if (((object)a == null) || ((object)b == null)) return false;
            return a.GUID == b.GUID;
        }

        public static bool operator !=(WBWindow a, WBWindow b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Notifies subscribers, if there are any, with the button type that was pressed.
        /// </summary>
        private void RaiseButtonEvent(WBWindowButtonType buttonType)
        {
            if (ClickedButton != null)
            {
                ClickedButton(this, new WBWindowButtonClickedEventArgs(buttonType));
            }
        }

        /// <summary>
        /// In Normal mode, tells the hosted form to save for its content type, raises the Ok event,
        /// then fades out. Fading (and so Close) is skipped when an EditActivityForm or LookupForm
        /// save returned false.
        /// </summary>
        private void ButtonOK_Click(object sender, MouseButtonEventArgs e)
        {
            if (Mode == WBWindowMode.Normal)
            {
                switch (_windowMeta.ContentType)
                {
                    case WBWindowContentType.EditStateForm:
                        ((WBStateEditForm)_windowContent).Save();
                        break;
                    case WBWindowContentType.EditActionForm:
                        ((WBActionEditForm)_windowContent).Save();
                        break;
                    case WBWindowContentType.EditWorkflowParameterForm:
                        ((WBWorkflowParameterForm)_windowContent).Save();
                        break;
                    case WBWindowContentType.PermissionsForm:
                        ((WBPermissionsForm)_windowContent).Save();
                        break;
                    case WBWindowContentType.FieldPermissionsForm:
                        ((WBFieldPermissionsForm)_windowContent).Save();
                        break;
                    case WBWindowContentType.ActivityDiagramEditor:
                        ((WBActivityDiagramDesignerWindow)_windowContent).Save();
                        break;
                    case WBWindowContentType.WorkflowParametersList:
                        ((WBWorkflowParameterListWindow)_windowContent).Save();
                        break;
                    case WBWindowContentType.ActionWorkflowParametersForm:
                        ((WBActionWorkflowParametersForm)_windowContent).Save();
                        break;
                    case WBWindowContentType.EditActivityForm:
                        _closeWindow = ((WBActivityEditForm)_windowContent).Save();
                        break;
                    case WBWindowContentType.WorkflowPropertiesForm:
                        ((WBWorkflowPropertiesForm)_windowContent).Save();
                        break;
                    case WBWindowContentType.LookupForm:
                        _closeWindow = ((WBLookupForm)_windowContent).Save();
                        break;
					case WBWindowContentType.ActivityEntitySelectorForm:
						((WBActivityEntitySelectorForm)_windowContent).Save();
						break;
                    case WBWindowContentType.FilterForm:
                        ((WBFilterForm)_windowContent).Save();
                        break;
                    case WBWindowContentType.LookupTextArea:
                        ((WBLookupTextArea)_windowContent).Save();
                        break;
                    default:
                        break;
                }

                // The Ok event is raised even when the save kept the window open, so subscribers
                // see every OK press.
                RaiseButtonEvent(WBWindowButtonType.Ok);

                if (_closeWindow) Fade();
            }
        }

        /// <summary>
        /// Forces _closeWindow back to true and, in Normal mode, raises Cancel, starts the fade-out
        /// and closes right away. When the fade ends, its Completed handler calls Close again.
        /// </summary>
        public void CloseByCancel()
        {
            _closeWindow = true;

            if (Mode == WBWindowMode.Normal)
            {
                RaiseButtonEvent(WBWindowButtonType.Cancel);
				Fade();
				Close();
            }
        }

        /// <summary>
        /// Only LookupTextArea content gets a Cancel call before closing. CloseByCancel runs in
        /// every mode but acts only in Normal mode.
        /// </summary>
        private void ButtonCancel_Click(object sender, MouseButtonEventArgs e)
        {
            if (Mode == WBWindowMode.Normal)
            {
                switch (_windowMeta.ContentType)
                {
                    case WBWindowContentType.LookupTextArea:
                        ((WBLookupTextArea)_windowContent).Cancel();
                        break;
                    default:
                        break;
                }
            }

            CloseByCancel();
        }

        /// <summary>
        /// Walks up three parents from the title bar canvas, through a Grid and a Canvas, to the
        /// UserControl that is moved. If this nesting is not there, "as" yields null and the next
        /// member access throws.
        /// </summary>
        private UserControl GetParentControl(object item)
        {
            Canvas handle = item as Canvas;

            Grid layout = handle.Parent as Grid;
            Canvas windLayout = layout.Parent as Canvas;
            UserControl window = windLayout.Parent as UserControl;

            return window;
        }

        /// <summary>
        /// Starts a drag only when no other editor action is running. Switching the shared editor
        /// mode to MoveWindow stops other windows and the designer from starting their own drag,
        /// and capturing the mouse keeps move events coming when the pointer leaves the handle.
        /// </summary>
        private void Handle_MouseDown(object sender, MouseEventArgs args)
        {
            if (Mode == WBWindowMode.Normal && WBObjectManager.wbEditorMode == WBEditorMode.Normal)
            {
                WBObjectManager.wbEditorMode = WBEditorMode.MoveWindow;

                Canvas handle = sender as Canvas;

                mouseVerticalPosition = args.GetPosition(null).Y;
                mouseHorizontalPosition = args.GetPosition(null).X;

                isMouseCaptured = true;
                handle.CaptureMouse();
            }
        }

        /// <summary>
        /// Moves the window by the pointer's change since the last event, then stores the new
        /// pointer position. For example, X from 100 to 110 adds 10 to Canvas.Left, and the next
        /// event measures from 110.
        /// </summary>
        private void Handle_MouseMove(object sender, MouseEventArgs args)
        {
            if (Mode == WBWindowMode.Normal && WBObjectManager.wbEditorMode == WBEditorMode.MoveWindow)
            {
                Canvas handle = sender as Canvas;

                if (isMouseCaptured)
                {
                    double verticalDelta = args.GetPosition(null).Y - mouseVerticalPosition;
                    double horizontalDelta = args.GetPosition(null).X - mouseHorizontalPosition;

                    double yPos = verticalDelta + (double)GetParentControl(handle).GetValue(Canvas.TopProperty);
                    double xPos = horizontalDelta + (double)GetParentControl(handle).GetValue(Canvas.LeftProperty);

                    GetParentControl(handle).SetValue(Canvas.TopProperty, yPos);
                    GetParentControl(handle).SetValue(Canvas.LeftProperty, xPos);

                    mouseVerticalPosition = args.GetPosition(null).Y;
                    mouseHorizontalPosition = args.GetPosition(null).X;
                }
            }
        }

        /// <summary>
        /// Ends the drag, releases capture and returns the shared editor mode to Normal so other
        /// interactions can start again.
        /// </summary>
        private void Handle_MouseUp(object sender, MouseEventArgs args)
        {
            if (Mode == WBWindowMode.Normal && WBObjectManager.wbEditorMode == WBEditorMode.MoveWindow)
            {
                Canvas handle = sender as Canvas;

                isMouseCaptured = false;
                handle.ReleaseMouseCapture();

                mouseVerticalPosition = -1;
                mouseHorizontalPosition = -1;

                WBObjectManager.wbEditorMode = WBEditorMode.Normal;
            }
        }

        /// <summary>
        /// Clicking anywhere on the window asks the manager to bring it to the front.
        /// </summary>
        private void Window_Click(object sender, MouseButtonEventArgs e)
        {
            WBWindowsManager.SetFocusOnWindow(this);
        }

        /// <summary>
        /// Like Cancel, but it does not call Close directly. Closing happens when the fade's
        /// Completed handler runs.
        /// </summary>
        private void CloseButton_Click(object sender, MouseButtonEventArgs e)
        {
            _closeWindow = true;

            if (Mode == WBWindowMode.Normal)
            {
                RaiseButtonEvent(WBWindowButtonType.Cancel);
				Fade();
			}
        }

        /// <summary>
        /// Fades Opacity from 1 to 0 over 0.15 seconds. On completion, storyboard_Completed calls
        /// Close, which still respects _closeWindow.
        /// </summary>
        private void Fade()
        {
            DoubleAnimation anim = new DoubleAnimation();
            TimeSpan time = TimeSpan.FromSeconds(0.15);

            anim.Duration = time;

            Storyboard.SetTarget(anim, this);
            Storyboard.SetTargetProperty(anim, new PropertyPath("(Opacity)"));

            anim.From = 1;
            anim.To = 0;

            Storyboard story = new Storyboard();
            story.Duration = time;
            story.Children.Add(anim);
            story.Begin();

            story.Completed += storyboard_Completed;
        }

        

        private void storyboard_Completed(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// When a mouse event is pending in WBObjectManager, hands it to the designer and marks it
        /// handled according to the designer's answer.
        /// </summary>
        private void Mouse_Enter(object sender, MouseEventArgs e)
        {
            if (WBObjectManager.CurrentMouseButtonEventArgs != null)
            {
                WBObjectManager.CurrentMouseButtonEventArgs.Handled = WBObjectManager.wbDesigner.WhenMouseUpBeyondDesigner(sender, e);
            }
        }

        MouseButtonEventArgs _currentMouseButtonEventArgs;

        private bool _resizing;
        private bool _mousePointerMoving;

        /// <summary>
        /// Pointer position at the last resize move, reset to -1 on mouse up.
        /// </summary>
        private double originalX;
        private double originalY;

        /// <summary>
        /// Content area size when the resize drag began; the content is resized from these plus the
        /// drag delta.
        /// </summary>
        private double originalContentAreaHeight;
        private double originalContentAreaWidth;

        /// <summary>
        /// Starts a resize. It zeroes the deltas, records the pointer and the current layout and
        /// content sizes as the new reference, captures the mouse on the handle, and snapshots the
        /// path so moves shift the current shape.
        /// </summary>
        private void ResizeHandle_LeftMouseButtonDown(object sender, MouseButtonEventArgs e)
        {
            _currentMouseButtonEventArgs = e;

            // start resizing window control
            if (!_resizing)
            {
                windowDeltaH = 0;
                windowDeltaV = 0;

                originalX = e.GetPosition(null).X;
                originalY = e.GetPosition(null).Y;

                originalHeight = this.WindowLayout.Height;
                originalWidth = this.WindowLayout.Width;

                originalContentAreaHeight = this.ContentArea.Height;
                originalContentAreaWidth = this.ContentArea.Width;

                UIElement item = sender as UIElement;

                item.CaptureMouse();

                _resizing = true;

                GetBasePoints();
            }
        }

        /// <summary>
        /// Tracked separately so releasing the button outside the handle can hide the custom
        /// cursor, while releasing over it leaves the cursor shown.
        /// </summary>
        bool mousePointerOverResizeHandle = false;

        /// <summary>
        /// Ends a resize. It releases capture, clears the pointer and deltas, and takes a fresh
        /// snapshot of the path, because the reference sizes are reset on the next mouse down and
        /// must match the shape as it now is.
        /// </summary>
        private void ResizeHandle_LeftMouseButtonUp(object sender, MouseButtonEventArgs e)
        {
            _currentMouseButtonEventArgs = e;

            // stop resizing window control
            if (_resizing)
            {
                _resizing = false;

                UIElement item = sender as UIElement;

                item.ReleaseMouseCapture();

                originalX = -1;
                originalY = -1;

                windowDeltaH = 0;
                windowDeltaV = 0;

                GetBasePoints();

                if (!mousePointerOverResizeHandle)
                {
                    this.CursorSizeDiagonal.Visibility = Visibility.Collapsed;
                    this.Cursor = Cursors.Arrow;
                }
            }
        }

        /// <summary>
        /// While resizing, adds up the pointer movement and sets the new window size as the
        /// reference size plus the total delta. For example, a 550 reference dragged down 30 gives
        /// 580. The handle's Tag limits the axis: "Horizontal" freezes height and "Vertical"
        /// freezes width.
        /// </summary>
        private void ResizeHandle_MouseMove(object sender, MouseEventArgs e)
        {
            if (_resizing)
            {
                // compute new size
                UIElement item = sender as UIElement;
                bool hasVerticalModification = true, hasHorizontalModification = true;

                if ((string)item.GetValue(TagProperty) == "Horizontal")
                {
                    hasVerticalModification = false;
                }
                else if ((string)item.GetValue(TagProperty) == "Vertical")
                {
                    hasHorizontalModification = false;
                }

                double verticalOffset = e.GetPosition(null).Y - originalY;
                double horizontalOffset = e.GetPosition(null).X - originalX;

                windowDeltaV += verticalOffset;
                windowDeltaH += horizontalOffset;

                originalY = e.GetPosition(null).Y;
                originalX = e.GetPosition(null).X;

                var newVerticalRes = originalHeight + windowDeltaV;
                var newHorizontalRes = originalWidth + windowDeltaH;

                // newInternalHorizontalRes is the content area height plus the vertical delta and
                // is applied to heights; newInternalVerticalRes is the content area width plus the
                // horizontal delta and is applied to widths.
                var newInternalHorizontalRes = originalContentAreaHeight + windowDeltaV;
                var newInternalVerticalRes = originalContentAreaWidth + windowDeltaH;

                // Below a minimum, that axis is frozen for this move rather than clamped. For
                // example, with a minimum of 300, a new height of 280 leaves the height where it
                // was, and the path keeps its vertical shape because tV is false.
                if (minimalHeight != null && minimalHeight > newVerticalRes)
                {
                    hasVerticalModification = false;

                    newVerticalRes = (double)minimalHeight;
                }
                if (minimalWidth != null && minimalWidth > newHorizontalRes)
                {
                    hasHorizontalModification = false;

                    newHorizontalRes = (double)minimalWidth;
                }

                if (hasVerticalModification)
                {
                    this.Height = newVerticalRes;
                    this.WindowLayout.Height = newVerticalRes;
                    this.LayoutGrid.Height = newVerticalRes;
                    this.ContentArea.Height = newInternalHorizontalRes;
                    // The hosted content is resized too. If the content area has no children the
                    // exception is swallowed, and if the child is not a UserControl the null
                    // access throws and is likewise swallowed.
                    try
                    {
                        ((ContentArea.Children[0] as UserControl)).Height = newInternalHorizontalRes;
                    }
                    catch { }
                }

                if (hasHorizontalModification)
                {
                    this.Width = newHorizontalRes;
                    this.WindowLayout.Width = newHorizontalRes;
                    this.LayoutGrid.Width = newHorizontalRes;
                    this.ContentArea.Width = newInternalVerticalRes;

                    // The drag handle keeps the 18-pixel margin used in ResizeContentControl.
                    this.WindowHandle.Width = newHorizontalRes - 18;

                    try
                    {
                        ((ContentArea.Children[0] as UserControl)).Width = newInternalVerticalRes;
                    }
                    catch { }
                }

                TransformPathGeometry(newHorizontalRes, newVerticalRes, hasHorizontalModification, hasVerticalModification);
            }


            //---------Location of cursor diagonal

            var cursorDiagonal = this.CursorSizeDiagonal;

            // Places the custom diagonal cursor so its bottom-right corner sits at the pointer, in
            // the window's coordinates. For example, pointer X 500, cursor width 20 and window
            // Left 300 give 180.
            double locX = e.GetPosition(null).X - cursorDiagonal.Width - (double)this.GetValue(Canvas.LeftProperty);
            double locY = e.GetPosition(null).Y - cursorDiagonal.Height - (double)this.GetValue(Canvas.TopProperty);

            cursorDiagonal.SetValue(Canvas.LeftProperty, locX);
            cursorDiagonal.SetValue(Canvas.TopProperty, locY);

        }

        /// <summary>
        /// Swaps the system cursor for the custom diagonal cursor when the pointer enters a resize
        /// handle, unless a resize is already under way. The custom cursor captures the mouse so it
        /// keeps following the pointer.
        /// </summary>
        private void ResizeHandle_MouseOver(object sender, MouseEventArgs e)
        {
            mousePointerOverResizeHandle = true;

            if (!_resizing)
            {
                this.Cursor = Cursors.None;

                var cursorDiagonal = this.CursorSizeDiagonal;

                double locX = e.GetPosition(null).X - cursorDiagonal.Width - (double)this.GetValue(Canvas.LeftProperty);
                double locY = e.GetPosition(null).Y - cursorDiagonal.Height - (double)this.GetValue(Canvas.TopProperty);

                cursorDiagonal.SetValue(Canvas.LeftProperty, locX);
                cursorDiagonal.SetValue(Canvas.TopProperty, locY);

                cursorDiagonal.Visibility = Visibility.Visible;
                cursorDiagonal.CaptureMouse();
            }
        }

        /// <summary>
        /// Restores the arrow cursor and releases the custom cursor's capture, except during a
        /// resize. In every case it records that the pointer has left the handle.
        /// </summary>
        private void ResizeHandle_MouseOut(object sender, MouseEventArgs e)
        {
            if (!_resizing)
            {
                var cursorDiagonal = this.CursorSizeDiagonal;

                cursorDiagonal.Visibility = Visibility.Collapsed;
                this.Cursor = Cursors.Arrow;

                cursorDiagonal.ReleaseMouseCapture();
            }

            mousePointerOverResizeHandle = false;
        }

        private void ResizeHandleBottom_LeftMouseButtonDown(object sender, MouseButtonEventArgs e)
        {

        }




    }
}
