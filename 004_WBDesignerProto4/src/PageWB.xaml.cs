/*
 * Hosts the designer page. The constructor hands the XAML designer and new empty collections to
 * the static WBObjectManager, builds the base activities, and draws the designer at 0,0 with its
 * position slider. Once the page is loaded, it sizes everything to the host area, picks a starting
 * zoom from the host width, adds border states in the preview version, starts the workflow and
 * refreshes the toolbar tool tips. After that, host resizes, mouse moves, mouse leaves and key
 * presses are passed to WBObjectManager and the designer according to
 * WBObjectManager.wbEditorMode.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
	public partial class Page : UserControl
	{
		public Page()
		{
			InitializeComponent();
			this.Loaded += new RoutedEventHandler(Page_Loaded);
			Application.Current.Host.Content.Resized += new EventHandler(Content_Resized);
			// Page_Loaded and UserControl_MouseMove reach the designer through this static field,
			// so it is set here before those handlers can run.
			WBObjectManager.wbDesigner = wbDesigner;
			WBObjectManager.wbStateControlCollection = new WBStateControlCollection();
			WBObjectManager.wbActionControlCollection = new WBActionControlCollection();
			WBObjectManager.wbActionMetaCollection = new WBActionMetaCollection();
			WBObjectManager.wbStateMetaCollection = new WBStateMetaCollection();
			WBObjectManager.wbWorkflowParameterMetaCollection = new WBWorkflowParameterMetaCollection();
			WBObjectManager.wbActivityTypeCollection = new WBActivityTypeCollection();
			WBActivityHelper.CreateBaseActivities();
			wbDesigner.Render(0, 0);
			wbDesigner.wbDesignerPositionControl.RenderSliderByViewZ();
		}

		void Content_Resized(object sender, EventArgs e)
		{
			WBObjectManager.FitWindow(Application.Current.Host.Content.ActualWidth, Application.Current.Host.Content.ActualHeight);
		}

		private void Page_Loaded(object sender, RoutedEventArgs e)
		{
			WBObjectManager.FitWindow(Application.Current.Host.Content.ActualWidth, Application.Current.Host.Content.ActualHeight);
			// Only Page_Loaded fits WindowsPlane; Content_Resized refits WBObjectManager alone.
			this.WindowsPlane.FitWindow(Application.Current.Host.Content.ActualWidth, Application.Current.Host.Content.ActualHeight);

			// ActualWidth is a double, so the bands are: below 800 zooms out by 0.15, strictly
			// between 800 and 1024 zooms out by 0.05, and exactly 800 or 1024 and above keep the
			// current zoom.
			if (Application.Current.Host.Content.ActualWidth < 800)
			{
				WBObjectManager.wbDesigner.wbDesignerPositionControl.ZoomOut(0.15d);
			}
			else if (Application.Current.Host.Content.ActualWidth > 800 && Application.Current.Host.Content.ActualWidth < 1024)
			{
				WBObjectManager.wbDesigner.wbDesignerPositionControl.ZoomOut(0.05d);

			}

			if (WBGlobals.IsPreviewVersion)
				WBObjectManager.AddBorderStates();

			WBWorkflowManager.InitiateWorkflow();

			WBCultureInformation wbCultureInformation = new WBCultureInformation();

			wbDesigner.wbDesignerToolbarControl.UpdateToolTips();

			new _dorbenixGlupawaKlasaDoTestowania();
		}

		/// <summary>
		/// The floating tool icon is drawn at the cursor, measured against the root visual; moving
		/// an existing action reuses the action icon.
		/// </summary>
		private void UserControl_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
		{
			if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerAddingState)
			{
				WBObjectManager.wbDesigner.wbDesignerToolbarMouseIconState.Render(e.GetPosition(Application.Current.RootVisual).X, e.GetPosition(Application.Current.RootVisual).Y);
			}
			if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerAddingAction || WBObjectManager.wbEditorMode == WBEditorMode.DesignerMovingAction)
			{
				WBObjectManager.wbDesigner.wbDesignerToolbarMouseIconAction.Render(e.GetPosition(Application.Current.RootVisual).X, e.GetPosition(Application.Current.RootVisual).Y);
			}
		}

		/// <summary>
		/// Leaving the page cancels an add in progress and returns early. Adding an action clears
		/// it and hides its icon; adding a state hides the helper and its icon. Moving an action is
		/// handed to ActionMoveMouseOut instead.
		/// </summary>
		private void UserControl_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
		{
			wbDesigner.WhenMouseLeaveWindow(sender, e);

			if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerAddingAction)
			{
				wbDesigner.ActionAddClear();
				wbDesigner.wbDesignerToolbarMouseIconAction.Visibility = Visibility.Collapsed;
				return;
			}
			else if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerAddingState)
			{
				wbDesigner.wbStateHelperControl.Visibility = Visibility.Collapsed;
				wbDesigner.wbDesignerToolbarMouseIconState.Visibility = Visibility.Collapsed;
				return;
			}
			else if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerMovingAction)
			{
				wbDesigner.ActionMoveMouseOut();
			}
			if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerAddingAction)
			{
				wbDesigner.ActionAddClear();
			}
		}

		private void UserControl_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			// Handled takes the designer's return value, so keys the designer declines keep
			// routing.
			e.Handled = wbDesigner.ReceiveKeyDownEvent(sender, e);
		}
	}
}
