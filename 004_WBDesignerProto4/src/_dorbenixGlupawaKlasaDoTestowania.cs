/*
 * Builds sample window descriptions by hand. The constructor fills a lookup description and a
 * window description for the lookup form. pokno describes an activity entity selector rooted at a
 * fixed path, wraps it in a WBWindow and adds it to the root Page's window plane. dw_ClickedButton
 * writes the clicked button's name into a dialog's message.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using System.Windows.Shapes;
using System.Windows.Controls.Primitives;
using System.Windows.Browser;
using System.ComponentModel;

namespace WBDesignerProto4
{
	public class _dorbenixGlupawaKlasaDoTestowania
	{
		public _dorbenixGlupawaKlasaDoTestowania()
		{
			Page page = Application.Current.RootVisual as Page;
			WBLookupMeta lookupMeta = new WBLookupMeta();
			lookupMeta.DisplayName = "placki";
			lookupMeta.Type= WBLookupType.WSS;
			lookupMeta.Path = "/SharePoint/SiteCollection/eaf35106-f909-4cab-a4de-a4fa0acb0151/WebCollection/ad45d700-1882-4888-8e0e-427889bd2cd2/ListCollection/e91ab73b-abcb-415e-809e-aab89bb49506/ListItem[.@Title='tytulik' and (@WorkflowName='blege' and @TaskStatus='sasa [€L:b90d5fd6-0a49-4957-a7e0-3eb142ce81d7] uuu [€L:0c5a7d8d-def8-402b-bebc-6a72123b4f61]')]/AssignedTo";
			WBWindowMetaDescription metaDescription = new WBWindowMetaDescription();
			metaDescription.ContentType = WBWindowContentType.LookupForm;
			metaDescription.DependencyObject = lookupMeta;
			metaDescription.Height = -1;
			metaDescription.Width = -1;
			metaDescription.PositionX = 0;
			metaDescription.PositionY = 0;
			metaDescription.Title = "ble";
		}

        public void pokno()
        {
             Page page = Application.Current.RootVisual as Page;
             WBActivityEntitySelectorMetaDescription actMeta = new WBActivityEntitySelectorMetaDescription();
             actMeta.RootPath = "/SharePoint/SiteCollection/eaf35106-f909-4cab-a4de-a4fa0acb0151/WebCollection/ad45d700-1882-4888-8e0e-427889bd2cd2/ListCollection/130b2d79-fb1c-47b4-a990-04c780a81bb6";
             // Both type lists name the same two semicolon-separated types, so every type allowed
             // as a child can also be selected.
             actMeta.AllowedChildTypes = "ListContentType;ListItem";
             actMeta.SelectableTypes = "ListContentType;ListItem";
             WBWindowMetaDescription metaDescription = new WBWindowMetaDescription();
             metaDescription.ContentType = WBWindowContentType.ActivityEntitySelectorForm;
             metaDescription.Height = -1;
             metaDescription.Width = -1;
             metaDescription.DependencyObject = actMeta;
             // The new window joins the visual tree through the WindowsPlane of the Page taken
             // from the application's root visual.
             WBWindow w = new WBWindow(metaDescription, true, null);
             page.WindowsPlane.Children.Add(w);
             
        }

		/// <summary>
		/// Only Ok and Cancel change the message; any other button leaves its text as it was.
		/// </summary>
		private void dw_ClickedButton(object sender, WBDialogWindowButtonClickedEventArgs e)
		{
			WBDialogWindow dw = sender as WBDialogWindow;
			switch (e.ClickedButton)
			{
				case WBWindowButtonType.Ok:
					dw.Message.Text = "OK";
					break;
				case WBWindowButtonType.Cancel:
					dw.Message.Text = "Cancel";
					break;
			}
		}
		
		

	}
}
