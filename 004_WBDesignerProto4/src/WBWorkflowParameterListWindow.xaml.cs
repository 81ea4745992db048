/*
 * Lists the workflow parameters for editing inside a host window. The constructor copies the
 * shared collection from WBObjectManager and shows one control per parameter. New parameters go
 * into that copy, and only Save replaces the shared collection with it and raises the
 * parameters-changed event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
	public partial class WBWorkflowParameterListWindow : UserControl
	{
		private WBWindow _hostWindow = null;


		public WBWindow HostWindow
		{
			get { return _hostWindow; }
		}

		/// <summary>
		/// The constructor replaces this with the clone, so edits made here stay apart from
		/// WBObjectManager until Save.
		/// </summary>
		public WBWorkflowParameterMetaCollection ParameterCollection = new WBWorkflowParameterMetaCollection();

		public WBWorkflowParameterListWindow(WBWindow hostWindow)
		{
			InitializeComponent();
			_hostWindow = hostWindow;

			ParameterCollection = WBObjectManager.wbWorkflowParameterMetaCollection.Clone();
			WBWorkflowParameterForm_AddNewParameterIcon image = new WBWorkflowParameterForm_AddNewParameterIcon();
			NewParameterButton.IconArea.Children.Add(image);
			image.HorizontalAlignment = HorizontalAlignment.Center;
			image.VerticalAlignment = VerticalAlignment.Center;
			NewParameterButton.CaptionWithoutIcon.Visibility = Visibility.Collapsed;
			NewParameterButton.Caption.Text = WBInterfaceCultureVariables.WBICVWorkflowParameterEditForm.NewParameterLabel;

			foreach (WBWorkflowParameterMeta paramMeta in ParameterCollection)
			{
				WBWorkflowParameterControl control = new WBWorkflowParameterControl(paramMeta, this);
				ParametersList.Children.Add(control);
				// The panel grows by each control's height, so its height tracks the total of the
				// rows.
				ParametersList.Height += control.Height;
			}
		}

		private void NewParameterButton_Click(object sender, MouseButtonEventArgs e)
		{
			// A new parameter gets a fresh GUID, an empty description and the default name from
			// the culture strings.
			WBWorkflowParameterMeta paramMeta = new WBWorkflowParameterMeta();
			paramMeta.GUID = System.Guid.NewGuid();
			paramMeta.ParameterDescription = "";
			paramMeta.ParameterName = WBInterfaceCultureVariables.WBICVDefaultObjectNames.NewWorkflowParameterName;

			WBWorkflowParameterControl control = new WBWorkflowParameterControl(paramMeta, this);
			ParametersList.Children.Add(control);
			ParametersList.Height += control.Height;
			ParameterCollection.Add(paramMeta);
		}

		public void Save()
		{
			WBObjectManager.wbWorkflowParameterMetaCollection = ParameterCollection;
			
			WBWorkflowManager.RaiseWorkflowParametersListChangedEvent();
		}
	}
}
