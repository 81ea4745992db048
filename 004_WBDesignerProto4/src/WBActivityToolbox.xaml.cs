/*
 * Shows one toolbox icon per registered activity type, each created for the diagram passed to
 * CreateIcons.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4 {
	public partial class WBActivityToolbox : UserControl {
		public WBActivityToolbox() {
			InitializeComponent();
		}

		/// <summary>
		/// Appends without clearing the panel, so repeated calls add duplicate icons.
		/// </summary>
		public void CreateIcons(WBActivityDiagram activityDiagram) {
			WBActivityToolboxIcon iItem;
			foreach (WBActivityType iActivityType in WBObjectManager.wbActivityTypeCollection) {
				iItem			= new WBActivityToolboxIcon(activityDiagram);
				iItem.ActivityType	= iActivityType;
				stackPanelIcons.Children.Add(iItem);
			}
		}
	}
}
