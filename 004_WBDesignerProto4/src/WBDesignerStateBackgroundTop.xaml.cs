/*
 * Code-behind for a second WPF user control, whose constructor does nothing but load its markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4 {
  public partial class WBDesignerStateBackgroundTop : UserControl {
    public WBDesignerStateBackgroundTop() {
      InitializeComponent();
    }
  }
}
